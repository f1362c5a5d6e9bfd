/*
 * Describes one section of the plant view and keeps one content view model per control unit
 * summary shown in it. The content type is given at construction and instantiated by reflection
 * each time a control unit is added. The new content gets this section as parent and the control
 * unit's model as model. Views look up the content for a control unit through
 * GetContentViewModelFrom.
 */
using System;
using System.Collections.Generic;
using MELSALIO.Common.CustomControls;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class SectionViewModel : ChildViewModel<Object, PlantViewModel>, ISectionViewModel, ICollapsibleItemViewModel
    {
        private readonly Type _contentViewModelType;
        private string _displayName;
        private string _description;
        private bool _isVisible = true;
        /// <summary>
        /// Keyed by the control unit summary view model, so each control unit has at most one
        /// content view model in this section.
        /// </summary>
        private readonly Dictionary<ControlUnitSummaryViewModel, IContentViewModel> _contentViewModels = new Dictionary<ControlUnitSummaryViewModel, IContentViewModel>();

        #region constructor

        public SectionViewModel(string displayName, string description, Type contentViewModelType)
        {
            _displayName = displayName;
            _description = description;
            _contentViewModelType = contentViewModelType;
        }

        #endregion
        
        public Type ContentViewModelType
        {
            get { return _contentViewModelType; }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        #region ICollapsibleItemViewModel fields

        public string DisplayName
        {
            get { return _displayName; }
        }

        public string Description
        {
            get { return _description; }
        }

        #endregion

        public IReadOnlyDictionary<ControlUnitSummaryViewModel, IContentViewModel> ContentViewModels
        {
            get { return _contentViewModels; }
        }

        /// <summary>
        /// The type needs a public parameterless constructor and must implement IContentViewModel;
        /// if creation or the cast fails, null is returned.
        /// </summary>
        private IContentViewModel NewContentViewModel()
        {
            try
            {
                return (IContentViewModel)Activator.CreateInstance(_contentViewModelType);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region add/remove CUSVM

        /// <summary>
        /// Takes object, so any view model can be passed. An argument that is not a
        /// ControlUnitSummaryViewModel becomes a null key, which Dictionary rejects. A summary that
        /// was never added raises KeyNotFoundException.
        /// </summary>
        public object GetContentViewModelFrom(object parentViewModel)
        {
            var controlUnitViewModel = parentViewModel as ControlUnitSummaryViewModel;
            return _contentViewModels[controlUnitViewModel];
        }

        public void AddContentViewModel(ControlUnitSummaryViewModel controlUnitViewModel)
        {
            var contentViewModel = NewContentViewModel();
            contentViewModel.AttachParent(this);
            contentViewModel.AttachModel(controlUnitViewModel.Model);
            // Dictionary.Add throws when the same control unit summary is added twice, so each one
            // must be added only once.
            _contentViewModels.Add(controlUnitViewModel, contentViewModel);
        }

        public void RemoveContentViewModel(ControlUnitSummaryViewModel controlUnitViewModel)
        {
            // Removing a control unit summary that was never added does nothing.
            _contentViewModels.Remove(controlUnitViewModel);
        }

        public void RemoveAllContentViewModel()
        {
            _contentViewModels.Clear();
        }

        #endregion add/remove CUSVM

    }
}
