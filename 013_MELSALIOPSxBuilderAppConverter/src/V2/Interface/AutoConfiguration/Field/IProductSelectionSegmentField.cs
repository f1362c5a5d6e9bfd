using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /*************************************************/

    public interface IProductSelectionSegmentField :  IFieldValue<IProductPackageSelectionField>, ISegmentField, IEquatable<IProductSelectionSegmentField>
    {
        /// <summary>
        /// This single package replaces the field-typed Value inherited from IFieldValue, so code
        /// that reads Value through this interface gets the package and not the field.
        /// </summary>
        IPackageField<IProductPackage> Value { get; set; }
        /// <summary>
        /// Aims : get or set the SelectedProduct for this Segment
        /// </summary>
        IProduct SelectedProduct { get; set; }
        /// <summary>
        /// Aims : get the list of AvailableProducts for the segment
        /// </summary>
        IEnumerable<IProduct> AvailableProducts { get; }

        /// <summary>
        /// Aims: The default value of the Segment
        /// </summary>
        IPackageField<IProductPackage> DefaultValue { get; set; }

        /// <summary>
        /// Aims: The list of available value so taking account filtering from other UIModels
        /// </summary>
        IEnumerable<IPackageField<IProductPackage>> AvailableList { get; set; }

        /// <summary>
        /// Aims: The list of filtered value so taking account filtering from other UIModels
        /// </summary>
        IEnumerable<IPackageField<IProductPackage>> FilteredList { get; set; }
        /// <summary>
        /// Field that holds the product and package choice for this segment; SelectedProduct,
        /// AvailableProducts and the lists above are exposed from it for this segment.
        /// </summary>
        IProductPackageSelectionField PackageListField { get; set; }
    }

    /*************************************************/
}
