/*
 * Code-behind for the report screen's XAML user control, whose constructor only loads the markup
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.Report.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : UserControl
    {
        public ReportView()
        {
            this.InitializeComponent();
        }
    }
}
