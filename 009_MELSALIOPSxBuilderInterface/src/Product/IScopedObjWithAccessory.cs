/*
 * A selectable dynamic-property item that carries its own accessory list.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface IScopedObjWithAccessory : IDynamicPropertyList
    {
        bool IsSelected { get; set; }
        List<IConfAccessory> Accessories { get; set; }
    }
}
