using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /*************************************************/

    /// <summary>
    /// This interface is used to identify Segment instances within a list of fields
    /// </summary>
    public interface ISegmentField
    {
        /// <summary>
        /// Position of the segment in its list, so segments can be told apart and ordered among the
        /// fields.
        /// </summary>
        int Index { get; set; }
    }

    /*************************************************/

    public interface ISegmentField<TPackage> :  IFieldValue<IPackageListField<TPackage>>, ISegmentField, IEquatable<ISegmentField<TPackage>>, IAvailableProductList
    {
        /// <summary>
        /// This package list replaces the field-typed Value inherited from IFieldValue.
        /// </summary>
        IEnumerable<IPackageField<TPackage>> Value { get; set; }

        /// <summary>
        /// Aims: The default value of the segment
        /// </summary>
        IEnumerable<IPackageField<TPackage>> DefaultValue { get; set; }

        /// <summary>
        /// Aims: The list of available value so taking account filtering from other UIModels
        /// </summary>
        IEnumerable<IPackageField<TPackage>> AvailableList { get; set; }

        /// <summary>
        /// Aims: The list of filtered value from other UIModels
        /// </summary>
        IEnumerable<IPackageField<TPackage>> FilteredList { get; set; }
        /// <summary>
        /// Field that holds the selected packages of the segment.
        /// </summary>
        IPackageListField<TPackage> PackageListField { get; set; }
        /// <summary>
        /// Field used to pick the IO module type of the segment.
        /// </summary>
        IStringSelectionField IoModuleTypeSelectionField { get; set; }
        string ModuleKind { get; set; }
    }

    /*************************************************/
}
