using System.Collections.ObjectModel;
using System.Linq;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid
{
    /// <summary>
    /// View model of the accessory grid: one row per rack, module and drop product of the control unit's
    /// configuration (the grid model's Root). Rows edit the configuration's items in place, so saving hands the
    /// same grid model back.
    /// </summary>
    public class ConfigurationEditorGridViewModel : LegacyViewModelBase
    {
        /// <summary>
        /// Raised when a row's selection changes, with the accessory profile the grid applies.
        /// </summary>
        public delegate void TriggerSelectedAccessoryProfileRefreshHandler(object sender, IProfile profile);

        public event TriggerSelectedAccessoryProfileRefreshHandler OnSelectedAccessoryProfileRefresh;

        private ConfigurationEditorGridModel _model;
        private IProfile _currentAccessoryProfile;
        private bool _isLocationView;

        public ConfigurationEditorGridViewModel(ICustomEventManagerProperties eventManager)
        {
            _EventManager = eventManager;
            Rows = new ObservableCollection<ConfigurationEditorGridRowViewModel>();
        }

        /// <summary>
        /// The grid's rows, in the order of the configuration (bus, drop, rack, module).
        /// </summary>
        public ObservableCollection<ConfigurationEditorGridRowViewModel> Rows { get; private set; }

        /// <summary>
        /// The accessory profile given by the control bar.
        /// </summary>
        public IProfile CurrentAccessoryProfile
        {
            get { return _currentAccessoryProfile; }
        }

        /// <summary>
        /// True: rows show their location (area and rack); false: the plain list.
        /// </summary>
        public bool IsLocationView
        {
            get { return _isLocationView; }
            set
            {
                _isLocationView = value;
                OnPropertyChanged("IsLocationView");
            }
        }

        public void UpdateCurrentAccessoryProfile(IProfile profile)
        {
            _currentAccessoryProfile = profile;
            OnPropertyChanged("CurrentAccessoryProfile");
        }

        public override void LoadDataModel(LegacyOldModelBase oldModel)
        {
            _model = oldModel as ConfigurationEditorGridModel;
            Rows.Clear();

            if (_model != null && _model.Root != null && _model.Root.Bus != null)
            {
                foreach (IConfBus bus in _model.Root.Bus.Where(b => b != null && b.Drop != null))
                {
                    foreach (IConfDrop drop in bus.Drop.Where(d => d != null))
                    {
                        if (drop.Rack != null)
                        {
                            foreach (IConfRack rack in drop.Rack.Where(r => r != null))
                            {
                                string location = drop.AreaName + " / " + rack.Num;
                                AddRow(rack, location);
                                if (rack.Module != null)
                                {
                                    foreach (IConfModule module in rack.Module.Where(m => m != null))
                                    {
                                        AddRow(module, location);
                                    }
                                }
                            }
                        }

                        if (drop.ProductList != null)
                        {
                            foreach (IItemWithConfAccessory product in drop.ProductList.Where(p => p != null))
                            {
                                AddRow(product, drop.AreaName);
                            }
                        }
                    }
                }
            }

            OnPropertyChanged("Rows");
        }

        public override void SaveDataModel(ref LegacyOldModelBase oldModel)
        {
            // The rows changed the configuration's own items: the loaded grid model holds every edit.
            if (_model != null)
            {
                oldModel = _model;
            }
        }

        private void AddRow(IItemWithConfAccessory item, string location)
        {
            ConfigurationEditorGridRowViewModel row = new ConfigurationEditorGridRowViewModel(item, null, OnItemSelected);
            row.Location = location;
            row.Position = item.Pos;
            Rows.Add(row);
        }

        private void OnItemSelected(IItemWithConfAccessory sender, object newValue)
        {
            OnSelectedAccessoryProfileRefresh?.Invoke(this, _currentAccessoryProfile);
        }
    }
}
