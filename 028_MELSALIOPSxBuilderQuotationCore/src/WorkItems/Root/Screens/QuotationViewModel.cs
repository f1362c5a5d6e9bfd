/*
 * Navigation view model for the quotation screen, tied to a QuotationModel and a work item through
 * its base. Creating the child view model in the constructor registers this instance with the
 * navigation service as the bill of material view model.
 */
using MELSALIO.PSxBuilder.Interface.Helpers;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Resources;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens.ViewModel;

namespace MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens
{
    public class QuotationViewModel : NavigationViewModel<QuotationModel>
    {

        #region fields

        private ALVATROQuotationViewModel _BillOfMaterialViewModel;

        #endregion


        #region constructors

        public QuotationViewModel(SingleScreenController controller, QuotationModel modelView, WorkItem workItem)
            : base(controller, modelView, workItem)
        {
            _BillOfMaterialViewModel = new ALVATROQuotationViewModel(this);
        }
        #endregion
    }
}
