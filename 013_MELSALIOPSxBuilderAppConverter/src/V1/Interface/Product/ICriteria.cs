namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    /// <summary>
    /// Criteria are properties that allow the user to select one or many products
    /// </summary>
    public interface ICriteria : IProperty
    {
        /// <summary>
        /// Marks criteria chosen by the user.
        /// </summary>
        bool IsSelected { get; set; }
    }
}
