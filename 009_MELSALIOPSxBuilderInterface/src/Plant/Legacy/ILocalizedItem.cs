/*
 * Adds an AreaName, written as an element rather than an attribute.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface ILocalizedItem
    {
        [XmlElement("AreaName")]
        string AreaName { get; set; }
    }
}
