/*
 * Lists a control unit's device types with their counts for a summary section. RefreshStatistics
 * stores the statistics and rebuilds the bound collection from their DevicesCount entries, one
 * DeviceTypeSummaryViewModel per entry.
 */
using System.Collections.ObjectModel;
using System.Windows;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class DevicesSummaryViewModel : ChildViewModel<IControlUnit, SectionViewModel>, IContentViewModel
    {
        private IConfigurationStatistics _statistics;

        public void RefreshStatistics(IConfigurationStatistics statistics)
        {
            _statistics = statistics;

            // The rebuild runs on the application's dispatcher thread, and Invoke waits for it to
            // finish, because a collection bound to the view must be changed on that thread.
            Application.Current.Dispatcher.Invoke(
                () =>
                {
                    DeviceTypeViewModels.Clear();

                    // Example: an entry with key "Valve" and value 3 becomes label "Valve" and
                    // count text "3".
                    foreach (var item in _statistics.DevicesCount)
                    {
                        DeviceTypeViewModels.Add(new DeviceTypeSummaryViewModel()
                            {
                                DeviceTypeLabel = item.Key,
                                ProfileCount = item.Value.ToString(),
                            });
                    }
                });
        }

        #region ViewModel

        protected override void OnModelAttached(IControlUnit model)
        {
            base.OnModelAttached(model);
        }

        /// <summary>
        /// The same collection instance is cleared and refilled on each refresh, so bindings to it
        /// stay attached.
        /// </summary>
        public ObservableCollection<DeviceTypeSummaryViewModel> DeviceTypeViewModels
        {
            get { return _deviceTypeViewModels; }
        }

        #endregion

        #region Dependents

        ObservableCollection<DeviceTypeSummaryViewModel> _deviceTypeViewModels = new ObservableCollection<DeviceTypeSummaryViewModel>();
        #endregion

        #region IContentViewModel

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
