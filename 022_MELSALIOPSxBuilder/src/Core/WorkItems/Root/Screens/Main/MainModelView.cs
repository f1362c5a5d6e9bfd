/*
 * Model view that binds MainModelSerializerClass data to a file name chosen at construction.
 */
using MELSALIO.Common.Utilities;
using ALVATRO.ToolPattern.Presentation.Data;



namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens.Main
{
	public class MainModelView : ModelBase<MainModelSerializerClass>
	{
		public const string DEFAULT_FILE_NAME = "MainModel.xml";
		/// <summary>
		/// The constructor always overwrites this, so a null argument leaves DefaultFileName null.
		/// </summary>
		private string _FileName = DEFAULT_FILE_NAME;
		
		public MainModelView(string file = DEFAULT_FILE_NAME)
		{
		    _FileName = file;
		}


		public override string DefaultFileName
		{
		    get { return _FileName; }
		}
	}

}
