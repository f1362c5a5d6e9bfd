using System.Windows;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core
{
    public partial class ToolMetadata : ViewPortMetadata
    {

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolMetadata"/> class.
        /// </summary>
		public ToolMetadata()
		{
			// Loads the view port metadata declared in the matching XAML file.
			InitializeComponent();
		}

        #endregion
    }
}
