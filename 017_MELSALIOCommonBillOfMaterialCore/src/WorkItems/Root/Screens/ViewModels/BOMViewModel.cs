using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models;
using MELSALIO.Common.CustomControls;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.ViewModels
{
    /// <summary>
    /// The bill of material screen: one row per item of the BOMModel's item tree (depth first,
    /// children under their parent), the grand total, and the export of the list. The rows are
    /// rebuilt each time the BOMModel announces its ModelUpdated notification.
    /// </summary>
    public class BOMViewModel : ViewModelBase<BillOfMaterialSetupDataModel, BOMDataModel>, IExtendedDataGridViewModel
    {
        private readonly BOMModel _model;
        private readonly BOMExport _export;
        private readonly EventEnabler _modelUpdatedEvent;
        private readonly Dictionary<IItem, BOMRecordViewModel> _records = new Dictionary<IItem, BOMRecordViewModel>();
        private readonly ICommand _toggleRowGroupVisibilityCommand;

        public BOMViewModel(BOMModel model, BillOfMaterialSetupModel setupModel)
            : base(setupModel, model)
        {
            this._model = model;
            this.Records = new ObservableCollection<BOMRecordViewModel>();
            this._export = new BOMExport(this.SetupData, model, () => this.ArePricesVisible);
            this._toggleRowGroupVisibilityCommand = new RelayCommandBase(this.ToggleRowGroupVisibility);

            this._modelUpdatedEvent = new EventEnabler(
                new EventPattern(EventType.Notification, EventFamilies.MODEL_UPDATED, this.OnModelUpdated, Common.Resources.BillOfMaterial.Constants.BillOfMaterial_MODULE_NAME));
            ApplicationContext.EventManager.Subscribe(this._modelUpdatedEvent);

            this.Refresh();
        }

        /// <summary>
        /// The rows of the grid, parents before their children.
        /// </summary>
        public ObservableCollection<BOMRecordViewModel> Records { get; private set; }

        /// <summary>
        /// Prices are shown unless the setup hides them.
        /// </summary>
        public bool ArePricesVisible
        {
            get { return this.SetupData == null || !this.SetupData.ArePriceHidden; }
        }

        /// <summary>
        /// Culture of the setup's region, else the current culture.
        /// </summary>
        public CultureInfo Culture
        {
            get { return this.SetupData != null && this.SetupData.Culture != null ? this.SetupData.Culture : CultureInfo.CurrentCulture; }
        }

        /// <summary>
        /// Net price of the whole list.
        /// </summary>
        public string GrandTotal
        {
            get { return CultureHelper.Curency(this.Data != null ? this.Data.TotalNetPrice : 0, this.Culture); }
        }

        /// <summary>
        /// List price of the whole list.
        /// </summary>
        public string TotalPrice
        {
            get { return CultureHelper.Curency(this.Data != null ? this.Data.TotalPrice : 0, this.Culture); }
        }

        public ICommand ToggleRowGroupVisibilityCommand
        {
            get { return this._toggleRowGroupVisibilityCommand; }
        }

        /// <summary>
        /// Writes the list to the file in the given format; false when the exporter fails.
        /// </summary>
        public bool Export(string filePath, BOMExportFormat format)
        {
            return this._export.Export(filePath, format);
        }

        /// <summary>
        /// Rebuilds the rows from the model's item tree.
        /// </summary>
        public void Refresh()
        {
            this._records.Clear();
            this.Records.Clear();
            if (this.Data != null && this.Data.RootItem != null)
            {
                // The root only groups the project's items; its children are the first rows.
                foreach (IItem item in this.Data.RootItem.Items)
                {
                    this.AddRecord(item, null);
                }
            }

            this.InvalidateGrandTotal();
        }

        private void AddRecord(IItem item, BOMRecordViewModel parent)
        {
            BOMRecordViewModel record = new BOMRecordViewModel(item, this.FindRecord, this.InvalidateGrandTotal, this.InvalidateItemPrices, () => this.Culture);
            this._records[item] = record;
            this.Records.Add(record);
            if (parent != null)
            {
                parent.AddItem(record);
            }

            foreach (IItem child in item.Items)
            {
                this.AddRecord(child, record);
            }
        }

        private BOMRecordViewModel FindRecord(IItem item)
        {
            BOMRecordViewModel record;
            return this._records.TryGetValue(item, out record) ? record : null;
        }

        private void InvalidateGrandTotal()
        {
            this.OnPropertyChanged("GrandTotal");
            this.OnPropertyChanged("TotalPrice");
        }

        private void InvalidateItemPrices()
        {
            foreach (BOMRecordViewModel record in this.Records)
            {
                record.InvalidatePrices();
            }
        }

        private void ToggleRowGroupVisibility(object parameter)
        {
            BOMRecordViewModel record = parameter as BOMRecordViewModel;
            if (record != null && record.IsGroup)
            {
                record.IsCollapsed = !record.IsCollapsed;
            }
        }

        private void OnModelUpdated(IEvent theEvent, IEventContextEventArgs eventContext = null)
        {
            this.Refresh();
        }

        protected override void OnDispose()
        {
            ApplicationContext.EventManager.Unsubscribe(this._modelUpdatedEvent);
            base.OnDispose();
        }
    }
}
