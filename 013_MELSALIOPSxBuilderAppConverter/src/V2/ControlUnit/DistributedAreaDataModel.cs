/*
 * Holds a distributed area's islands and two text attributes, keeping the islands as interfaces
 * for code and exposing a concrete copy to the XML serializer. The serializer reads that copy and
 * appends the islands it reads from XML. The next read of either island property swaps those
 * appended islands in. The constructor seeds one island so that the private segment helpers, which
 * work only on the first island, have an index 0 to use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    [Serializable]
    public class DistributedAreaDataModel : AreaDataModelBase, IDistributedArea
    {
        private List<IIsland> _IslandListDataModel;
        // Last list handed out by SerializableIslandList and its length then; islands the
        // serializer adds to it replace the area's islands on the next access.
        [NonSerialized]
        private List<IslandDataModel> _serializedIslands;
        [NonSerialized]
        private int _serializedIslandCount;
        private string _powerSupplyKind;
        private string _networkInterfaceReference;

        /// <summary>
        /// Without this default island the segment helpers would index into an empty list.
        /// </summary>
        public DistributedAreaDataModel() { 
            CreateDefaultIsland(); 
        }

        private void CreateDefaultIsland()
        {
            _IslandListDataModel = new List<IIsland>();
            _IslandListDataModel.Add(new IslandDataModel());
        } 

        private void AddSegmentToIsland() { _IslandListDataModel[0].SegmentList.Add(new SegmentDataModel()); }

        /// <summary>
        /// An index at or past the segment count is ignored rather than removed.
        /// </summary>
        private void RemoveSegmentFromIsland(int index) { if (_IslandListDataModel[0].SegmentList.Count > index) _IslandListDataModel[0].SegmentList.RemoveAt(index); }

        private void RemoveLastSegmentFromIsland() { RemoveSegmentFromIsland(_IslandListDataModel[0].SegmentList.Count - 1); }

        #region Element Lists
        [XmlIgnore]        
        public List<IIsland> IslandList { get { TakeLoadedIslands(); return _IslandListDataModel; } set { _serializedIslands = null; _IslandListDataModel = value; } }

        /// <summary>
        /// The XML serializer reads through this copy; every element must be an IslandDataModel or
        /// the cast throws. Islands read into the copy replace the default island on the next access.
        /// </summary>
        [XmlElement("Island")]
        public List<IslandDataModel> SerializableIslandList
        {
            get
            {
                TakeLoadedIslands();
                // Example: with only the default island, the copy has one item and the count is 1;
                // if the serializer then appends two islands, TakeLoadedIslands sees 3 > 1 and
                // keeps just the two read ones.
                _serializedIslands = _IslandListDataModel.Cast<IslandDataModel>().ToList();
                _serializedIslandCount = _serializedIslands.Count;
                return _serializedIslands;
            }
            // Replacing the whole list also drops any pending copy, so that copy cannot overwrite
            // the new islands later.
            set { _serializedIslands = null; _IslandListDataModel = value.Cast<IIsland>().ToList(); }
        }

        private void TakeLoadedIslands()
        {
            if (_serializedIslands != null && _serializedIslands.Count > _serializedIslandCount)
                _IslandListDataModel = _serializedIslands.Skip(_serializedIslandCount).Cast<IIsland>().ToList();
            // Cleared after every check so the same appended islands are taken at most once.
            _serializedIslands = null;
        }

        #endregion

        #region Specific attributes - Getters/Setters
        public string PowerSupplyKind { get => _powerSupplyKind; set => _powerSupplyKind = value; }
        public string NetworkInterfaceReference { 
            get => _networkInterfaceReference; 
            set => _networkInterfaceReference = value; 
        }
        #endregion
    }
}
