/*
 * Holds the module and accessory packages of one segment, each kept in an interface-typed list for
 * code and exposed again as a concrete-typed list for XML. The serialized getters hand out copies;
 * an empty copy is remembered as pending, so packages added to it afterwards, as a deserializer
 * does, are merged into the real list by the next read of either view. Any setter replaces the
 * real list and forgets the pending copy.
 */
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
        /// <summary>
        /// Empty copies last handed out by the serialized getters, waiting to be merged; null when
        /// nothing is pending.
        /// </summary>
        private List<ModulePackageDataModel> _PendingModulePackageList;
        private List<AccessoryPackageDataModel> _PendingAccessoryPackageList;

        public SegmentDataModel()
        {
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
            // Merges pending packages first so that packages added to the last empty copy are seen
            // here.
            get { FlushPendingModulePackages(); return _ModulePackageListDataModel; }
            // Drops the pending copy so it cannot later be appended to the newly assigned list.
            set { _PendingModulePackageList = null; _ModulePackageListDataModel = value; }
        }

        /// <summary>
        /// Associated module (to help the serialize)
        /// </summary>
        [XmlElement("Module")]
        public List<ModulePackageDataModel> SerializedModulePackageList
        {
            get
            {
                FlushPendingModulePackages();
                // The cast throws if an entry is not a ModulePackageDataModel.
                var list = _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList();
                // Only an empty copy is tracked; editing a non-empty copy, such as one holding
                // three modules, leaves the segment unchanged.
                _PendingModulePackageList = list.Count == 0 ? list : null;
                return list;
            }
            // Stores a new list built from the value, so later additions to the value object are
            // not seen by the segment.
            set { _PendingModulePackageList = null; _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList(); }
        }

        /// <summary>
        /// Accessories added to the rack
        /// </summary>
        [XmlIgnore]
        public List<IAccessoryPackage> AccessoryPackageListDataModel
        {
            get { FlushPendingAccessoryPackages(); return _AccessoryPackageListDataModel; }
            set { _PendingAccessoryPackageList = null; _AccessoryPackageListDataModel = value; }
        }

        /// <summary>
        /// Associated accessory (to help the serialize)
        /// </summary>
        [XmlElement("Accessory")]
        public List<AccessoryPackageDataModel> SerializedAccessoryPackageList
        {
            get
            {
                FlushPendingAccessoryPackages();
                var list = _AccessoryPackageListDataModel.Cast<AccessoryPackageDataModel>().ToList();
                _PendingAccessoryPackageList = list.Count == 0 ? list : null;
                return list;
            }
            set { _PendingAccessoryPackageList = null; _AccessoryPackageListDataModel = value.Cast<IAccessoryPackage>().ToList(); }
        }

        private void FlushPendingModulePackages()
        {
            // After merging, pending is cleared so the same packages are not appended again.
            if (_PendingModulePackageList == null) return;
            _ModulePackageListDataModel.AddRange(_PendingModulePackageList.Cast<IModulePackage>());
            _PendingModulePackageList = null;
        }

        private void FlushPendingAccessoryPackages()
        {
            if (_PendingAccessoryPackageList == null) return;
            _AccessoryPackageListDataModel.AddRange(_PendingAccessoryPackageList.Cast<IAccessoryPackage>());
            _PendingAccessoryPackageList = null;
        }
    }
}
