using System;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Generic interface for filtered list that can have several product packages
    /// </summary>
    /// <typeparam name="TPackage">Type of Product Package</typeparam>
    public interface IPackageListField<TPackage> : IFilteredFieldWithMultipleValues<IPackageField<TPackage>>, IAvailableProductList, IEquatable<IPackageListField<TPackage>>
    {
        /// <summary>
        /// Adds a new value in the collection
        /// </summary>
        /// <param name="value">The value to add</param>
        void AddValue(IPackageField<TPackage> value);

        /// <summary>
        /// Removes the value from the collection
        /// </summary>
        /// <param name="value">The value to remove</param>
        void RemoveValue(IPackageField<TPackage> value);

        /// <summary>
        /// Clears the value collection
        /// </summary>
        void Clear();
    }
}
