/*
 * A section that can be collapsed: it adds an IsCollapsed flag to SectionViewModel and raises a
 * change notification on every set, even when the value does not change.
 */
using System;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class SectionGroupViewModel : SectionViewModel
    {
        #region fields

        private bool _isCollapsed;

        #endregion

        #region constructor

        public SectionGroupViewModel(string displayName, string description, Type contentViewModelType) : base(displayName, description, contentViewModelType)
        {
        }

        #endregion

        public bool IsCollapsed
        {
            get
            {
                return _isCollapsed;
            }
            set
            {
                _isCollapsed = value;
                RaisePropertyChanged("IsCollapsed");
            }
        }
    }
}
