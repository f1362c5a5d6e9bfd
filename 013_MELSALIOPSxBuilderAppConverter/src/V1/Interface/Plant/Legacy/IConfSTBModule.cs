using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

    /// <summary>
    /// The legacy object representing a Module for Segments
    /// </summary>
    public interface IConfSTBModule : IItemWithConfAccessory
    {
        /// <summary>
        /// Catalogue module behind the legacy STB entry.
        /// </summary>
        ISTBModule Module { get; set; }
    }
}
