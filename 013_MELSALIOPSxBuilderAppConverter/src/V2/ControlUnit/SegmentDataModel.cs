using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    /// <summary>
    /// One segent.
    /// </summary>
    public class SegmentDataModel : DynamicPropertyList, ISegment
    {
        private List<IModulePackage> _ModulePackageListDataModel;
        private List<IAccessoryPackage> _AccessoryPackageListDataModel;

        public SegmentDataModel()
        {
            // Both lists start empty so the serialized views never cast a null list.
            _ModulePackageListDataModel = new List<IModulePackage>();
            _AccessoryPackageListDataModel = new List<IAccessoryPackage>();
        }

        public int Id { get; set; }

        /// <summary>
        /// Length
        /// </summary>
        public float Length { get; set; }

        /// <summary>
        /// Aux power supply number, usefull for Adpater Ethernet
        /// </summary>
        [XmlIgnore]
        public int AuxPowerSupplyNumber { get; set; }

        /// <summary>
        /// Modules frame associated
        /// </summary>
        [XmlIgnore]
        public IModulePool AssociatedModulePool { get; set; }

        /// <summary>
        /// Modules frame associated
        /// </summary>
        [XmlIgnore]
        public List<IModulePackage> ModulePackageList
        {
            get { return _ModulePackageListDataModel; }
            set { _ModulePackageListDataModel = value; }
        }

        /// <summary>
        /// Associated module (to help the serialize)
        /// </summary>
        [XmlElement("Module")]
        public List<ModulePackageDataModel> SerializedModulePackageList
        {
            get { return _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList(); }
            set { _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList(); }
        }

        /// <summary>
        /// Accessories added to the rack
        /// </summary>
        [XmlIgnore]
        public List<IAccessoryPackage> AccessoryPackageListDataModel
        {
            get { return _AccessoryPackageListDataModel; }
            set { _AccessoryPackageListDataModel = value; }
        }

        /// <summary>
        /// Associated accessory (to help the serialize)
        /// </summary>
        [XmlElement("Accessory")]
        public List<AccessoryPackageDataModel> SerializedAccessoryPackageList
        {
            get { return _AccessoryPackageListDataModel.Cast<AccessoryPackageDataModel>().ToList(); }
            set { _AccessoryPackageListDataModel = value.Cast<IAccessoryPackage>().ToList(); }
        }
    }
}
