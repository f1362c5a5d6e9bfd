using System.Collections.Generic;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using System.Linq;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	/// <summary>
	/// An island starts with no segments.
	/// </summary>
	public class IslandDataModel: ScopedObjectBase, IIsland
	{
		List<ISegment> _segments;
		List<SegmentDataModel> _serializedSegments;

		#region Constructor
		public IslandDataModel()
        {
			_segments = new List<ISegment>();
        }
		#endregion

        #region IIsland implementation
        public int Id { get; set; }
        public string AreaName { get; set; }
        public float Length { get; set; }
        public int NbModulesConfigured { get; set; }

        [XmlIgnore]
        public List<ISegment> SegmentList
        {
            get { ApplySerializedSegments(); return _segments; }
            set { _serializedSegments = null; _segments = value; }
        }

        /// <summary>
        /// Returns a fresh copy; items added to it are taken into an island that has no segments yet,
        /// as when it is loaded. Otherwise callers must assign through the setter to change the island;
        /// every segment must be a SegmentDataModel or the cast throws.
        /// </summary>
        [XmlArray( "Segments" )]
        public List<SegmentDataModel> SerializedSegmentList
        {
            get { ApplySerializedSegments(); _serializedSegments = this._segments.Cast<SegmentDataModel>().ToList(); return _serializedSegments; }
            set { _serializedSegments = null; this._segments = value.Cast<ISegment>().ToList(); }
        }

        private void ApplySerializedSegments()
        {
            if ( _serializedSegments != null && _segments.Count == 0 && _serializedSegments.Count > 0 )
                _segments = _serializedSegments.Cast<ISegment>().ToList();
            // The copy is taken at most once, so segments cleared after a save do not come back.
            _serializedSegments = null;
        }

        #endregion
    }
}
