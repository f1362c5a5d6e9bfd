using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.GraphicalToolbox.Timestamp
{
    /// <summary>
    /// ViewModel for single timestamp resolution.
    /// </summary>
    public class TimestampResolutionViewModel : ViewModel
    {
        /// <summary>
        /// Gets the timestamp resolution.
        /// </summary>
        public TimestampResolution Data
        {
            get; 
            private set;
        }


        public string Name 
        {
            get { return Data.Name; }
        }

        /// <summary>
        /// Changing Order raises no property change notification.
        /// </summary>
        public int Order { get; set; }

        public bool IsChecked
        {
            get; private set; 
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampResolutionViewModel"/> class.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <param name="data">The data.</param>
        /// <param name="commands">Commands.</param>
        public TimestampResolutionViewModel(IController controller, TimestampResolution data, bool isChecked, ICommandRepository commands) :
			base(controller)
        {
            Data = data;
            IsChecked = isChecked;
            Commands = commands;

            // Raised once here so bindings read the initial checked state.
            OnPropertyChanged("IsChecked");
        }


        /// <summary>
        /// Raises IsChecked change notification only when the value actually changes, so repeated
        /// calls with the same value stay silent.
        /// </summary>
        public void SetChecked(bool on)
        {
            if (on == IsChecked)
            {
                return;
            }

            IsChecked = on;
            OnPropertyChanged("IsChecked");
        }
    }
}
