/*
 * Holds one CPU entry for the selection dialog: catalog text fields plus a check flag. Setting the
 * flag to true reports the row as chosen through OnCPUSelectionRowSelected. The event is raised
 * before the IsChecked change notification.
 */
namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
    using System;

    using MELSALIO.Common.Utilities;

    public class CPUSelectionRowViewModel : LegacyViewModelBase
    {
        #region Delegates
        /// <summary>
        /// Handlers always receive this row as sender and null as e.
        /// </summary>
        public delegate void CPUSelectionRowSelectedHandler(object sender, EventArgs e);
        #endregion

        #region Events
        /// <summary>
        /// Starts with no subscribers; the IsChecked setter checks for null before raising it.
        /// </summary>
        public event CPUSelectionRowSelectedHandler OnCPUSelectionRowSelected = null;
        #endregion

        #region Constructors
        public CPUSelectionRowViewModel()
        {
        }
        #endregion

        #region Properties

        public string PartNumber
        {
            get
            {
                return this._PartNumber;
            }
            set
            {
                this._PartNumber = value;
                this.OnPropertyChanged("PartNumber");
            }
        }

        /// <summary>
        /// Reference is a plain auto-property with no change notification, so a bound view does not
        /// refresh if it is set after binding.
        /// </summary>
        public string Reference
        {
            get;
            set;
        }

        public string Family
        {
            get
            {
                return this._Family;
            }
            set
            {
                this._Family = value;
                this.OnPropertyChanged("Family");
            }
        }

        /// <summary>
        /// No change notification either; CPUSelectionViewModel.SelectCpu passes this value to
        /// HWPrivateCatalog.SetCPUFamily when the row is chosen.
        /// </summary>
        public string ShortFamily
        {
            get;
            set;
        }

        public string Designation
        {
            get
            {
                return this._Designation;
            }
            set
            {
                this._Designation = value;
                this.OnPropertyChanged("Designation");
            }
        }

        public string Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                this._Version = value;
                this.OnPropertyChanged("Version");
            }
        }

        public bool IsChecked
        {
            get
            {
                return this._IsChecked;
            }
            set
            {
                // The field is stored first, so a handler that reads IsChecked during the event
                // already sees true.
                this._IsChecked = value;

                // If value is true, we send the selected CPU infos to System Configuration Element.
                if((this._IsChecked == true) && (null != this.OnCPUSelectionRowSelected))
                {
                    // This fires on every assignment of true, even if the row was already checked.
                    // Assigning false raises nothing.
                    this.OnCPUSelectionRowSelected(this, null);
                }

                this.OnPropertyChanged("IsChecked");
            }
        }
        #endregion

        #region Fields

        private bool _IsChecked = false;
        private string _PartNumber = null;
        private string _Family = null;
        private string _Designation = null;
        private string _Version = null;
        #endregion
    }
}
