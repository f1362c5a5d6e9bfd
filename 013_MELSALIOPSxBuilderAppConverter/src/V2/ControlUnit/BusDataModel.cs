/*
 * Models a bus holding a list of islands, with a second view of the same list typed as
 * IslandDataModel for XML serialization under an Islands element. During deserialization the
 * serializer fills the list that the SerializedIslandList getter hands out. That list is parked in
 * _PendingSerializedIslands and merged into the real list the next time IslandListDataModel is
 * read.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;


using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class BusDataModel : DynamicPropertyList, IBus
    {

        #region Constructor
        public BusDataModel()
        {
            _IslandListDataModel = new List<IIsland>();
        }

        #endregion

        private List<IIsland> _IslandListDataModel;

        // Islands added by the serializer to the list handed out by SerializedIslandList.
        private List<IslandDataModel> _PendingSerializedIslands;

        #region Public Properties

        [XmlIgnore]
        public List<IIsland> IslandListDataModel
        {
            get
            {
                if (_PendingSerializedIslands != null)
                {
                    _IslandListDataModel.AddRange(_PendingSerializedIslands.Cast<IIsland>());
                    _PendingSerializedIslands = null;
                }
                return _IslandListDataModel;
            }
            set { _PendingSerializedIslands = null; _IslandListDataModel = value; }
        }

        [XmlArray("Islands")]
        public List<IslandDataModel> SerializedIslandList
        {
            get
            {
                // Reading IslandListDataModel first merges any parked islands. An empty list hands
                // out a fresh parked list; otherwise the getter returns a copy, and additions to
                // that copy are lost. The cast throws if any island is not an IslandDataModel.
                if (IslandListDataModel.Count == 0)
                    return _PendingSerializedIslands = new List<IslandDataModel>();
                return IslandListDataModel.Cast<IslandDataModel>().ToList();
            }
            set { IslandListDataModel = value.Cast<IIsland>().ToList(); }
        }
        #endregion
    }
}
