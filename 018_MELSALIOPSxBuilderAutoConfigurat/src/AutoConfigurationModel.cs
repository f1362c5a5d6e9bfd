using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using System.Xml.Serialization;
using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.Common.Interface.Model;

using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// class for the Auto configuration screen model.
    /// </summary>
    public class AutoConfigurationModel : ModelView
    {
        #region Ctor

        /// <summary>
        /// initialization of the Model.
        /// </summary>
        public AutoConfigurationModel()
        {
            
        }
        #endregion 
    }
}
