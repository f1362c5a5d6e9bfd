/*
 * Holds one island of a saved configuration: its name, length, configured module count, key and
 * ordered segments. Code works with the Segment list of IConfSegment, while XmlSerializer reads
 * and writes the same list through SegmentSerialized as repeated Segment elements, so both views
 * share one backing field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;


namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// V2
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Conf_Island : IConfIsland, ILocalizedItem
    {
        #region Constructors

        public Conf_Island()
        {
            // Starting with an empty list lets SegmentSerialized's getter run on a new island,
            // which then writes no Segment element.
            this._SegmentList = new List<IConfSegment>();
        }

        #endregion

        #region Properties

        private List<IConfSegment> _SegmentList;

        [XmlIgnore]
        public List<IConfSegment> Segment
        {
            get { return _SegmentList; }
            set
            {
                _SegmentList = value;
            }
        }

        [XmlElement("Segment", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Segment[] SegmentSerialized
        {
            get
            {
                // Every entry must be a Conf_Segment, because Cast throws InvalidCastException on
                // any other IConfSegment and serialization stops.
                return _SegmentList.Cast<Conf_Segment>().ToArray();
            }

            set
            {
                // A null array is turned into an empty list, so Segment stays non-null after
                // loading.
                if (value == null)
                {
                    _SegmentList = new List<IConfSegment>();
                }
                else
                {
                    _SegmentList = new List<IConfSegment>(value.Cast<IConfSegment>());
                }
            }
        }

        /// <summary>
        /// Logical island name
        /// </summary>
        [XmlAttribute]
        public string AreaName { get; set; }

        /// <summary>
        /// Island length
        /// </summary>
        [XmlAttribute]
        public float Length { get; set; }

        /// <summary>
        /// Indicates the number of modules in this island ( based on user configuration )
        /// </summary>
        [XmlAttribute]
        public int NbModulesConfigured { get; set; }

        [XmlAttribute]
        public int IslandKey { get; set; }

        #endregion
    }
}
