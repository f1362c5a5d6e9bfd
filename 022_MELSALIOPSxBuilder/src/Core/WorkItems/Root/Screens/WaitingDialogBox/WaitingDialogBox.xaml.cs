/*
 * Code-behind for the waiting dialog's user control; its constructor loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens.WaitingDialogBox
{
    public partial class WaitingDialogBox : UserControl
    {
        public WaitingDialogBox()
        {
            InitializeComponent();           
        }
    }

}
