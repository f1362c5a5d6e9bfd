using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using JaldaVex.Business;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;

namespace JaldaVex.Presentation.ViewModels
{
    /// <summary>
    /// Contains all data and processing for the Settings Dialog.
    /// </summary>
    public class SettingsDialogViewModel : ViewModel, IDialogViewModel
    {
        /// <summary>
        /// Extension point whose recomposition adds pages after construction; stays null if lookup
        /// throws, and then VMList stays null too.
        /// </summary>
        private readonly IExtensionPoint<ISettingsItem> settingsItems;
        /// <summary>
        /// Every settings item, including ones that are not view models; OK, Apply, Cancel and
        /// Reset act on all of them, not just the shown pages.
        /// </summary>
        private List<ISettingsItem> VMList;
        
        /// <summary>
        /// Initializes the Settings Dialog.
        /// </summary>
        /// <param name="controller">The controller that is in charge of the view model.</param>
        /// <param name="extensibilityManager">The extensibility manager.</param>
        public SettingsDialogViewModel( IController controller, IExtensibilityManager extensibilityManager )
            : base( controller )
        {
            // sanitize
            Requires.NotNull( extensibilityManager, "extensibilityManager" );


            // create the observable collection
            Settings = new ObservableCollection<Tuple<string, string, FrameworkElement>>();

            // add commands to the view model
            Commands.Add( "OK", CommandModelFactory.Create( new EventHandler<ExecutedEventArgs<string>>( OnOKCommandExecuted ) ) );
            Commands.Add( "Apply", CommandModelFactory.Create( new EventHandler<ExecutedEventArgs<string>>( OnApplyCommandExecuted ) ) );
            Commands.Add( "Cancel", CommandModelFactory.Create( new EventHandler<ExecutedEventArgs<string>>( OnCancelCommandExecuted ) ) );
            Commands.Add( "Reset", CommandModelFactory.Create( new EventHandler<ExecutedEventArgs<string>>( OnResetCommandExecuted ) ) );

            // Any failure while resolving the extension point is swallowed, so later uses of
            // VMList assume it was set here.
            try
            {
                // get all implementations of ISettingsItem
                this.settingsItems = extensibilityManager.GetExtensionPoint<ISettingsItem>( "http://zallanex-electric.com/workbench/settings/item" );

                // keep all settings items
                VMList = this.settingsItems.Values.ToList();

                // listen to recomposition changes in order to update Settings collection
                this.settingsItems.Recomposed += this.OnItemsRecomposed;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the Recomposed event of the settings items.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        void OnItemsRecomposed( object sender, RecomposeEventArgs<ISettingsItem> e )
        {
            // Only added values are merged; removed values in the event are not taken out of the
            // list.
            this.VMList.AddRange( e.AddValues );

            // dispatch Settings update onto UI thread
            Application.Current.Dispatcher.Invoke( new Action( () => this.UpdateSettingsCollection() ) );
        }

        /// <summary>
        /// Called when the view model has been initialized.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Builds the page list only after base initialization; Invoke blocks until the UI
            // thread has run the update.
            Application.Current.Dispatcher.Invoke( new Action( () => this.UpdateSettingsCollection() ) );

        }
       

        /// <summary>
        /// Updates the project Settings collection
        /// </summary>
        void UpdateSettingsCollection()
        {
            
            // Sorted into a copy so VMList keeps arrival order while the pages show by Order.
            var orderedList = this.VMList
                .OrderBy( o => o.Order )
                .ToList();

            // Rebuilt from scratch each time, so a recomposition never leaves duplicate pages.
            this.Settings.Clear();

            foreach ( ISettingsItem item in orderedList )
            {
                // Items that are not view models have no view; they get no page but still receive
                // apply and reset calls.
                var vm = item as ViewModel;

                if ( vm != null )
                {
                    this.Settings.Add( new Tuple<string, string, FrameworkElement>( item.ItemLabel, item.ItemDescription, vm.View as FrameworkElement ) );
                }
            }


            // Always reselects the first page after a rebuild; null when no page exists.
            SelectedSetting = this.Settings.FirstOrDefault();
        }



        /// <summary>
        /// Gets or sets the selected setting, i.e. the one whose view is displayed.
        /// </summary>
        /// <value>The selected setting.</value>

        Tuple<string, string, FrameworkElement> selectedSetting;
        public Tuple<string, string, FrameworkElement> SelectedSetting
        {
            get
            {
                return selectedSetting;
            }

            set
            {
                selectedSetting = value;
                OnPropertyChanged( "SelectedSetting" );
            }
        }
        /// <summary>
        /// Each entry holds the label, the description and the page view, in that order.
        /// </summary>
        public ObservableCollection<Tuple<string, string, FrameworkElement>> Settings { get; set; }

        #region IDialogViewModel implementation

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public Boolean Close()
        {
            // Close raises Closed without applying or discarding any settings.
            if ( Closed != null )
                Closed( this, new EventArgs() );

            return true; //close the dialog
        }

        public event EventHandler Closed;

        #endregion

        void OnOKCommandExecuted( object sender, ExecutedEventArgs<string> args )
        {
            // ApplySettings(true) for every item, then the dialog closes.
            foreach (ISettingsItem item in this.VMList)
            {
                item.ApplySettings(true);
            }
            
           
            // close dialog
            if (this.Closed != null) this.Closed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same as OK but the dialog stays open.
        /// </summary>
        void OnApplyCommandExecuted( object sender, ExecutedEventArgs<string> args )
        {
            foreach (ISettingsItem item in this.VMList)
            {
                item.ApplySettings(true);
            }
            
        }
        /// <summary>
        /// ApplySettings(false) for every item before the dialog closes.
        /// </summary>
        void OnCancelCommandExecuted( object sender, ExecutedEventArgs<string> args )
        {
            foreach (ISettingsItem item in this.VMList)
            {
                item.ApplySettings(false);
            }
          
          
            // close dialog
            if ( this.Closed != null )
                this.Closed( this, EventArgs.Empty );
        }


        /// <summary>
        /// Resets every item and leaves the dialog open; nothing is applied.
        /// </summary>
        void OnResetCommandExecuted( object sender, ExecutedEventArgs<string> args )
        {
            foreach (ISettingsItem item in this.VMList)
            {
                item.ResetSettings();
            }
         
        }
    }
}
