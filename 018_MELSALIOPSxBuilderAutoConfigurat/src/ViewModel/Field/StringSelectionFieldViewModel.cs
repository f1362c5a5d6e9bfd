using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for a field whose text value is chosen from a filtered list (IStringSelectionField), such as the automatic generation profile.
    /// </summary>
    public class StringSelectionFieldViewModel : FilteredFieldWithSingleValueViewModel<IStringSelectionField, string>
    {
        public StringSelectionFieldViewModel(IStringSelectionField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }
    }
}
