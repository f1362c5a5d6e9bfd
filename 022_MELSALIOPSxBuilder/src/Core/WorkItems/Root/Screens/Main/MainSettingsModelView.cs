/*
 * Model view that binds MainSettingsModelSerializerClass data to a file name chosen at
 * construction, MainSettingsModel.xml by default.
 */
using MELSALIO.Common.Utilities;
using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;



namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens.Main
{
	public class MainSettingsModelView : ModelBase<MainSettingsModelSerializerClass>
	{
		public const string DEFAULT_FILE_NAME = "MainSettingsModel.xml";
		private string _FileName = DEFAULT_FILE_NAME;
		
		public MainSettingsModelView(string file = DEFAULT_FILE_NAME)
		{
		    _FileName = file;
		}


		public override string DefaultFileName
		{
		    get { return _FileName; }
		}

	}

}
