/*
 * Declares a numbered segment holding several packages of one package type, with its package list
 * field, an IoModuleTypeSelectionField string selection and a ModuleKind string.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Interface for a segment field with simple type
    /// </summary>
    /// <typeparam name="TPackage">Type of Product Package</typeparam>
    public interface ISegmentField<TPackage> : ISegmentField, IFieldValue<IPackageListField<TPackage>>, IEquatable<ISegmentField<TPackage>>, IAvailableProductList
    {
        /// <summary>
        /// This Value is a sequence of packages, while the inherited IFieldValue Value is an
        /// IPackageListField; the two are different properties, picked by the caller's static type.
        /// </summary>
        IEnumerable<IPackageField<TPackage>> Value { get; set; }

        IEnumerable<IPackageField<TPackage>> DefaultValue { get; set; }

        IEnumerable<IPackageField<TPackage>> AvailableList { get; set; }

        IEnumerable<IPackageField<TPackage>> FilteredList { get; set; }

        IPackageListField<TPackage> PackageListField { get; set; }

        IStringSelectionField IoModuleTypeSelectionField { get; set; }

        String ModuleKind { get; set; }
    }
}
