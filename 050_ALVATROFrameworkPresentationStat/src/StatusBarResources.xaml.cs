namespace ALVATRO.Framework.Presentation.StatusBars
{
    using System.Windows;

    /// <summary>
    /// Resources of the status bar region: the items panel template.
    /// </summary>
    public partial class StatusBarResources : ResourceDictionary
    {
        public StatusBarResources()
        {
            InitializeComponent();
        }
    }
}
