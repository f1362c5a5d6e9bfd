namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens
{
    public partial class PlantEditionView
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the PlantEditionView class.
        /// </summary>
        public PlantEditionView()
        {
            // Loads the markup in PlantEditionView.xaml, which declares no child elements.
            InitializeComponent();
        }

        #endregion
    }
}
