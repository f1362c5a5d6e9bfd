/*
 * Models a distributed area as a list of islands, each holding segments, and computes island
 * statistics from the segments' modules and cable accessories. Both levels expose a working list
 * typed by interface and a serializable list typed by the concrete data model. The serializable
 * getter hands out a fresh copy and remembers its length. Items appended to that copy, as a
 * deserializer filling the list would do, are merged into the working list by the next read of
 * either property. Setting either property discards any pending copy, so a later read cannot
 * overwrite the list just set.
 */
using System;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    [Serializable]  
    public class DistributedAreaDataModel : AreaDataModelBase, IDistributedArea
    {
        #region Attributes

        /// <summary>
        /// Starts with one empty island from the constructor, and the private segment helpers rely
        /// on index 0 existing.
        /// </summary>
        List<IIsland> _IslandListDataModel;

        [NonSerialized]
        List<IslandDataModel> _serializedIslands;

        [NonSerialized]
        int _serializedIslandCount;

        #endregion

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public DistributedAreaDataModel()
        {
            CreateDefaultIsland();
        }

        private void CreateDefaultIsland()
        {
            _IslandListDataModel = new List<IIsland>();
            _IslandListDataModel.Add(new IslandDataModel());
        }

        /// <summary>
        /// Works on the first island only, through its SegmentList, so any pending loaded segments
        /// are merged first.
        /// </summary>
        private void AddSegmentToIsland()
        {
            _IslandListDataModel[0].SegmentList.Add(new SegmentDataModel());
        }

        private void RemoveSegmentFromIsland(int index)
        {
            // An index at or past the segment count is ignored instead of removed.
            if (_IslandListDataModel[0].SegmentList.Count > index)
            {
                _IslandListDataModel[0].SegmentList.RemoveAt(index);
            }
        }

        private void RemoveLastSegmentFromIsland()
        {
            RemoveSegmentFromIsland(_IslandListDataModel[0].SegmentList.Count - 1);
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public List<IIsland> IslandList
        {
            get
            {
                TakeLoadedIslands();
                return _IslandListDataModel;
            }
            set
            {
                // Dropped so that TakeLoadedIslands on the next read cannot replace the list just
                // assigned.
                _serializedIslands = null;
                _IslandListDataModel = value;
            }
        }

        /// <summary>
        /// Every island must be an IslandDataModel or the Cast throws. The getter returns a copy;
        /// islands added to it replace the area's islands on the next access.
        /// </summary>
        [XmlElement("Island")]
        public List<IslandDataModel> SerializableIslandList
        {
            get
            {
                TakeLoadedIslands();
                // The count is taken before any caller appends, which lets TakeLoadedIslands tell
                // loaded islands from copied ones.
                _serializedIslands = _IslandListDataModel.Cast<IslandDataModel>().ToList();
                _serializedIslandCount = _serializedIslands.Count;
                return _serializedIslands;
            }
            set
            {
                _serializedIslands = null;
                // Builds a new list, so later changes to the passed list do not reach the area.
                _IslandListDataModel = value.Cast<IIsland>().ToList();
            }
        }

        private void TakeLoadedIslands()
        {
            // Loaded islands replace the whole list, so the constructor's default island is
            // dropped. With a snapshot count of 1 and two islands appended, the count is 3 > 1,
            // and islands two and three become the list.
            if (_serializedIslands != null && _serializedIslands.Count > _serializedIslandCount)
                _IslandListDataModel = _serializedIslands.Skip(_serializedIslandCount).Cast<IIsland>().ToList();
            // Cleared even when nothing was appended, so each copy is merged at most once.
            _serializedIslands = null;
        }

        public string PowerSupplyKind { get; set; }

        public string NetworkInterfaceReference { get; set; }

        #endregion
    }

    public class IslandDataModel : MELSALIO.Common.Utilities.DynamicPropertyList, IIsland
    {
        #region Constructor

        public IslandDataModel()
        {
            _segments = new List<ISegment>();
        }

        #endregion

        #region Properties

        public int Id { get; set; }

        public string AreaName { get; set; }

        public float Length { get; set; }

        public int NbModulesConfigured { get; set; }

        List<ISegment> _segments = new List<ISegment>();

        /// <summary>
        /// Uses the same pending-copy scheme as the area's islands, but TakeLoadedSegments appends
        /// to the existing segments instead of replacing them.
        /// </summary>
        List<SegmentDataModel> _serializedSegments;

        int _serializedSegmentCount;

        [XmlIgnore]
        public List<ISegment> SegmentList
        {
            get
            {
                TakeLoadedSegments();
                return _segments;
            }
            set
            {
                _serializedSegments = null;
                _segments = value;
            }
        }


        [XmlArray("Segments")]
        public List<SegmentDataModel> SerializedSegmentList
        {
            get
            {
                // Every segment must be a SegmentDataModel. This returns a new list; segments added
                // to it are appended to SegmentList on its next access.
                TakeLoadedSegments();
                _serializedSegments = _segments.Cast<SegmentDataModel>().ToList();
                _serializedSegmentCount = _serializedSegments.Count;
                return _serializedSegments;
            }
            set
            {
                _serializedSegments = null;
                _segments = value.Cast<ISegment>().ToList();
            }
        }

        private void TakeLoadedSegments()
        {
            if (_serializedSegments != null && _serializedSegments.Count > _serializedSegmentCount)
                _segments.AddRange(_serializedSegments.Skip(_serializedSegmentCount).Cast<ISegment>());
            _serializedSegments = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// this function compute the island needed statistics
        /// </summary>
        /// <param name="countModulePool">count Modules in pool or not, default value is false</param>
        /// <returns></returns>
        public IIslandStatistics CalculateIslandStatistics(bool countModulePool = false)
        {
                  
            var islandLength = 0.0f;
            int moduleCount = 0;
            int filedBusCount = 0;

            // If the catalog has no STB module of type KIT_EXTENSION_EOS, a default
            // IslandStatistics is returned without looking at any segment. stb is not read
            // anywhere else.
            var stb = CatalogManager.Instance.GetCatalog<PACCatalog>().GetSTBModuleFromType("KIT_EXTENSION_EOS").FirstOrDefault();

            if (stb == null)
                // catalog is corrupted
                return new IslandStatistics();

            foreach (var segment in SegmentList)
            {
                #region IslandLength (cable lenght)

                // Number of IslandAccessories is equal to number of Cable
                if (countModulePool)
                    islandLength +=
                        segment.AccessoryPackageListDataModel.Where(package => package.Accessory is ICable).Sum(package => ((ICable) package.Accessory).Length);

                // With countModulePool, the segment's associated pool modules are walked instead
                // of its own module packages, and cable length comes from the segment accessories
                // summed above instead of per module.
                var moduleList = segment.ModulePackageList;

                if (countModulePool)
                    moduleList = segment.AssociatedModulePool.ModulePackageList;

                foreach (var module in moduleList)
                {
                    var stbModule = module.Module as ISTBModule;

                    var cableLenght = 0.0f;

                    // Number of module is egal to number of accessary
                    // This condition is used to avoid cable lenght count twice ( because cable lenght are already count in module pool computing )
                    if (!countModulePool)
                        cableLenght = module.AssociatedAccessoryList.Sum(pack => (pack.Accessory is ICable) ? ((ICable)pack.Accessory).Length : 0);

                    // Only STB modules add length, and the per-module cable length is added on
                    // this same branch, so cables attached to other modules are not counted. For
                    // example, length 10, quantity 2 and cables of 5 give 25.
                    if (stbModule != null)
                        // EOS may or may not has a cable
                        islandLength += stbModule.Length * module.Quantity + cableLenght;
                    #endregion

                    #region ModuleCount
                    // Extension kits, power supplies and the network interface module are left
                    // out, and every other type adds its quantity.
                    if ( module.Module.Type != "KIT_EXTENSION_BOS"
                        && module.Module.Type != "KIT_EXTENSION_EOS"
                        && module.Module.Type != "KIT_AUX_POWER_SUPPLY"
                        && module.Module.Type != "POWER_SUPPLY_PDM"
                        && module.Module.Type != "NIM_INTERFACE_RESEAU")
                        moduleCount += module.Quantity;

                    #endregion

                    #region FiedBusCount
                    if (module.Module != null && module.Module.Type == "KIT_EXTENSION_CANOPEN")
                    {
                        int localFiledBusCount = module.AssociatedDeviceList.Sum(m => m.Quantity);
                        // filedBusCount is assigned here, so it holds the devices of the last
                        // CANopen kit visited, while moduleCount adds every kit's devices. A kit
                        // of quantity 1 with devices of quantities 3 and 2 adds 1 and then 5 to
                        // moduleCount and sets filedBusCount to 5.
                        filedBusCount = localFiledBusCount;
                        moduleCount += localFiledBusCount;
                    }

                    #endregion
                }
            }

            return new IslandStatistics
                       {
                           Length = islandLength,
                           NbModulesConfigured = moduleCount,
                           CanOpenDeviceNumber = filedBusCount
                       };
        }


        /// <summary>
        /// CalculateIslandStatistics does not fill this, so callers store a result here.
        /// </summary>
        public IIslandStatistics Statistics { get; set; }

        #endregion
    }
}
