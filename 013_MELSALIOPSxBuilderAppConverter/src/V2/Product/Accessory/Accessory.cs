/*
 * Marks a product as an accessory through IAccessory without adding members.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Accessory
{
    public class Accessory : Product , IAccessory
    {
    }
}
