/*
 * View model for one control unit in the plant view, offering rename, duplicate and remove. Edits
 * go through the shared configuration builder rather than changing the model directly. Removal
 * also asks the parent PlantViewModel to drop this view model. RefreshStatistics stores the latest
 * statistics and notifies DisplayTypeName, which shows the configured CPU's description.
 */
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Resources;
using System.Windows;
using MELSALIO.Common.Utilities;
using System.Windows.Input;
using System;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class ControlUnitSummaryViewModel : ChildViewModel<IControlUnit, PlantViewModel>
    {
        #region constructor

        /// <summary>
        /// The commands are built once here and exposed through the read-only command properties;
        /// each wraps one of the public methods.
        /// </summary>
        public ControlUnitSummaryViewModel()
            : base()
        {
            _clearCommand = new RelayCommandWithNoParam(Clear);
            _removeCommand = new RelayCommandWithNoParam(Remove);
            _duplicateCommand = new RelayCommandWithNoParam(Duplicate);
        }

        #endregion

        #region ViewModel

        protected override void OnModelAttached(IControlUnit model)
        {
            base.OnModelAttached(model);
        }
        
        public void RefreshStatistics(IConfigurationStatistics statistics)
        {
            _statistics = statistics;

            RaisePropertyChanged("DisplayTypeName");
        }

        #endregion

        #region props

        public string DisplayTypeName
        {
            get
            {
                // Returns null, not an empty string, while there are no statistics or no
                // configured CPU.
                if (_statistics == null || _statistics.ConfiguredCPU == null)
                    return null;

                return _statistics.ConfiguredCPU.ShortDescription;
            }
        }

        public string DisplayName
        {
            get
            {
                return Model.Name;
            }
            set
            {
                // The rename goes through the builder, and the getter reads the result back from
                // Model.Name.
                _builder.RenameControlUnit(Model, value);
            }
        }

        public bool HasBeenGenerated
        {
            get
            {
                // True once Model.OldConfiguration is set.
                return Model.OldConfiguration != null;
            }
        }

        #endregion

        #region commands
   
        public void Duplicate()
        {
            _builder.CopyControlUnit(Model);
        }

        public void Clear()
        {
        }

        public void Remove()
        {
            // The confirmation text takes the control unit name as its first format argument.
            var question = String.Format(MELSALIO.PSxBuilder.Resources.Translations_EN.PlantEdition_REMOVE_CONTROL_UNIT_CONFIRMATION, Model.Name);

            // No is the default button, so confirming with the keyboard without choosing keeps the
            // control unit.
            var result = MessageBox.Show(question, "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.No)
            {
                return;
            }

            // The view model is taken out of the parent first, and then the control unit is
            // removed from the builder.
            Parent.RemoveControlUnitViewModel(this);
            _builder.RemoveControlUnit(Model);
        }
        #endregion

        #region field accessors

        public ICommand DuplicateCommand
        {
            get { return _duplicateCommand; }
        }
        public ICommand ClearCommand
        {
            get { return _clearCommand; }
        }
        public ICommand RemoveCommand
        {
            get { return _removeCommand; }
        }
        #endregion field accessors

        #region Dependents
        /// <summary>
        /// Static, so every instance shares the one builder instance.
        /// </summary>
        static private IConfigurationBuilder _builder = ConfigurationBuilder.ConfigurationBuilder.Instance;
        #endregion
        
        #region Fields
        private IConfigurationStatistics _statistics;
        private RelayCommandWithNoParam _duplicateCommand;
        private RelayCommandWithNoParam _clearCommand;
        private RelayCommandWithNoParam _removeCommand;
        #endregion
    }
}
