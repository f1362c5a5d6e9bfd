/*
 * A generic parent of child items with IsGroup and Depth. AddItem and RemoveItem take
 * generateChange, which defaults to true, and RemoveItem returns a bool.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IParent<TType>
  {
    IEnumerable<TType> Items { get; }
    bool IsGroup { get; }
    int Depth { get; }

    void Clear();
    void AddItem(TType item, bool generateChange = true);
    void AddItems(IEnumerable<TType> items);
    bool RemoveItem(TType item, bool generateChange = true);
    /// <summary>
    /// Returns an IItem whatever TType is.
    /// </summary>
    IItem CloneRecursively();
    bool Contains(TType item);
  }
}
