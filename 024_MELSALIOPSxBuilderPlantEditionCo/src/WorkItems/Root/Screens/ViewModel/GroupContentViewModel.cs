/*
 * Content view model for a group section that shows no data of its own: RefreshStatistics ignores
 * its input, and the explicit IContentViewModel members forward parent and model attachment to the
 * base class.
 */
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class GroupContentViewModel : ChildViewModel<IControlUnit, SectionViewModel>, IContentViewModel
    {

        public void RefreshStatistics(IConfigurationStatistics statistics)
        {
        }

        #region IContentViewModel

        void IContentViewModel.AttachParent(SectionViewModel parent)
        {
            this.AttachParent(parent);
        }

        void IContentViewModel.AttachModel(IControlUnit model)
        {
            this.AttachModel(model);
        }

        #endregion
    }
}
