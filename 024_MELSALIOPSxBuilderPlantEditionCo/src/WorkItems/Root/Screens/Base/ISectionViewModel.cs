using MELSALIO.Common.CustomControls;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base
{
    /// <summary>
    /// Represents a <see cref="CollapsibleGroupControl"/>'s header ViewModel
    /// </summary>
    public interface ISectionViewModel : ICollapsibleItemViewModel
    {
        /// <summary>
        /// Gets the Name of the <see cref="ISectionViewModel"/>
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the Description of the <see cref="ISectionViewModel"/>
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Each section creates its own content view model, of ContentViewModelType, for a control
        /// unit and keys it by that unit's summary view model.
        /// </summary>
        void AddContentViewModel(ControlUnitSummaryViewModel controlUnitViewModel);
        void RemoveContentViewModel(ControlUnitSummaryViewModel controlUnitViewModel);
        /// <summary>
        /// Called before the sections are rebuilt from the plant model, so content from a stale
        /// control unit cannot outlive an update.
        /// </summary>
        void RemoveAllContentViewModel();

        /// <summary>
        /// Gets the ContentViewModel by the specified ControlUnitViewModel
        /// </summary>
        /// <param name="controlUnitViewModel">an instance of ControlUnitView Model</param>
        /// <returns>a ViewModel whose Model corresponds the <see cref="ISectionViewModel.ContentViewModelType"/></returns>
        object GetContentViewModelFrom(object controlUnitViewModel);

        /// <summary>
        /// Type of content view model this section creates for each control unit. The plant screen
        /// passes it in when the section is constructed.
        /// </summary>
        Type ContentViewModelType { get; }
        /// <summary>
        /// Keyed by control unit summary view model. During the statistics refresh the plant screen
        /// matches each key's Model to a control unit.
        /// </summary>
        IReadOnlyDictionary<ControlUnitSummaryViewModel, IContentViewModel> ContentViewModels { get; }
    }
}
