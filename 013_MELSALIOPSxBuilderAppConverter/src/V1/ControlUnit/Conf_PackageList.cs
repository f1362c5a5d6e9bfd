/*
 * Holds a list of packages over one field. Code uses it through DeviceList, and XmlSerializer
 * writes it as repeated Package elements through SerializedDeviceList. Both setters turn a null
 * into an empty list.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Interface.Plant.Legacy;
    using System.Linq;


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    public class Conf_PackageList : IConfPackageList {
        private System.Collections.Generic.List<Interface.Plant.Legacy.IConfPackage> _deviceList = new System.Collections.Generic.List<IConfPackage>();

        public Conf_PackageList() {
			// This replaces the empty list already created by the field initializer; the result is
			// the same, an empty list.
			DeviceList = new List<IConfPackage>();
        }

		[System.Xml.Serialization.XmlElementAttribute("Package", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Package[] SerializedDeviceList {
            get {
				// Every entry must be a Conf_Package, because Cast throws InvalidCastException on
				// any other IConfPackage implementation.
				return _deviceList.Cast<Conf_Package>().ToArray();
            }
            set {
				if (value == null) _deviceList = new List<IConfPackage>(); else _deviceList = value.Cast<IConfPackage>().ToList();
            }
        }

		[System.Xml.Serialization.XmlIgnore]
		public List<IConfPackage> DeviceList {
			get { return _deviceList; }
			set {
				if (value == null) _deviceList = new List<IConfPackage>(); else _deviceList = value;
			}
		}
    }
}
