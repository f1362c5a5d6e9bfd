using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog
{
    /*************************************************/

    /// <summary>
    /// Aims : Defines an IDynamicProperyList with linked to a catalog
    /// </summary>
    public interface ICatalogElement : IDynamicPropertyList
    {
        #region Properties

        /// <summary>
        /// Catalog the object is linked to.
        /// </summary>
        ICatalog Catalog { get; set; }

        #endregion
    }

    /*************************************************/
}
