using System;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Interface for all Areas ( Issland , DistributedArea).
    /// </summary>
    public interface IArea : IDynamicPropertyList, IItem, ITrackable<IItem>, ICloneable, IDataModel, IUniqueElement
    {
        /// <summary>
        /// Name of the area.
        /// </summary>
        string Name
        {
            // Name of the area as shown to users.
            get; set;
        }
    }
}
