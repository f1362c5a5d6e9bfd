namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    /// <summary>
    /// Generic class for easier board to board, and management to satellites logic
    /// </summary>
    public interface IProductPackage : IPackage<IProduct>
    {
        /// <summary>
        /// Reference of the packaged product.
        /// </summary>
        string Reference { get; }
    }
}
