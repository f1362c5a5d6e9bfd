using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for a list of channel packages (IChannelPackageListField), such as the channel count list of a category.
    /// </summary>
    public class ChannelPackageListFieldViewModel : PackageListFieldViewModelBase<IChannelPackageListField, IChannelPackage>
    {
        public ChannelPackageListFieldViewModel(IChannelPackageListField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }
    }
}
