namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding an integer.
    /// </summary>
    public interface IIntegerField : IFieldValue<int>
    {
    }
}
