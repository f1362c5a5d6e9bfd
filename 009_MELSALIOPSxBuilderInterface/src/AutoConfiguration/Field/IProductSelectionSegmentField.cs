/*
 * Declares one numbered segment whose value is a single product package, combining the segment
 * index, field status, equality and an available product list.
 */
using System;
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    public interface IProductSelectionSegmentField : ISegmentField, IFieldValue<IProductPackageSelectionField>, IEquatable<IProductSelectionSegmentField>, IAvailableProductList
    {
        /// <summary>
        /// The new modifier hides the inherited Value of type IProductPackageSelectionField, so
        /// which property a caller sees depends on the static type it holds.
        /// </summary>
        new IPackageField<IProductPackage> Value { get; set; }

        IPackageField<IProductPackage> DefaultValue { get; set; }

        IEnumerable<IPackageField<IProductPackage>> AvailableList { get; set; }

        IEnumerable<IPackageField<IProductPackage>> FilteredList { get; set; }

        IProduct SelectedProduct { get; set; }

        IProductPackageSelectionField PackageListField { get; set; }
    }
}
