namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Any field with a single value chosen from a list, whatever the type of its value.
    /// </summary>
    public interface IFilteredFieldWithSingleValue
    {
    }
}
