using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent a drop area in a Plant
    /// </summary>
    public interface IDropArea : IArea, IDynamicPropertyList, IItem, ITrackable<IItem>, ICloneable, IDataModel, IUniqueElement
    {

        /// <summary>
        /// List of drops in a drop area.
        /// </summary>
        List<IDrop> DropList { get; set; }
    }
}
