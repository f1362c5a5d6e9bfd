/*
 * A quantity of one referenced item, together with its filter and the resolved Item.
 */
#region
    #region Import
    using MELSALIO.Common.Interface.Product;
    using System;
    #endregion
#endregion

namespace MELSALIO.PSxBuilder.Interface.Product
{
    /// <summary>
    /// Because it extends IItemPackageList, a package also holds child packages, so packages form a
    /// tree. ICloneable comes in through both parents, yet one Clone satisfies both.
    /// </summary>
    public interface IItemPackage : ICatalogIdentifier, IItemPackageList, IItemFamily, ICloneable
    {
        int Quantity { get; set; }

        string Reference { get; set; }

        IUserFilter Filter { get; set; }

        IDynamicPropertyList Item { get; set; }

        TType Cast<TType>();

        void SortReferences();
    }
}
