namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field whose value is one string chosen from a filtered list.
    /// </summary>
    public interface IStringSelectionField : IFilteredFieldWithSingleValue<string>
    {
    }
}
