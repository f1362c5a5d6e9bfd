/*
 * Trackable, cloneable data-model item whose only own member is the profile for the plant's
 * software configuration.
 */
using System;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    public interface ISoftwareConfiguration : IItem, ITrackable<IItem>, ICloneable, IDataModel
    {
        IProfile Profile
        {
            get; set;
        }
    }
}
