namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

    /// <summary>
    /// A local area is a DropArea with a CPU
    /// </summary>
    public interface ILocalArea : IDropArea
    {
        /// <summary>
        /// The CPU that distinguishes a local area from a plain drop area.
        /// </summary>
        IMXXModule Cpu { get; set; }
    }
}
