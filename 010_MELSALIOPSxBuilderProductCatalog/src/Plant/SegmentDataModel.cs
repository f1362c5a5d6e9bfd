/*
 * Holds a plant segment's id, its length and two package lists, one for modules and one for
 * accessories. Each list is kept as an interface-typed list for code and exposed as a
 * concrete-typed copy for XML. Both lists follow the same pattern. The serialized getter returns a
 * fresh cast copy and remembers that copy when it is empty. The next access through either
 * property moves any items found in it into the real list. Setting either property drops the
 * remembered copy, so a pending copy never overrides a list assigned afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;

using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class SegmentDataModel : DynamicPropertyList, ISegment
    {
        #region Constructors

        /// <summary>
        /// Both lists start empty, so a new segment serializes with no Module or Accessory elements
        /// and the getters' casts have a list to work on.
        /// </summary>
        public SegmentDataModel()
        {
            _ModulePackageListDataModel = new List<IModulePackage>();
            _AccessoryPackageListDataModel = new List<IAccessoryPackage>();
        }

        #endregion

        public int Id { get; set; }
        public float Length { get; set; }

        /// <summary>
        /// Not written to XML, so its value is lost when the segment is saved and reloaded.
        /// </summary>
        [XmlIgnore]
        public int AuxPowerSupplyNumber { get; set; }

        [XmlIgnore]
        public IModulePool AssociatedModulePool { get; set; }

        private List<IModulePackage> _ModulePackageListDataModel;
        // Filled by the serializer on load; moved into _ModulePackageListDataModel on next access.
        private List<ModulePackageDataModel> _LoadedModulePackageList;

        [XmlIgnore]
        public List<IModulePackage> ModulePackageList
        {
            get { ApplyLoadedModulePackageList(); return _ModulePackageListDataModel; }
            set { _ModulePackageListDataModel = value; _LoadedModulePackageList = null; }
        }

        [XmlElement("Module")]
        public List<ModulePackageDataModel> SerializedModulePackageList
        {
            // Returns a new list each time. When the segment has no modules the list is kept, so
            // items the serializer adds to it on load reach the segment.
            get
            {
                ApplyLoadedModulePackageList();
                // Each item must be a ModulePackageDataModel; otherwise the cast throws when
                // ToList enumerates it.
                var list = _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList();
                if (list.Count == 0) _LoadedModulePackageList = list;
                return list;
            }
            set
            {
                // A list set here replaces the field entirely.
                _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList();
                _LoadedModulePackageList = null;
            }
        }

        private void ApplyLoadedModulePackageList()
        {
            // An absent or empty copy means nothing was loaded, and the current list stays as it
            // is. If a copy gained three items, it becomes the new list and is forgotten.
            if (_LoadedModulePackageList == null || _LoadedModulePackageList.Count == 0) return;
            _ModulePackageListDataModel = _LoadedModulePackageList.Cast<IModulePackage>().ToList();
            _LoadedModulePackageList = null;
        }

        private List<IAccessoryPackage> _AccessoryPackageListDataModel;
        // Filled by the serializer on load; moved into _AccessoryPackageListDataModel on next access.
        private List<AccessoryPackageDataModel> _LoadedAccessoryPackageList;

        [XmlIgnore]
        public List<IAccessoryPackage> AccessoryPackageListDataModel
        {
            get { ApplyLoadedAccessoryPackageList(); return _AccessoryPackageListDataModel; }
            set { _AccessoryPackageListDataModel = value; _LoadedAccessoryPackageList = null; }
        }

        [XmlElement("Accessory")]
        public List<AccessoryPackageDataModel> SerializedAccessoryPackageList
        {
            get
            {
                ApplyLoadedAccessoryPackageList();
                // Works like the module copy: each item must be an AccessoryPackageDataModel, and
                // an empty result is remembered so the serializer can fill it.
                var list = _AccessoryPackageListDataModel.Cast<AccessoryPackageDataModel>().ToList();
                if (list.Count == 0) _LoadedAccessoryPackageList = list;
                return list;
            }
            set
            {
                _AccessoryPackageListDataModel = value.Cast<IAccessoryPackage>().ToList();
                _LoadedAccessoryPackageList = null;
            }
        }

        private void ApplyLoadedAccessoryPackageList()
        {
            // Same move as for modules: a filled copy replaces the accessory list once.
            if (_LoadedAccessoryPackageList == null || _LoadedAccessoryPackageList.Count == 0) return;
            _AccessoryPackageListDataModel = _LoadedAccessoryPackageList.Cast<IAccessoryPackage>().ToList();
            _LoadedAccessoryPackageList = null;
        }
    }
}
