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
    /// <summary>
    /// Segment holding modules and accessories. Only the lists and Id and Length are written to
    /// XML.
    /// </summary>
    public class SegmentDataModel : ScopedObjectBase, ISegment
    {
        private List<IModulePackage> _ModulePackageListDataModel;
        private List<IAccessoryPackage> _AccessoryPackageListDataModel;
        private int _Id;
        private float _length;
        private int _auxPowerSupplyNumber;
        private IModulePool _AssociatedModulePool;

        /// <summary>
        /// Constructor
        /// </summary>
        public SegmentDataModel()
        {
            // The module pool is not created here, so AssociatedModulePool stays null until it is
            // assigned.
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

        /// <summary>
        /// Not serialized, so the aux power supply count comes back as 0 after loading.
        /// </summary>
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
            get { return _ModulePackageListDataModel; }
            set { _ModulePackageListDataModel = value; }
        }

        [XmlElement("Module")]
        public List<ModulePackageDataModel> SerializedModulePackageList
        {
            // Returns a new list on each read. Every entry must be a ModulePackageDataModel, or
            // Cast throws.
            get { return _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList(); }
            set { _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList(); }
        }

        [XmlIgnore]
        public List<IAccessoryPackage> AccessoryPackageListDataModel
        {
            get { return _AccessoryPackageListDataModel; }
            set { _AccessoryPackageListDataModel = value; }
        }

        [XmlElement("Accessory")]
        public List<AccessoryPackageDataModel> SerializedAccessoryPackageList
        {
            // Returns a new list on each read. Every entry must be an AccessoryPackageDataModel,
            // or Cast throws.
            get { return _AccessoryPackageListDataModel.Cast<AccessoryPackageDataModel>().ToList(); }
            set { _AccessoryPackageListDataModel = value.Cast<IAccessoryPackage>().ToList(); }
        }
    }
}
