using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for one segment of an automatic channel package segment list (IAutomaticSegmentField), with whether
    /// its header is shown (only when a segment holds more than one package).
    /// </summary>
    public class AutomaticSegmentViewModel : PackageSegmentFieldViewModelBase<IAutomaticSegmentField, IChannelPackage>
    {
        private bool _displayHeader = true;

        public AutomaticSegmentViewModel(IAutomaticSegmentField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }

        public bool DisplayHeader
        {
            get { return _displayHeader; }
            set
            {
                _displayHeader = value;
                OnPropertyChanged("DisplayHeader");
            }
        }
    }
}
