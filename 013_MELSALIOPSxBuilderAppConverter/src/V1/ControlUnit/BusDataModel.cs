/*
 * Holds a bus's islands in an interface-typed list and exposes them to XmlSerializer as an Islands
 * array of IslandDataModel. When the bus has no islands, the serialized getter hands out a pending
 * list. ApplyPendingIslands moves whatever was added to that list into the real one on the next
 * read of either property, and setting either property discards the pending list.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

#endregion

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    public class BusDataModel :  ScopedObjectBase ,IBus
    {
        #region Fields

        private List<IIsland> _IslandListDataModel;

        private List<IslandDataModel> _pendingIslandList;

        #endregion

        #region Constructors and Destructors

        public BusDataModel()
        {
            _IslandListDataModel = new List<IIsland>();
        }

        #endregion

        #region IBus Members

        [XmlIgnore]
        public List<IIsland> IslandListDataModel
        {
            get { ApplyPendingIslands(); return _IslandListDataModel; }
            // Dropping the pending list keeps items added to an earlier handed-out list from being
            // appended to the new value.
            set { _pendingIslandList = null; _IslandListDataModel = value; }
        }

        /// <summary>
        /// Appends the pending islands once, then clears the reference so a second call adds
        /// nothing.
        /// </summary>
        private void ApplyPendingIslands()
        {
            if (_pendingIslandList == null) return;
            _IslandListDataModel.AddRange(_pendingIslandList);
            _pendingIslandList = null;
        }

        [XmlArray("Islands")]
        public List<IslandDataModel> SerializedIslandList
        {
            // Returns a new list; for an empty bus its items are taken into the bus on next access;
            // every island must be an IslandDataModel or the cast throws.
            get
            {
                ApplyPendingIslands();
                if (_IslandListDataModel.Count > 0) return _IslandListDataModel.Cast<IslandDataModel>().ToList();
                _pendingIslandList = new List<IslandDataModel>();
                return _pendingIslandList;
            }
            set { _pendingIslandList = null; _IslandListDataModel = value.Cast<IIsland>().ToList(); }
        }
        #endregion
    }
}
