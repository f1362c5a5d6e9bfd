namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding a string.
    /// </summary>
    public interface IStringField : IFieldValue<string>
    {
    }
}
