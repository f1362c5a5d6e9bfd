/*
 * A named tree node: each group holds child groups and items, so groups can nest to any depth.
 */
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model
{
    public interface IItemGroup
    {
        #region Properties

        String Name { get; set; }

        List<IItemGroup> ItemGroups { get; set; }

        List<IItem> Items { get; set; }

        #endregion
    }
}
