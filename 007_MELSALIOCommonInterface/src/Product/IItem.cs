/*
 * A bill of material node: a tracked, cloneable tree of items, each with its own product,
 * quantity, prices, spare count and location strings. It can be queried by location.
 */
using System;
using System.Collections.Generic;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.Common.Interface.Product
{
    /// <summary>
    /// Being an IDataModel as well, each item carries its own file hash and version.
    /// </summary>
    public interface IItem : IParent<IItem>, ITrackable<IItem>, ICloneable, IDataModel
    {
        //Related to the header section
        string Reference { get; set; }

        IProduct Product { get; set; }

        string Description { get; set; }

        int Quantity { get; set; }

        /// <summary>
        /// Quantity is settable but TotalQuantity is read-only, so the count can only be changed
        /// through Quantity.
        /// </summary>
        int TotalQuantity { get; }

        //For BOM items relate to the commercial section
        int DiscountRate { get; set; }

        double NetPrice { get; }

        double ListPrice { get; set; }

        double TotalPrice { get; }

        double TotalNetPrice { get; }

        //For BOM items, no child.
        int Spare { get; set; }

        string Location { get; set; }
        string FullLocation { get; set; }
        string Type { get; set; }
        string Family { get; set; }

        IEnumerable<IItem> DistinctItems { get; }

        IEnumerable<IItem> FindItemFromLocation(string location, bool strict = false);
    }
}
