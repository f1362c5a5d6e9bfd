/*
 * A single-screen view-model that adds a bindable Visibility flag. The flag starts Collapsed, and
 * every set raises a change notification for IsVisible so bound views update.
 */
using System.Windows;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using MELSALIO.Common.Interface.Helper;

namespace MELSALIO.Common.Utilities
{
    public class DefaultViewModel<ModelType> : ViewModel<SingleScreenController, ModelType>, IViewModelVisibility where ModelType : ModelView
    {
        #region Properties (1)
        private Visibility _IsVisible;
        public DefaultViewModel(SingleScreenController screenController, ModelType model)
            : base(screenController, model)
        {
            // New instances stay hidden until a caller sets IsVisible.
            _IsVisible = Visibility.Collapsed;
        }
        #endregion

        #region IViewModelVisibility Members
        public System.Windows.Visibility IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                _IsVisible = value;
                // The notification is raised even when the new value equals the old one.
                OnPropertyChanged("IsVisible");
            }
        }
        #endregion


    }
}
