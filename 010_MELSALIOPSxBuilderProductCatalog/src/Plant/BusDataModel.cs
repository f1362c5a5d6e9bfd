/*
 * Holds a bus's islands as IIsland instances and exposes them to XML as an Islands array of
 * IslandDataModel. XML reads go through SerializedIslandList, which snapshots the islands and
 * remembers the snapshot's count.
 */
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class BusDataModel : DynamicPropertyList, IBus
    {
        private List<IIsland> _IslandListDataModel;
        private List<IslandDataModel> _SerializedIslandList;
        /// <summary>
        /// How many entries of _SerializedIslandList are already in _IslandListDataModel.
        /// </summary>
        private int _SerializedIslandCount;

        public BusDataModel()
        {
            _IslandListDataModel = new List<IIsland>();
        }

        [XmlIgnore]
        public List<IIsland> IslandListDataModel
        {
            get { AddSerializedIslands(); return _IslandListDataModel; }
            set { _SerializedIslandList = null; _IslandListDataModel = value; }
        }

        [XmlArray("Islands")]
        public List<IslandDataModel> SerializedIslandList
        {
            get
            {
                AddSerializedIslands();
                _SerializedIslandList = _IslandListDataModel.Cast<IslandDataModel>().ToList();
                _SerializedIslandCount = _SerializedIslandList.Count;
                return _SerializedIslandList;
            }
            set
            {
                _SerializedIslandList = null;
                _IslandListDataModel = ((value.Cast<IIsland>()).ToList());
            }
        }

        private void AddSerializedIslands()
        {
            // Only entries appended to the snapshot after it was handed out are merged. Example: a
            // snapshot returned empty with count 0 that later holds 3 islands adds all 3 and
            // records 3, so a repeat call adds none.
            if (_SerializedIslandList == null || _SerializedIslandList.Count <= _SerializedIslandCount)
                return;
            _IslandListDataModel.AddRange(_SerializedIslandList.Skip(_SerializedIslandCount).Cast<IIsland>());
            _SerializedIslandCount = _SerializedIslandList.Count;
        }
    }
}
