/*
 * A priced and counted item that forms a tree through IParent, tracks changes, can be cloned and
 * acts as a data model. Quantity, ListPrice, DiscountRate and Spare are settable, while
 * TotalQuantity, NetPrice, TotalPrice and TotalNetPrice are get-only.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IItem : IParent<IItem>, ITrackable<IItem>, ICloneable, IDataModel
  {
    string Reference { get; set; }
    IProduct Product { get; set; }
    string Description { get; set; }
    int Quantity { get; set; }
    int TotalQuantity { get; }
    int DiscountRate { get; set; }
    double NetPrice { get; }
    double ListPrice { get; set; }
    double TotalPrice { get; }
    double TotalNetPrice { get; }
    int Spare { get; set; }
    string Location { get; set; }
    string FullLocation { get; set; }
    string Type { get; set; }
    string Family { get; set; }
    /// <summary>
    /// DistinctItems is a read-only sequence of items of the same interface type.
    /// </summary>
    IEnumerable<IItem> DistinctItems { get; }

    /// <summary>
    /// strict defaults to false, and the result is a sequence, so one location can match several
    /// items.
    /// </summary>
    IEnumerable<IItem> FindItemFromLocation(string location, bool strict = false);
  }
}
