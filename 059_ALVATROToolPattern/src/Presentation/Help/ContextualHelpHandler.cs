using System;
using System.Windows;
using System.Windows.Input;
using System.Xaml;


namespace ALVATRO.ToolPattern.Presentation.Help
{
    /// <summary>
    /// Handles the display of contextual help for a global application command.
    /// </summary>
    public class ContextualHelpHandler
    {
        /// <summary>
        /// Represents the method that will handle the event raised
        /// when contextual help for the application is requested.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="ContextualHelpRequestedEventArgs"/> that contains the event data.
        /// </param>
        public event EventHandler<ContextualHelpRequestedEventArgs> ContextualHelpRequested;

        /// <summary>
        /// Initializes the contextual help handler.
        /// </summary>
        public void Initialize()
        {
            // This is a class binding, so every FrameworkElement gets it. It is process-wide and
            // keeps this handler alive. Each call to Initialize adds another binding.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(ApplicationCommands.Help, HelpExecuted, HelpCanExecute));
        }

        /// <summary>
        /// CanExecute stays false unless both the topic and the key are set. The Help command then
        /// keeps routing to ancestors, so the nearest element with full help context answers it.
        /// </summary>
        private void HelpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var element = sender as FrameworkElement;

            if (!string.IsNullOrEmpty(HelpContext.GetTopicId(element)) && !string.IsNullOrEmpty(HelpContext.GetResourceKey(element)))
            {
                e.CanExecute = true;
            }
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            
            if (element != null)
            {
                // Both values were checked non-empty in CanExecute. The event args constructor
                // requires exactly that.
                this.OnContextualHelpTopicRequested(HelpContext.GetTopicId(element), HelpContext.GetResourceKey(element));
            }
        }

        private void OnContextualHelpTopicRequested(string topicId, string resourceKey)
        {
            if ( this.ContextualHelpRequested != null )
            {
                this.ContextualHelpRequested(this, new ContextualHelpRequestedEventArgs(topicId, resourceKey));
            }
        }
    }
}
