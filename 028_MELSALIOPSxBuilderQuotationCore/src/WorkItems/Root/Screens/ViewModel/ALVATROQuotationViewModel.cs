/*
 * Concrete quotation child view model that hands navigation requests to its parent
 * QuotationViewModel and registers that parent with the shared NavigationService.
 */
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens.ViewModel
{
    public class ALVATROQuotationViewModel : QuotationViewModelBase
    {
        #region fields
        QuotationViewModel _ParentViewModel;
        #endregion fields
        #region constructors

        public ALVATROQuotationViewModel(QuotationViewModel parentViewModel)
            : base(parentViewModel)
        {
        }
        #endregion constructors
        #region Initialization

        /// <summary>
        /// Runs from the base constructor, before InitBillOfMaterialView. A parent of any other
        /// type leaves the field null.
        /// </summary>
        protected override void Init(object parentViewModel = null)
        {
            _ParentViewModel = parentViewModel as QuotationViewModel;
        }
        protected override void InitBillOfMaterialView()
        {
            NavigationService.Instance.AddViewModel(Constants.BuilderViewModel_BillOfMaterialViewModel, _ParentViewModel);

        }
        #endregion Initialization
        #region commands

        public override void Navigate(string viewModelName)
        {
            // The parent navigates first. The base method called afterwards is empty in
            // QuotationViewModelBase.
            _ParentViewModel.Navigate(viewModelName);
            base.Navigate(viewModelName);
        }

        #endregion commands
    }
}
