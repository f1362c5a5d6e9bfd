/*
 * Models one island as a list of segments and computes its statistics: total length, the number of
 * counted modules and the number of CANopen devices. Segments are held as interfaces, and a
 * concrete copy is exposed to the XML serializer. Segments the serializer adds to an empty copy
 * are appended to the real list on the next SegmentList read. CalculateIslandStatistics walks
 * every segment; depending on its flag, it reads either the segment's own module packages with
 * their attached cables, or the segment's module pool with the segment's cable accessories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class IslandDataModel : DynamicPropertyList, IIsland
    {
        private int _id;
        private string _areaName;
        private float _length;
        private int _nbModulesConfigured;
        private List<ISegment> _segments = new List<ISegment>();
        // Segments added by the serializer to the list handed out by SerializedSegmentList.
        private List<SegmentDataModel> _pendingSegments;

        public IslandDataModel() { 
            _segments = new List<ISegment>();
        }

        #region Fields - Getters/Setters
        public int Id { get => _id; set => _id = value; }

        public string AreaName { get => _areaName; set => _areaName = value; }

        public float Length { get => _length; set => _length = value; }

        public int NbModulesConfigured { get => _nbModulesConfigured; set => _nbModulesConfigured = value; }

        [XmlIgnore]
        public List<ISegment> SegmentList
        {
            // Pending segments are appended once and then forgotten, so a second read does not add
            // them again.
            get { if (_pendingSegments != null) { _segments.AddRange(_pendingSegments); _pendingSegments = null; } return _segments; }
            set { _pendingSegments = null; _segments = value; }
        }

        [XmlArray("Segments")]
        public List<SegmentDataModel> SerializedSegmentList
        {
            // While empty, the returned list is kept so that segments added to it are picked up.
            get { var list = SegmentList.Cast<SegmentDataModel>().ToList(); _pendingSegments = list.Count == 0 ? list : null; return list; }
            // Assigning a new list discards any pending copy left by an earlier read.
            set { _pendingSegments = null; _segments = value.Cast<ISegment>().ToList(); }
        }
        public IIslandStatistics CalculateIslandStatistics(bool countModulePool = false)
        {
             float length = 0;
             int nbModules = 0;
             int nbCantOpenDevice = 0;
             // The extension end kit is only looked up as a presence check; if the PAC catalog has
             // none, empty statistics are returned without visiting any segment.
             var repeater = CatalogManager.Instance.GetCatalog<PACCatalog>().GetSTBModuleFromType("KIT_EXTENSION_EOS").FirstOrDefault();
            
            if (repeater == null) return new IslandStatistics();

            foreach (var segment in SegmentList)
            {
                if(countModulePool)
                    length += segment.AccessoryPackageListDataModel.Where(package => package.Accessory is ICable).Sum(package => ((ICable) package.Accessory).Length);

                var packages = segment.ModulePackageList;

                if (countModulePool)
                    packages = segment.AssociatedModulePool.ModulePackageList;
                
                foreach (var package in packages)
                {
                    var stb = package.Module as ISTBModule;
                    var cableLength = 0f;
                    if(!countModulePool)
                        cableLength = package.AssociatedAccessoryList.Sum(pack =>
                        {
                            if (pack.Accessory is ICable)
                                return ((ICable) pack.Accessory).Length;
                            return 0;
                        });

                    // Example: an STB module of length 10 with quantity 3 and attached cables of 2
                    // adds 32; a package whose module is not an STB module adds no length, not
                    // even its cables.
                    if (stb != null)
                        length += (stb.Length * package.Quantity + cableLength);

                    // Extension kits, auxiliary and PDM power supplies and the network interface
                    // add nothing to the module count; every other module adds its quantity.
                    if (package.Module != null &&
                        package.Module.Type != "KIT_EXTENSION_BOS" &&
                        package.Module.Type != "KIT_EXTENSION_EOS" &&
                        package.Module.Type != "KIT_AUX_POWER_SUPPLY" &&
                        package.Module.Type != "POWER_SUPPLY_PDM" &&
                        package.Module.Type != "NIM_INTERFACE_RESEAU")
                        nbModules += package.Quantity;

                    // Only a CANopen extension kit goes on to count its attached devices.
                    if (package.Module == null || package.Module.Type != "KIT_EXTENSION_CANOPEN")
                        continue;

                    nbCantOpenDevice =
                        package.AssociatedDeviceList.Sum(m => m.Quantity); 
                    // The kit's device quantities are added to the module count as well.
                    nbModules += nbCantOpenDevice;
                }
            }
            return new IslandStatistics() { Length = length, NbModulesConfigured = nbModules ,CanOpenDeviceNumber = nbCantOpenDevice};

        }

        /// <summary>
        /// CalculateIslandStatistics returns a new object and does not assign this property.
        /// </summary>
        public IIslandStatistics Statistics { get; set; }
        #endregion
    }

    /// <summary>
    /// Adds the island length and CANopen device count to the area statistics; the module count it
    /// carries comes from the base type.
    /// </summary>
    public class IslandStatistics : AreaStatistics, IIslandStatistics
    {
        private float _length;
        private int _canOpenDeviceNumber;

        #region Fields - Getters / Setters

        public float Length { get => _length; set => _length = value; }

        public int CanOpenDeviceNumber { get => _canOpenDeviceNumber; set => _canOpenDeviceNumber = value; }
        
        public IslandStatistics()
        {
        }
        #endregion
    }
}
