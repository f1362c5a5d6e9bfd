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

        public SegmentDataModel()
        {
            _ModulePackageListDataModel = new List<IModulePackage>();
            _AccessoryPackageListDataModel = new List<IAccessoryPackage>();
        }

        #endregion

        public int Id { get; set; }
        public float Length { get; set; }

        [XmlIgnore]
        public int AuxPowerSupplyNumber { get; set; }

        [XmlIgnore]
        public IModulePool AssociatedModulePool { get; set; }

        private List<IModulePackage> _ModulePackageListDataModel;

        [XmlIgnore]
        public List<IModulePackage> ModulePackageList
        {
            get { return _ModulePackageListDataModel; }
            set { _ModulePackageListDataModel = value; }
        }

        /// <summary>
        /// Saved as repeated "Module" elements. Every package must be a ModulePackageDataModel, or
        /// the Cast throws while saving.
        /// </summary>
        [XmlElement("Module")]
        public List<ModulePackageDataModel> SerializedModulePackageList
        {
            // Returns a new list each time, so adding to the result does not change the segment.
            get { return _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList(); }
            set
            {
                // On load the serializer's list replaces the field entirely.
                _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList();
            }
        }

        private List<IAccessoryPackage> _AccessoryPackageListDataModel;

        [XmlIgnore]
        public List<IAccessoryPackage> AccessoryPackageListDataModel
        {
            get { return _AccessoryPackageListDataModel; }
            set { _AccessoryPackageListDataModel = value; }
        }

        /// <summary>
        /// Saved as repeated "Accessory" elements; every entry must be an
        /// AccessoryPackageDataModel, or the Cast throws.
        /// </summary>
        [XmlElement("Accessory")]
        public List<AccessoryPackageDataModel> SerializedAccessoryPackageList
        {
            get { return _AccessoryPackageListDataModel.Cast<AccessoryPackageDataModel>().ToList(); }
            set
            {
                _AccessoryPackageListDataModel = value.Cast<IAccessoryPackage>().ToList();
            }
        }
    }
}
