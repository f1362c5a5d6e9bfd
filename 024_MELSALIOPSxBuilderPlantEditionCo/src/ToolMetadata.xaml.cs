using MELSALIO.PSxBuilder.Resources;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.PlantEdition.Core
{
    public partial class ToolMetadata : ViewPortMetadata
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ToolMetadata class.
        /// </summary>
        public ToolMetadata()
        {
            // Loads the markup in ToolMetadata.xaml, which sets no values of its own.
            this.InitializeComponent();
        }

        #endregion
    }
}
