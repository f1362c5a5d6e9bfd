using System.Collections.Generic;

namespace MELSALIO.Common.Interface.Product
{
    /// <summary>
    /// A container of child items with a group flag and a depth, supporting add, remove, clear and
    /// contains.
    /// </summary>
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
        /// Returns an IItem whatever TType is, so the clone is always an item.
        /// </summary>
        IItem CloneRecursively();

        bool Contains(TType item);
    }
}
