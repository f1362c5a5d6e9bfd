namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    /// <summary>
    /// Generic class for easier board to board, and management to satellites logic
    /// </summary>
    public interface IPackage<T> : IScopedObject
    {
        /// <summary>
        /// Quantity counts how many of Object the package stands for.
        /// </summary>
        T Object { get; set; }
        int Quantity { get; set; }
        /// <summary>
        /// Read-only type of the packaged object.
        /// </summary>
        string Type { get; }
    }
}
