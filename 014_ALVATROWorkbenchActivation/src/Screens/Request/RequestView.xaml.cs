/*
 * Code-behind for the key-request screen; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace ALVATRO.Workbench.Activation.Screens.Request
{
    public partial class RequestView : UserControl
    {
        public RequestView()
        {
            InitializeComponent();
        }
    }
}
