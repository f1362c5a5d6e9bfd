/*
 * Holds one bus of the legacy configuration. Its drops and islands are kept in interface-typed
 * lists for the converter, mirrored by concrete-typed arrays that XmlSerializer reads and writes.
 * Each array setter copies the parsed elements into a fresh list and turns null into an empty
 * list. Each getter casts the list back to an array. AddIsland gives each new island the lowest
 * key that no island holds yet.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    [System.SerializableAttribute]
    [XmlType(AnonymousType = true)]
    public class Conf_Bus : IConfBus, IConfBusMxx, IConfBusSTB
    {
        private List<IConfDrop> _DropList;
        private string typeField;
        private string nameField;
        private string numField;
        private string headPosField;

        public Conf_Bus()
        {
            _DropList = new List<IConfDrop>();
        }

        [XmlIgnore]
        public List<IConfDrop> Drop
        {
            get { return _DropList; }
            set { _DropList = value; }
        }

        [XmlElement(ElementName = "Drop")]
        public Conf_Drop[] DropSerialized
        {
            // Each entry must be a Conf_Drop, or the cast throws when the bus is written.
            get { return _DropList.Cast<Conf_Drop>( ).ToArray( ); }
            set { _DropList = value == null ? new List<IConfDrop>( ) : new List<IConfDrop>( value.Cast<IConfDrop>( ) ); }
        }

        [XmlAttribute()]
        public string Type
        {
            get => typeField;
            set => typeField = value;
        }

        [XmlAttribute()]
        public string Name
        {
            get => nameField;
            set => nameField = value;
        }

        [XmlAttribute()]
        public string Num
        {
            get => numField;
            set => numField = value;
        }

        [XmlAttribute()]
        public string HeadPos
        {
            get => headPosField;
            set => headPosField = value;
        }

        private List<IConfIsland> _IslandList = new List<IConfIsland>( );
        [XmlIgnore]
        public List<IConfIsland> Island
        {
            get { return _IslandList; }
            set { _IslandList = value; }
        }

        [XmlElement( "Island", Form = System.Xml.Schema.XmlSchemaForm.Unqualified )]
        public Conf_Island[] IslandSerialized
        {
            get { return _IslandList.Cast<Conf_Island>( ).ToArray( ); }
            set { if ( value == null ) _IslandList = new List<IConfIsland>( ); else _IslandList = new List<IConfIsland>( value.Cast<IConfIsland>( ) ); }
        }

        public int AddIsland( IConfIsland island )
        {
            for ( int i = 0; i < int.MaxValue; i++ )
            {
                // Tests keys 0, 1, 2 and so on and takes the first one that no island holds: with
                // keys 0, 1 and 3 present, the new island gets 2. SingleOrDefault throws if two
                // islands already share a tested key.
                if ( Island.SingleOrDefault( isl => isl.IslandKey == i ) == null ) { island.IslandKey = i; break; }
            }
            // The island must be a Conf_Island, because the serialized array only holds that type;
            // any other implementation makes this cast throw.
            Island.Add( (Conf_Island)island );
            return island.IslandKey;
        }
    }
}
