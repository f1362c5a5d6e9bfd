/*
 * Holds a segment's identifier, length, and module and accessory packages. Each package list is
 * exposed both as an interface-typed list for code and as a concrete-typed list under the Module
 * or Accessory XML element. When a list is empty, its serialized getter returns a new empty list
 * and remembers it as pending. The next read of either property for that list appends whatever was
 * added to it, so packages filled in after the getter ran reach the live list.
 * AuxPowerSupplyNumber and AssociatedModulePool are kept out of XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;


namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    public class SegmentDataModel : ScopedObjectBase, ISegment
    {
        private List<IModulePackage> _ModulePackageListDataModel;
        private List<IAccessoryPackage> _AccessoryPackageListDataModel;
        /// <summary>
        /// Pending lists are set only by a serialized getter on an empty list and are cleared by
        /// the next Apply call.
        /// </summary>
        private List<ModulePackageDataModel> _pendingModulePackages;
        private List<AccessoryPackageDataModel> _pendingAccessoryPackages;
        private int _Id;
        private float _length;
        private int _auxPowerSupplyNumber;
        private IModulePool _AssociatedModulePool;

        /// <summary>
        /// Constructor
        /// </summary>
        public SegmentDataModel()
        {
            _ModulePackageListDataModel = new List<IModulePackage>();
            _AccessoryPackageListDataModel = new List<IAccessoryPackage>();
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public float Length
        {
            get { return _length; }
            set { _length = value; }
        }

        [XmlIgnore]
        public int AuxPowerSupplyNumber
        {
            get { return _auxPowerSupplyNumber; }
            set { _auxPowerSupplyNumber = value; }
        }
        [XmlIgnore]
        public IModulePool AssociatedModulePool
        {
            get { return _AssociatedModulePool; }
            set { _AssociatedModulePool = value; }
        }

        [XmlIgnore]
        public List<IModulePackage> ModulePackageList
        {
            get { ApplyPendingModulePackages(); return _ModulePackageListDataModel; }
            // Leaves any pending list in place; it is merged into the assigned list on the next
            // read only if that list is empty.
            set { _ModulePackageListDataModel = value; }
        }

        [XmlElement("Module")]
        public List<ModulePackageDataModel> SerializedModulePackageList
        {
            get
            {
                ApplyPendingModulePackages();
                var list = _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList();
                // A non-empty result is a detached copy, so adding to it has no effect; an empty
                // result becomes the pending list.
                if (list.Count == 0) _pendingModulePackages = list;
                return list;
            }
            // Replaces the live list with a copy of value; a null value makes Cast throw.
            set { _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList(); }
        }

        [XmlIgnore]
        public List<IAccessoryPackage> AccessoryPackageListDataModel
        {
            get { ApplyPendingAccessoryPackages(); return _AccessoryPackageListDataModel; }
            set { _AccessoryPackageListDataModel = value; }
        }

        [XmlElement("Accessory")]
        public List<AccessoryPackageDataModel> SerializedAccessoryPackageList
        {
            get
            {
                ApplyPendingAccessoryPackages();
                var list = _AccessoryPackageListDataModel.Cast<AccessoryPackageDataModel>().ToList();
                if (list.Count == 0) _pendingAccessoryPackages = list;
                return list;
            }
            set { _AccessoryPackageListDataModel = value.Cast<IAccessoryPackage>().ToList(); }
        }

        private void ApplyPendingModulePackages()
        {
            // Merges only into an empty live list, so pending packages are dropped if the list
            // gained entries meanwhile. For example, an empty list whose returned pending copy
            // received 3 packages ends with those 3.
            if (_pendingModulePackages != null && _ModulePackageListDataModel != null && _ModulePackageListDataModel.Count == 0)
                _ModulePackageListDataModel.AddRange(_pendingModulePackages.Cast<IModulePackage>());
            _pendingModulePackages = null;
        }

        private void ApplyPendingAccessoryPackages()
        {
            // Same rule as for modules, applied to accessories.
            if (_pendingAccessoryPackages != null && _AccessoryPackageListDataModel != null && _AccessoryPackageListDataModel.Count == 0)
                _AccessoryPackageListDataModel.AddRange(_pendingAccessoryPackages.Cast<IAccessoryPackage>());
            _pendingAccessoryPackages = null;
        }
    }
}
