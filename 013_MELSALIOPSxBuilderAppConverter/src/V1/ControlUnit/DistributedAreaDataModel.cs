/*
 * Holds a distributed area's islands, items and item groups. It lets XmlSerializer read and write
 * the islands while other code works with them as IIsland. Every new area starts with one default
 * island. The serializable getter hands out a snapshot and records its size. On the next access
 * through either list property, TakeLoadedIslands replaces the island list with whatever was
 * appended past that size, so loaded islands displace the default one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using System.Xml.Schema;
using System.Xml;
using System.Linq;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	[Serializable]
	public class DistributedAreaDataModel : AreaDataModelBase, IDistributedArea

	{
		List<IIsland> _IslandListDataModel;
		List<IslandDataModel> _serializedIslands;
		/// <summary>
		/// Length of the snapshot when it was handed out; entries past this count were added
		/// afterwards.
		/// </summary>
		int _serializedIslandCount;

		#region Constructor
		public DistributedAreaDataModel()
		{
			CreateDefaultIsland();

			Items = new List<IItem>();
			ItemGroups = new List<IItemGroup>();

		}

		private void CreateDefaultIsland()
		{
			_IslandListDataModel = new List<IIsland>();
			_IslandListDataModel.Add( new IslandDataModel() );
		}

		private void AddSegmentToIsland()
		{
			_IslandListDataModel[0].SegmentList.Add(new SegmentDataModel());
		}

        /// <summary>
        /// Acts on the first island only, and does nothing for an index at or past that island's
        /// segment count.
        /// </summary>
        private void RemoveSegmentFromIsland( int index )
        {
            if( this._IslandListDataModel[0].SegmentList.Count > index )
                _IslandListDataModel[0].SegmentList.RemoveAt( index );
        }

        private void RemoveLastSegmentFromIsland()
        {
            RemoveSegmentFromIsland( this._IslandListDataModel[0].SegmentList.Count - 1 );
        }
		#endregion

		#region IDistributedArea implementation
		[XmlIgnore]
		public List<IIsland> IslandList
		{
			get { TakeLoadedIslands(); return _IslandListDataModel; }
			set { _serializedIslands = null; _IslandListDataModel = value; }
		}

	    /// <summary>
	    /// Builds a new list each call; islands added to it replace the area's islands on the next
	    /// access, as when it is loaded. Every island must be an IslandDataModel or the cast throws.
	    /// </summary>
	    [XmlElement( "Island" )]
	    public List<IslandDataModel> SerializableIslandList
	    {
            get
            {
                TakeLoadedIslands();
                _serializedIslands = _IslandListDataModel.Cast<IslandDataModel>().ToList();
                _serializedIslandCount = _serializedIslands.Count;
                return _serializedIslands;
            }
            set { _serializedIslands = null; _IslandListDataModel = value.Cast<IIsland>().ToList(); }
	    }

        private void TakeLoadedIslands()
        {
            // For example, a new area has one island, so the snapshot count is 1. If loading
            // appends two islands, the snapshot holds three and the island list becomes those two.
            // If nothing was appended, the current list stays, and clearing the snapshot means it
            // is taken at most once.
            if (_serializedIslands != null && _serializedIslands.Count > _serializedIslandCount)
                _IslandListDataModel = _serializedIslands.Skip(_serializedIslandCount).Cast<IIsland>().ToList();
            _serializedIslands = null;
        }


        public string PowerSupplyKind { get; set; }
        public string NetworkInterfaceReference { get; set; }

        #endregion
    }
}
