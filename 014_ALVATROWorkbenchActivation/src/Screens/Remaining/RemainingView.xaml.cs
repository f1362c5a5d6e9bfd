/*
 * Code-behind for the remaining-time screen; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace ALVATRO.Workbench.Activation.Screens.Remaining
{
    public partial class RemainingView : UserControl
    {
        public RemainingView()
        {
            InitializeComponent();
        }
    }
}
