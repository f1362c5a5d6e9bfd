using MELSALIO.PSxBuilder.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent a local area in a Plant
    /// </summary>
    public interface ILocalArea : IDropArea
    {
        /// <summary>
        /// CPU of the local area.
        /// </summary>
        IMXXModule Cpu { get; set; }
    }
}
