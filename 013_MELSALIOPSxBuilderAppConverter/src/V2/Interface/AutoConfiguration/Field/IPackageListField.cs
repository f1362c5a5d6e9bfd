/*
 * Declares a field whose value is several package fields, combining the filtered multi-value,
 * equality and available-product-list contracts with methods that edit the held list in place.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /*************************************************/

    public interface IPackageListField<TPackage> : IFilteredFieldWithMultipleValues<IPackageField<TPackage>>, IFieldValue<IEnumerable<IPackageField<TPackage>>>, IEquatable<IPackageListField<TPackage>>, IAvailableProductList
    {
        void AddValue(IPackageField<TPackage> value);
        void RemoveValue(IPackageField<TPackage> value);
        /// <summary>
        /// Empties the list of package fields held as the value.
        /// </summary>
        void Clear();
    }

    /*************************************************/
}
