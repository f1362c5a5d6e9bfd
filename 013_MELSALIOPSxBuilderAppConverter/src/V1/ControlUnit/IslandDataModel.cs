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
            get { return _segments; }
            set { _segments = value; }
        }

        /// <summary>
        /// Returns a fresh copy, so callers must assign through the setter to change the island;
        /// every segment must be a SegmentDataModel or the cast throws.
        /// </summary>
        [XmlArray( "Segments" )]
        public List<SegmentDataModel> SerializedSegmentList
        {
            get { return this._segments.Cast<SegmentDataModel>().ToList(); }
            set { this._segments = value.Cast<ISegment>().ToList(); }
        }

        #endregion
    }
}
