/*
 * A WPF window that shows a live clock: the DateTime property returns the current time, and a
 * one-second dispatcher timer raises PropertyChanged for it so bindings read it again. The
 * constructor also registers dialog metadata and makes the currently active application window its
 * owner.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Dialogs;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.SecurityNegotiation
{
    /// <summary>
    /// Interaction logic for SecurityNegotiationView.xaml
    /// </summary>
    public partial class SecurityNegotiationView : Window, INotifyPropertyChanged
    {
        private readonly DispatcherTimer timer;
        public DateTime DateTime
        {
            // There is no backing field, so the time shown only moves forward when PropertyChanged
            // makes the bindings read this property again.
            get { return DateTime.Now; }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public SecurityNegotiationView()
        {
            this.InitializeComponent();
            // The dialog manager reads the metadata of every dialog view it shows.
            Dialog.SetMetadata(this, new DialogMetadata { Title = SecurityNegotiationResources.Caption, StartupLocation = WindowStartupLocation.CenterScreen, IsOwned = false });
            var app = Application.Current;
            if (app != null)
            {
                for (var i = 0; i < app.Windows.Count; i++)
                {
                    // The loop does not stop at the first match, so the last active window in
                    // collection order becomes the owner; if none is active, Owner stays unset.
                    if (app.Windows[i].IsActive)
                    {
                        this.Owner = app.Windows[i];
                    }
                }
            }

            // This constructor overload starts the timer at once, and it ticks on the window's own
            // dispatcher, so OnTick runs on the UI thread.
            this.timer = new DispatcherTimer(
                TimeSpan.FromSeconds(1.0d),
                DispatcherPriority.Normal,
                this.OnTick,
                this.Dispatcher);
        }

        private void OnTick(
            object sender,
            EventArgs e)
        {
            // The name must match the DateTime property exactly, or bindings will not refresh.
            Event.Raise(this.PropertyChanged, this, new PropertyChangedEventArgs("DateTime"));
        }
    }
}
