/*
 * Builds the CPU choices for the configuration dialog and tracks which one is selected.
 * LoadDataModel rebuilds the list. It first prepares the M580 and M340 hardware catalogs, then
 * creates one row per module in ConfigurationBuilder's compatible CPU list. Each row's selection
 * event is wired to SelectCpu, and the last row is checked, so loading ends with that row as
 * SelectedCpu and its short family set in HWPrivateCatalog. Each time CPUView is read, it builds a
 * new view over CPUList grouped by Family.
 */
namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Data;

    using MELSALIO.PSxBuilder.Interface.Product.Module;
    using MELSALIO.PSxBuilder.Interface.Unity;
    using MELSALIO.PSxBuilder.UnityDriver;
    using MELSALIO.PSxBuilder.ConfigurationBuilder;
    using MELSALIO.PSxBuilder.Utilities;

    using MELSALIO.Common.Utilities;
    using MELSALIO.Common.Interface.Application;

    public class CPUSelectionViewModel : LegacyViewModelBase
    {
        #region Constructors
        public CPUSelectionViewModel()
        {
            this.CPUList = new ObservableCollection<CPUSelectionRowViewModel>();
        }
        #endregion

        #region Delegates
        public delegate void CpuSelectionHandler(object sender, EventArgs e);
        #endregion

        #region Events

        /// <summary>
        /// Raised from the SelectedCpu setter after its property change, with null event args.
        /// </summary>
        public event CpuSelectionHandler OnCpuSelected = null;
        #endregion

        #region Properties

        /// <summary>
        /// List of all hardware device of a specific type (PS, CPU, etc.) present in hardware catalog file. 
        /// </summary>
        public ObservableCollection<CPUSelectionRowViewModel> CPUList 
        {
            get;
            set;
        }

        /// <summary>
        /// List of all hardware device of a specific type (PS, CPU, etc.) present in hardware catalog file. 
        /// </summary>
        public ListCollectionView CPUView => new ListCollectionView(this.CPUList)
                                                 {
                                                     GroupDescriptions = { new PropertyGroupDescription("Family") }
                                                 };

        public CPUSelectionRowViewModel SelectedCpu
        {
            get
            {
                return this._selectedCpu;
            }
            // The setter does not compare values, so assigning the same row or null still raises
            // both the notification and OnCpuSelected.
            set
            {
                this._selectedCpu = value;
                this.OnPropertyChanged("SelectedCpu");
                if (null != this.OnCpuSelected)
                {
                    this.OnCpuSelected(this, null);
                }
            }
        }

        #endregion

        #region Public Methods

        public override void LoadDataModel(LegacyOldModelBase oldModel)
        {
            this.InitializeControlCPUList();
            this.AllPropertiesChanged();
        }

        public override void SaveDataModel(ref LegacyOldModelBase oldModel)
        {
            // Nothing is written back to the model; CreateConfigurationViewModel reads the choice
            // through SelectedCpu.
            return;
        } 
        #endregion

        #region Private Methods
        /// <summary>
        /// Populate CPU list from hxmw hardware catalog device list.
        /// </summary>
        /// <returns>true if success, false otherwise.</returns>
        private bool PopulateCpuListFromHardwareCatalog()
        {
            var rtValue = false;
            // Rows are recreated on every call, so any earlier checked state is lost.
            this.CPUList.Clear();
            var devicesCPU = new System.Collections.Generic.List<Device>();

            try
            {
                // The module list comes from the ConfigurationBuilder instance captured in
                // ConfBuilder.
                var cpusFiltered = this.ConfBuilder.GetCompatibleCPUList;

                foreach (var imxxModule in cpusFiltered)
                {
                        var cpuSelectionRowViewModel = new CPUSelectionRowViewModel
                                                           {
                                                               PartNumber = imxxModule.UnityV8_10Reference,
                                                               Reference = imxxModule.Reference,
                                                               Version = imxxModule.Version,
                                                               Designation = imxxModule.ShortDescription,
                                                               Family = imxxModule.Family,
                                                               ShortFamily = imxxModule.UnityFamilyName
                                                           };
                        // Rows report back through this handler, so checking any row makes it
                        // SelectedCpu.
                        cpuSelectionRowViewModel.OnCPUSelectionRowSelected += this.SelectCpu;
                        this.CPUList.Add(cpuSelectionRowViewModel);
                }

                // Select last CPU in the list
                try
                {
                    // Last throws on an empty list; the inner catch absorbs that case and leaves
                    // SelectedCpu as it was.
                    var lastRow = this.CPUList.Last();

                    // Example with rows A, B and C: C.IsChecked = true raises C's event, and
                    // SelectCpu sets SelectedCpu to C, raising OnCpuSelected. It then sets the
                    // catalog family to C.ShortFamily. A and B stay unchecked.
                    lastRow.IsChecked = true;
                }
                catch
                {
                    rtValue = false;
                }
            }
            catch
            {
                rtValue = false;
            }
            return rtValue;
        }

        /// <summary>
        /// Notify selection of new CPU.
        /// Action that raises OnCpuSelectionRowSelected event from CPUSelectionRowViewModel. 
        /// Update CPUBackplane and Backplane DataGrid in ConfigurationEditorControlBarViewModel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectCpu(object sender, EventArgs e)
        {
            // The sender is the row whose IsChecked setter raised the event.
            this.SelectedCpu = sender as CPUSelectionRowViewModel;

            // The catalog's CPU family follows the current selection, changing each time a row is
            // checked.
            HWPrivateCatalog.GetInstance().SetCPUFamily(this.SelectedCpu.ShortFamily);
        }

        /// <summary>
        /// Initialize the displayed hardware catalog of CPUBackplane with hardware catalog reference in System Tree.
        /// </summary>
        /// <returns>true if success, false otherwise.</returns>
        private bool InitializeControlCPUList()
        {
            var rtValue = false;

            //Unsubscribe from all CPUList
            foreach (var cpuSelectionRowViewModel in this.CPUList)
            {
                // Handlers are detached before Clear, so rows from an earlier load no longer call
                // SelectCpu if they are checked later.
                cpuSelectionRowViewModel.OnCPUSelectionRowSelected -= this.SelectCpu;
            }

            this.CPUList.Clear();
            var devicesCPU = new System.Collections.Generic.List<Device>();
			// The M580 catalog is read only for these three Unity package values. The M340 catalog
			// below is read in every case.
			if (ConfigurationBuilder.Instance.UnityPackage == UNITY_PACKAGE_INSTALLED.UNITY_XLS || ConfigurationBuilder.Instance.UnityPackage == UNITY_PACKAGE_INSTALLED.UNITY_XL || ConfigurationBuilder.Instance.UnityPackage == UNITY_PACKAGE_INSTALLED.NO_UNITY)
			{
				M580XmlHardwareCatalog.GetInstance().Root.InitializeCPUList(ref devicesCPU);
			}

			M340XmlHardwareCatalog.GetInstance().Root.InitializeCPUList(ref devicesCPU);
			 
            // Update list of CPU from Hxmw hardware catalog device list.
            this.PopulateCpuListFromHardwareCatalog();
            // Tells bindings that the collection has been rebuilt.
            this.OnPropertyChanged("CPUList");

            return rtValue;
        }

        #endregion

        #region Fields
        private CPUSelectionRowViewModel _selectedCpu = null;
        private IEnvironment _environment = ApplicationContext.Environment;
        #endregion

        #region ConfigurationBuilder
        /// <summary>
        /// Captured once, when the view model is constructed.
        /// </summary>
        private ConfigurationBuilder ConfBuilder = ConfigurationBuilder.Instance;

        #endregion
    }
}
