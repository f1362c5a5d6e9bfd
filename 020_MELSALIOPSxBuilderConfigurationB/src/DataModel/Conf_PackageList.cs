/*
 * Keeps an ordered list of packages that code reads through DeviceList and XmlSerializer writes as
 * repeated Package elements through SerializedDeviceList; both views share _deviceList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// V2   
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Conf_PackageList : IConfPackageList
    {
        public Conf_PackageList()
        {
            // Goes through the DeviceList setter, which replaces the field initializer's list with
            // another empty one.
            DeviceList = new List<IConfPackage>();
        }

        #region Properties

        private List<IConfPackage> _deviceList = new List<IConfPackage>();


        [XmlElement("Package", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Package[] SerializedDeviceList
        {
            // Each entry must be a Conf_Package, otherwise Cast throws InvalidCastException during
            // saving.
            get { return _deviceList.Cast<Conf_Package>().ToArray(); }
            set
            {
                if (value == null)
                {
                    _deviceList = new List<IConfPackage>();
                }
                else
                {
                	_deviceList = value.Cast<IConfPackage>().ToList();
                }
            }
        }

        [XmlIgnore]
        public List<IConfPackage> DeviceList
        {
            get { return _deviceList; }
            set
            {
                // Both setters turn null into an empty list, so _deviceList is never null.
                if (value == null)
                {
                    _deviceList = new List<IConfPackage>();
                }
                else
                {
                    _deviceList = value;
                }
            }
        }

        #endregion
    }
}
