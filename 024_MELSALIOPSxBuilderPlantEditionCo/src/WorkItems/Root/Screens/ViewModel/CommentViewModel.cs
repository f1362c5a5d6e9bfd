/*
 * Lets a section edit its control unit's comment. Comment reads and writes the model directly, so
 * an edit lands in the control unit at once, with no separate save step. RefreshStatistics does
 * nothing here.
 */
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.Common.Utilities;
using System.Windows;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class CommentViewModel : ChildViewModel<IControlUnit, SectionViewModel>, IContentViewModel
    {
        public string Comment
        {
            get { return Model.Comment; }
            // The setter raises no property-changed event.
            set { Model.Comment = value; }
        }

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
