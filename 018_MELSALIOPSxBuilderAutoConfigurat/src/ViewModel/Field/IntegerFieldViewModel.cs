using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for a whole-number field (IIntegerField), such as a global channel count.
    /// </summary>
    public class IntegerFieldViewModel : FieldViewModel<IIntegerField, int>
    {
        public IntegerFieldViewModel(IIntegerField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }
    }
}
