/*
 * Code-behind for the quotation screen: after loading its XAML, it attaches docking metadata that
 * titles the view Quotation and opens it tabbed by default.
 */
using System.Windows.Controls;
using ALVATRO.ToolPattern.Presentation.Docking;
using Dock = ALVATRO.ToolPattern.Presentation.Docking.Dock;

namespace MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens
{
    public partial class QuotationView : UserControl
    {
        #region constructors

        public QuotationView()
        {
            InitializeComponent();
            // Shown by the "Main" docking region as a tab.
            Dock.SetMetadata(this, new DockMetadata { Title = "Quotation", Options = DockingOptions.Tabbed, DefaultLayout = new Layout { State = DockingState.Tabbed } });
        }

        #endregion
    }
}
