/*
 * Holds one island of the legacy control-unit configuration as an XML-serializable object: its
 * area name, length, configured module count, key and an ordered list of segments. Code works on
 * the segments through the interface-typed Segment list, while the XML serializer reads and writes
 * them through SegmentSerialized, which converts between that list and a Conf_Segment array. Both
 * views share the single _SegmentList field, so a change made through one is seen through the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Conf_Island : Interface.Plant.Legacy.IConfIsland, Interface.Plant.Legacy.ILocalizedItem
    {
        /// <summary>
        /// The list starts empty so Segment is non-null from construction, before anything is added
        /// or deserialized.
        /// </summary>
        public Conf_Island()
        {
            _SegmentList = new List<Interface.Plant.Legacy.IConfSegment>();
        }
        #region Serializable attributs

        /// <summary>
        /// Backing store behind both Segment and SegmentSerialized.
        /// </summary>
        private System.Collections.Generic.List<Interface.Plant.Legacy.IConfSegment> _SegmentList;

        private string areaNameField;

        private float lengthField;

        private int nbModulesConfigured;

        private int IslandKeyField;


        [System.Xml.Serialization.XmlIgnore()]
        public System.Collections.Generic.List<Interface.Plant.Legacy.IConfSegment> Segment
        {
            get
            {
                return this._SegmentList;
            }
            set
            {
                this._SegmentList = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Segment", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Segment[] SegmentSerialized
        {
            get
            {
                // Every element must be a Conf_Segment, since Cast throws InvalidCastException on
                // any other IConfSegment implementation. Each read builds a new array, so edits to
                // the returned array don't reach the list.
                return this._SegmentList.Cast<Conf_Segment>().ToArray();
            }
            set
            {
                // A null array becomes an empty list so Segment stays non-null; otherwise the
                // elements are copied into a new list that replaces the old one.
                if (value == null)
                    this._SegmentList = new List<Interface.Plant.Legacy.IConfSegment>();
                else
                    this._SegmentList = new List<Interface.Plant.Legacy.IConfSegment>(value.Cast<Interface.Plant.Legacy.IConfSegment>());
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AreaName
        {
            get
            {
                return this.areaNameField;
            }
            set
            {
                this.areaNameField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NbModulesConfigured
        {
            get
            {
                return this.nbModulesConfigured;
            }
            set
            {
                this.nbModulesConfigured = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int IslandKey
        {
            get
            {
                return this.IslandKeyField;
            }
            set
            {
                this.IslandKeyField = value;
            }
        }
        #endregion
    }
}
