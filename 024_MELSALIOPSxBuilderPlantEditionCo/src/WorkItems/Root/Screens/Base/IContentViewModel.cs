using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base
{
    /// <summary>
    /// Represents a ViewModel that has a column inside a <see cref="ISectionViewModel"/>
    /// </summary>
    public interface IContentViewModel
    {
        /// <summary>
        /// Called by the section before the model is attached. Statistics are refreshed after a
        /// model update, once for each control unit that has statistics.
        /// </summary>
        void AttachParent(SectionViewModel parent);
        void AttachModel(IControlUnit model);
        void RefreshStatistics(IConfigurationStatistics statistics);
    }
}
