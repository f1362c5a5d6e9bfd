/*
 * Shows how many Ethernet, Modbus and Profibus buses the statistics report for a control unit.
 * RefreshStatistics stores the statistics and notifies the three count properties. Each of those
 * properties looks up its bus type in NetworkBusCounts.
 */
using System.Collections.ObjectModel;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class NetworkBusesSummaryViewModel : ChildViewModel<IControlUnit, SectionViewModel>, IContentViewModel
    {
        private IConfigurationStatistics _statistics;

        public void RefreshStatistics(IConfigurationStatistics statistics)
        {
            _statistics = statistics;

            RaisePropertyChanged("EthernetBusCount");
            RaisePropertyChanged("ModbusBusCount");
            RaisePropertyChanged("ProfibusBusCount");
        }
        #region ViewModel

        protected override void OnModelAttached(IControlUnit model)
        {
            base.OnModelAttached(model);
        }

        /// <summary>
        /// The parent section's model cast to an area configuration, or null when it is of another
        /// type.
        /// </summary>
        public MELSALIO.PSxBuilder.Interface.Catalog.IAreaConfiguration ParentModel
        {
            get
            {
                return Parent.Model as MELSALIO.PSxBuilder.Interface.Catalog.IAreaConfiguration;
            }
        }
        public string EthernetBusCount
        {
            get
            {
                // Before the first refresh the counts are null rather than "0", so a bound text
                // stays empty.
                if (this._statistics == null)
                {
                    return null;
                }
                // Each bus count is looked up by its BusTypeEnum value and turned into text.
                return this._statistics.NetworkBusCounts[BusTypeEnum.Ethernet].ToString();
            }
        }

        public string ModbusBusCount
        {
            get
            {
                if (this._statistics == null)
                {
                    return null;
                }
                return this._statistics.NetworkBusCounts[BusTypeEnum.Modbus].ToString(); 
            }
        }

        public string ProfibusBusCount
        {
            get
            {
                if (this._statistics == null)
                {
                    return null;
                }
                return this._statistics.NetworkBusCounts[BusTypeEnum.Profibus].ToString();
            }
        }

        #endregion

        #region Dependents

        ObservableCollection<NetworkBusTypeSummaryViewModel> _viewModels = new ObservableCollection<NetworkBusTypeSummaryViewModel>();
        
        #endregion

        #region IContentViewModel

        /// <summary>
        /// The explicit members forward attachment to the base class, so a section can attach this
        /// object through IContentViewModel.
        /// </summary>
        void IContentViewModel.AttachParent(SectionViewModel parent)
        {
            this.AttachParent(parent);
        }

        void IContentViewModel.AttachModel(IControlUnit model)
        {
            this.AttachModel(model);
        }

        #endregion

    }
}
