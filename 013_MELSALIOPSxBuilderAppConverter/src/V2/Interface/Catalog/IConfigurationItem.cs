using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog
{
    /*************************************************/

    /// <summary>
    /// This interface defines the basic properties shared by the Configuration items of the application like CategoryConfiguration, CategoryGroupConfiguration or AreaConfiguration
    /// </summary>
    public interface IConfigurationItem : IDynamicPropertyList, IVisibility
    {
        /// <summary>
        /// The name of the configuration item
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The short description of the configuration item
        /// </summary>
        string ShortDescription { get; }

        /// <summary>
        /// The long description of the configuration item
        /// </summary>
        string LongDescription { get; }

        /// <summary>
        /// The tooltip of the configuration item
        /// </summary>
        string Tooltip { get; }


        /// <summary>
        /// Reset the properties of this instance with the value of the metamodel
        /// </summary>
        void Reset();
    }

    /*************************************************/
}
