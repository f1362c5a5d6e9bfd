/*
 * Acts as the splash screen's model. It sets itself as the window's DataContext, so the window can
 * show ProgressPercentage and UserMessage, which raise change notifications through
 * ChangeProperty. ReportStarting shows the window at 0, and ReportFinished sets 100 and closes it.
 * Suspend and Resume collapse the window and show it again, marshalling to its dispatcher when
 * they are called from another thread.
 */
using System;
using System.Windows;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.Workbench.Hosting
{
   public class BootstrapperContext : PropertyChangedBase, IBootstrapperContext
   {
      private readonly Window screen;

      private double progressPercentage;
      public double ProgressPercentage
      {
         get 
         { 
            return this.progressPercentage; 
         }
         private set
         {
            ChangeProperty(ref this.progressPercentage, value);
         }
      }

      private string userMessage;
      public string UserMessage
      {
         get 
         { 
            return this.userMessage; 
         }
         private set
         {
            ChangeProperty(ref this.userMessage, value);
         }
      }

      public BootstrapperContext(Window screen)
      {
         Requires.NotNull(screen, "screen");

         this.screen = screen;
      }

      public void ReportStarting(string message)
      {
         this.ProgressPercentage = 0;
         this.UserMessage = message;

         // Bound before Show, so the window's first render already shows 0 and the starting
         // message.
         this.screen.DataContext = this;
         this.screen.Show();
      }

      public void ReportFinished(string message)
      {
         this.ProgressPercentage = 100;
         this.UserMessage = message;

         this.screen.Close();
         // Cleared after Close, which detaches the window's bindings from this object.
         this.screen.DataContext = null;
      }

      public void ReportProgress(double percentage)
      {
         this.ProgressPercentage = percentage;
      }
      public void ReportProgress(string message)
      {
         this.UserMessage = message;
      }

      public void Suspend()
      {
         if (this.screen.CheckAccess())
         {
            this.screen.Visibility = Visibility.Collapsed;
         }
         else
         {
            // Invoke blocks the caller until the UI thread has run Suspend again, where
            // CheckAccess now succeeds.
            this.screen.Dispatcher.Invoke((Action)Suspend);
         }
      }

      public void Resume()
      {
         if (this.screen.CheckAccess())
         {
            this.screen.Visibility = Visibility.Visible;
         }
         else
         {
            // Same re-entry pattern as Suspend: the caller waits until the window is visible
            // again.
            this.screen.Dispatcher.Invoke((Action)Resume);
         }
      }
   }
}
