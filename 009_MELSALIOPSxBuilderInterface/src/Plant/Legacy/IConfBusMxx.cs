/*
 * Gives the XML shape of one bus: each Drop is a repeated element directly inside the bus element,
 * and Type, Name, Num and HeadPos are attributes. Num and HeadPos are strings, so nothing is
 * parsed as a number here.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfBusMxx
    {
        [XmlElement("Drop")]
        List<IConfDrop> Drop { get; set; }

        [XmlAttribute("Type")]
        string Type { get; set; }

        [XmlAttribute("Name")]
        string Name { get; set; }

        [XmlAttribute("Num")]
        string Num { get; set; }

        [XmlAttribute("HeadPos")]
        string HeadPos { get; set; }
    }
}
