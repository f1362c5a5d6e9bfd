namespace ALVATRO.GraphicalToolbox.DragDrop
{
    using System.Windows;

    /// <summary>
    /// The resources holding the empty data template.
    /// </summary>
    internal partial class EmptyDataTemplateResources : ResourceDictionary
    {
        public EmptyDataTemplateResources()
        {
            InitializeComponent();
        }
    }
}
