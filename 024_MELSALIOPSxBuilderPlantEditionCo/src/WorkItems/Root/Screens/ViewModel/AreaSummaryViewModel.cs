/*
 * Shows the I/O and module counts of one control unit for a single area in a summary section. The
 * parent section's model names the area, and every count looks up that name in the statistics
 * passed to RefreshStatistics. RefreshStatistics stores those statistics and raises a change
 * notification for each count, so bound views read them again. Until statistics arrive, each count
 * shows "0". Counts of configured items also show "0" when the configured CPU differs from the
 * statistics CPU.
 */
using System;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class AreaSummaryViewModel : ChildViewModel<IControlUnit, SectionViewModel>, IContentViewModel
    {
        #region Fields

        /// <summary>
        /// Text shown for any count that has no statistics to read yet, and for configured counts
        /// hidden by ShowConfiguredStatistics.
        /// </summary>
        public const string STATISTIC_FALLBACK_VALUE = "0";

        private static IConfigurationBuilder Builder = ConfigurationBuilder.ConfigurationBuilder.Instance;

        /// <summary>
        /// Latest statistics from RefreshStatistics. It stays null until the first call, and every
        /// count getter checks for that.
        /// </summary>
        private IConfigurationStatistics _statistics;

        #endregion

        #region ViewModel

        protected override void OnModelAttached(IControlUnit model)
        {
            base.OnModelAttached(model);
        }

        /// <summary>
        /// Each notified name must match its property name exactly, or bound views keep stale
        /// values. AreaCount reads the model rather than the statistics, but it is notified here so
        /// it refreshes together with the other counts.
        /// </summary>
        public void RefreshStatistics(IConfigurationStatistics statistics)
        {
            _statistics = statistics;

            RaisePropertyChanged("AreaCount");
            RaisePropertyChanged("DigitalInputCount");
            RaisePropertyChanged("ConfiguredDigitalInputCount");
            RaisePropertyChanged("DigitalOutputCount");
            RaisePropertyChanged("ConfiguredDigitalOutputCount");
            RaisePropertyChanged("AnalogInputCount");
            RaisePropertyChanged("ConfiguredAnalogInputCount");
            RaisePropertyChanged("AnalogOutputCount");
            RaisePropertyChanged("ConfiguredAnalogOutputCount");
            RaisePropertyChanged("ExpertModuleCount");
            RaisePropertyChanged("CommunicationModuleCount");
        }

        #endregion

        /// <summary>
        /// Example: a null CPU gives true, and a ConfiguredCPU that compares equal to CPU with ==
        /// gives true. A ConfiguredCPU that differs from CPU gives false, so every configured count
        /// shows "0".
        /// </summary>
        private bool ShowConfiguredStatistics
        {
            get
            {
                // No statistics available
                if (_statistics == null)
                {
                    return false;
                }

                // Show if cpu is null or configured cpu and cpu are matching
                return (_statistics.CPU == null || (_statistics.ConfiguredCPU == _statistics.CPU));
            }
        }

        #region Properties

        /// <summary>
        /// The parent section's model cast to an area definition, or null when it is of another
        /// type. The getters below read its Name, so they need a parent section whose model is an
        /// area definition.
        /// </summary>
        public MELSALIO.PSxBuilder.Interface.Catalog.IAreaDefinition ParentModel
        {
            get
            {
                return Parent.Model as MELSALIO.PSxBuilder.Interface.Catalog.IAreaDefinition;
            }
        }

        /// <summary>
        /// The area count is hidden for the area named "Local" and shown for every other name.
        /// </summary>
        public bool ShowAreaCount
        {
            get { return ParentModel.Name != "Local"; }
        }

        public int AreaCount
        {
            // Count the visible area configurations which are named like the area, which we are listing.
            get
            {
                // Without an automatic configuration there are no areas to count, so 0 is
                // returned.
                if (Model.AutomaticConfiguration == null)
                {
                    return 0;
                }

                // Example: visible Local, hidden Local and visible Distributed areas give 1 for a
                // Local section.
                return Model.AutomaticConfiguration.Areas.Where(a => a.IsVisible).Count(item => item.Name == ParentModel.Name);
            }
        }

        public string DigitalInputCount
        {
            get
            {
                if (_statistics == null)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                // Each statistics table is keyed by area name. The entry for this section's area
                // is turned into text for display.
                return _statistics.DigitalInputCounts[ParentModel.Name].ToString();
            }
        }

        public string ConfiguredDigitalInputCount
        {
            get
            {
                // A configured count needs both statistics and ShowConfiguredStatistics; otherwise
                // it shows "0".
                if (_statistics == null || !ShowConfiguredStatistics)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.ConfiguredDigitalInputCounts[ParentModel.Name].ToString();
            }
        }

        public string DigitalOutputCount
        {
            get
            {
                if (_statistics == null)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.DigitalOutputCounts[ParentModel.Name].ToString();
            }
        }

        public string ConfiguredDigitalOutputCount
        {
            get
            {
                if (_statistics == null || !ShowConfiguredStatistics)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.ConfiguredDigitalOutputCounts[ParentModel.Name].ToString();
            }
        }

        public string AnalogInputCount
        {
            get
            {
                if (_statistics == null)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.AnalogInputCounts[ParentModel.Name].ToString();
            }
        }

        public string ConfiguredAnalogInputCount
        {
            get
            {
                if (_statistics == null || !ShowConfiguredStatistics)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.ConfiguredAnalogInputCounts[ParentModel.Name].ToString();
            }
        }

        public string AnalogOutputCount
        {
            get
            {
                if (_statistics == null)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.AnalogOutputCounts[ParentModel.Name].ToString();
            }
        }

        public string ConfiguredAnalogOutputCount
        {
            get
            {
                if (_statistics == null || !ShowConfiguredStatistics)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.ConfiguredAnalogOutputCounts[ParentModel.Name].ToString();
            }
        }

        /// <summary>
        /// Expert and communication modules apply to every area except the one named "Distributed".
        /// </summary>
        public bool HasExpertModule
        {
            get
            {
                return ParentModel.Name != "Distributed" ;
            }
        }

        /// <summary>
        /// Expert modules have only a configured count, so this shows "0" whenever the CPUs differ,
        /// even when statistics exist.
        /// </summary>
        public string ExpertModuleCount
        {
            get
            {
                if (_statistics == null || !ShowConfiguredStatistics)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.ConfiguredExpertModuleCounts[ParentModel.Name].ToString();
            }
        }

        public bool HasCommunicationModule
        {
            get { return ParentModel.Name != "Distributed"; }
        }
        /// <summary>
        /// Like ExpertModuleCount, this reads only the configured table.
        /// </summary>
        public string CommunicationModuleCount
        {
            get
            {
                if (_statistics == null || !ShowConfiguredStatistics)
                {
                    return STATISTIC_FALLBACK_VALUE;
                }

                return _statistics.ConfiguredCommunicationModuleCounts[ParentModel.Name].ToString();
            }
        }

        #endregion

        #region IContentViewModel

        /// <summary>
        /// The explicit members let a section attach parent and model through IContentViewModel
        /// after it creates this object by reflection; they forward to the base class.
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
