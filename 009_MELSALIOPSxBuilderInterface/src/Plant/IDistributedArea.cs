using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// An area made of islands rather than drops.
    /// </summary>
    public interface IDistributedArea : IArea, IDynamicPropertyList, IItem, ITrackable<IItem>, ICloneable, IDataModel, IUniqueElement
    {
        /// <summary>
        /// List of islands in the distributed area.
        /// </summary>
        List<IIsland> IslandList
        {
            get; set;
        }
    }
}
