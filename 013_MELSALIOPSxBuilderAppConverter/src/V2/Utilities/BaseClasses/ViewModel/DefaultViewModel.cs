/*
 * Wraps a model in a single-screen view-model and adds a visibility flag that starts collapsed and
 * notifies bindings whenever it is set.
 */
using System.Windows;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
    /// <summary>
    /// Default view model
    /// </summary>
    /// <typeparam name="ModelType"></typeparam>
    public class DefaultViewModel<ModelType> : ViewModel<SingleScreenController, ModelType>, IViewModelVisibility
        where ModelType : ModelView
    {
        private Visibility _IsVisible;
        /// <summary>
        /// Default view model
        /// </summary>
        /// <param name="screenController"></param>
        /// <param name="model"></param>
        public DefaultViewModel(SingleScreenController screenController, ModelType model)
            : base(screenController, model)
        {
            // Starts hidden, so a view bound to IsVisible stays collapsed until a caller sets it
            // to Visible.
            _IsVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// General view visibility property
        /// </summary>
        public Visibility IsVisible
        {
            get { return _IsVisible; }
            set
            {
                // The change event is raised on every assignment, even when the new value equals
                // the old one.
                _IsVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }
    }
}
