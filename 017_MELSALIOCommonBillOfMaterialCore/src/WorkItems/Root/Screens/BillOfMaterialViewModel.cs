/*
 * Screen view model that builds its own BOMModel on construction. It wraps that model in a
 * BOMViewModel and exposes the result through a read-only property for binding.
 */
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.ViewModels;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens
{
    public class BillOfMaterialViewModel : DefaultViewModel<BillOfMaterialModel>
    {
        #region Private members
        private BOMViewModel _billOfMaterialViewModel;
        #endregion

        #region Constructor(s)
        public BillOfMaterialViewModel(SingleScreenController controller, BillOfMaterialModel modelView)
            : base(controller, modelView)
        {
            BOMModel bomModel = new BOMModel();
            // The setup model passed here is the one owned by bomModel, not a separately created
            // instance.
            _billOfMaterialViewModel = new BOMViewModel(bomModel, bomModel.SetupModel); 
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the instance built in the constructor, because the field is never reassigned.
        /// </summary>
        public BOMViewModel BillOfMaterialViewModelInstance { get { return _billOfMaterialViewModel; } }
        #endregion
    }
}
