/*
 * A bus made of islands, written as repeated Island elements; besides the settable list, AddIsland
 * takes one island and returns an int.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfBusSTB
    {
        [XmlElement("Island")]
        List<IConfIsland> Island { get; set; }

        int AddIsland(IConfIsland island);
    }
}
