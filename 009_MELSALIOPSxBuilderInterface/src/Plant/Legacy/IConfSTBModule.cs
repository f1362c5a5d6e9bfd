/*
 * Pairs item data that carries accessories with an ISTBModule product; the Module link is left out
 * of XML, so code must set it after a load.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfSTBModule : IItemWithConfAccessory
    {
        [XmlIgnore]
        ISTBModule Module { get; set; }
    }
}
