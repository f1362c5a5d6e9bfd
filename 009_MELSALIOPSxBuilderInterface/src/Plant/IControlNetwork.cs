using System;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent the control network of the plant (network , topology and software mode).
    /// </summary>
    public interface IControlNetwork : IItem, ITrackable<IItem>, ICloneable, IDataModel
    {
        /// <summary>
        /// The profile of what will be displayed in the UI.
        /// </summary>
        IProfile Profile
        {
            // Profile that decides what the UI shows for the control network.
            get; set;
        }
    }
}
