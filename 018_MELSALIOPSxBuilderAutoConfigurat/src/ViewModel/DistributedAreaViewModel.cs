/*
 * Adds two things to the area view model for distributed areas: commands that append a segment or
 * remove the last one, and a module count and cable length read from island statistics. Each
 * command changes the model, then calls SetData with the same model so the view refreshes. Update
 * reads the model again and raises change notifications for both totals.
 */
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using System;
using System.Windows.Input;
using IDistributedAreaModel = MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.IDistributedAreaConfiguration;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    public class DistributedAreaViewModel : AreaViewModel
    {
        private IDistributedAreaModel _distributedArea;

        private ICommand _addSegmentCommand;
        private ICommand _removeSegmentCommand;

        public DistributedAreaViewModel(IDistributedAreaModel model)
            :base(model)
        {
            _distributedArea = model;
            _addSegmentCommand = new RelayCommandWithNoParam(this.AddSegment, this.CanAddSegment);
            _removeSegmentCommand = new RelayCommandWithNoParam(this.RemoveLastSegment, this.CanRemoveLastSegment);
        }

        /// <summary>
        /// Hides the base property; the value is null when the base statistics are not island
        /// statistics.
        /// </summary>
        public IIslandStatistics AreaStatistics
        {
            get
            {
                return base.AreaStatistics as IIslandStatistics;
            }
        }

        public Int32 TotalModuleCount
        {
            get
            {
                // With no island statistics the count reads as 0.
                if (AreaStatistics == null) return 0;
                return AreaStatistics.NbModulesConfigured;
            }
        }

        public String TotalCableLength
        {
            get
            {
                // Rounded to two decimals and formatted with the current culture, for example
                // 3.14159 gives "3.14 m".
                if (AreaStatistics == null) return "0 m";
                return Math.Round(AreaStatistics.Length, 2) + " m";
            }
        }

        /// <summary>
        /// The model changes first; SetData then re-binds this view model so it reflects the new
        /// segments.
        /// </summary>
        private void AddSegment()
        {
            _distributedArea.AddSegment();
            SetData(_distributedArea);
        }

        /// <summary>
        /// Disabled when there is no model or the model refuses another segment.
        /// </summary>
        private Boolean CanAddSegment()
        {
            return _distributedArea != null && _distributedArea.CanAddSegment;
        }

        private void RemoveLastSegment()
        {
            _distributedArea.RemoveLastSegment();
            SetData(_distributedArea);
        }

        /// <summary>
        /// Disabled when there is no model or the model reports no segment can be removed.
        /// </summary>
        private Boolean CanRemoveLastSegment()
        {
            return _distributedArea != null && _distributedArea.CanRemoveSegment;
        }

        public ICommand AddSegmentCommand
        {
            get { return _addSegmentCommand; }
        }

        public ICommand RemoveLastSegmentCommand
        {
            get { return _removeSegmentCommand; }
        }

        /// <summary>
        /// Base Update runs first, then the model is reloaded and the two totals are raised.
        /// </summary>
        public override void Update()
        {
            base.Update();

            // Reads the model again in case the base Update replaced Data. The cast throws if Data
            // is not a distributed area; with no Data, both segment commands are disabled.
            _distributedArea = (Interface.AutoConfiguration.PlantConfiguration.IDistributedAreaConfiguration)Data;

            if (Data == null) return;

           
            OnPropertyChanged("TotalModuleCount");
            OnPropertyChanged("TotalCableLength");
        }
    }
}
