namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Any field with several values chosen from a list, whatever the type of its values.
    /// </summary>
    public interface IFilteredFieldWithMultipleValues
    {
    }
}
