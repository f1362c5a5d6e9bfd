/*
 * One island segment: Index, Length and NbAuxPowerSupply attributes, plus repeated Module elements
 * that hold IConfSTBModule items.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfSegment
    {
        [XmlAttribute("Index")]
        int Index { get; set; }

        [XmlElement("Module")]
        List<IConfSTBModule> Module { get; set; }

        [XmlAttribute("Length")]
        float Length { get; set; }

        [XmlAttribute("NbAuxPowerSupply")]
        int NbAuxPowerSupply { get; set; }

        /// <summary>
        /// A segment declares its own Accessories here, because it does not extend
        /// IItemWithConfAccessory; this one has no XML attribute.
        /// </summary>
        List<IConfAccessory> Accessories { get; set; }

    }
}
