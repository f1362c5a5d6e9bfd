using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
    /// <summary>
    /// Describes an object that concerns the configuration scope and can have accessories
    /// </summary>
    public interface IScopedObjWithAccessory : IDynamicPropertyList
    {
        /// <summary>
        /// True if it is selected into the configuration
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Associated compatible accessories
        /// </summary>
        List<IConfAccessory> Accessories { get; set; }
    }
}
