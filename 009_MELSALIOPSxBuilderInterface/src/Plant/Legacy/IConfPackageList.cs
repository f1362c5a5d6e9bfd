/*
 * A list of device profiles, written as repeated DeviceProfile elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfPackageList
    {

        [XmlElement("DeviceProfile")]
        List<IConfPackage> DeviceList { get; set; }

    }
}
