namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding a boolean.
    /// </summary>
    public interface IBooleanField : IFieldValue<bool>
    {
    }
}
