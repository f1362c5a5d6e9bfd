using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Base interface to hold information on any catalog item
    /// </summary>
    public interface IConfigurationItem : IDynamicPropertyList
    {
        /// <summary>
        /// Gets the name 
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the short description
        /// </summary>
        string ShortDescription { get; }

        /// <summary>
        /// Gets the long description
        /// </summary>
        string LongDescription { get; }

        /// <summary>
        /// Gets the tooltip
        /// </summary>
        string Tooltip { get; }

        /// <summary>
        /// Resets the value to its default state (empty string if not filled)
        /// </summary>
        void Reset();
    }
}
