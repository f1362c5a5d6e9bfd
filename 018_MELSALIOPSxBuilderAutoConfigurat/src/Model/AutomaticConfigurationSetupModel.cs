/*
 * Pairs ModelBase with a data model type that adds nothing of its own; the model's only addition
 * is a fixed default file name returned by every instance.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    public class AutomaticConfigurationSetupModel : ModelBase<AutomaticConfigurationSetupDataModel>
    {
        public override string DefaultFileName
        {
            get { return "AutoConfSetup.xml"; }
        }

        public AutomaticConfigurationSetupModel()
        {
        }

    }


    public class AutomaticConfigurationSetupDataModel : DataModelBase
    {
		/// <summary>
		/// No members beyond DataModelBase; the empty constructor leaves all state to the base.
		/// </summary>
		public AutomaticConfigurationSetupDataModel()
        {

        }

    }
}
