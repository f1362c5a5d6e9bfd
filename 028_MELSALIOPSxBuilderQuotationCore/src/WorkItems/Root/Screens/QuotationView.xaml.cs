using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens
{
    public partial class QuotationView : UserControl
    {
        #region constructors

        public QuotationView()
        {
            // The XAML declares no content, so this loads an empty control.
            InitializeComponent();
        }

        #endregion
    }
}
