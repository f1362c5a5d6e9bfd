/*
 * Holds one rack of a drop, with its reference, number, size, position and description as XML
 * attributes, plus accessory, device and module lists. As in the other configuration classes, each
 * list is interface-typed for code and mirrored by a concrete-typed array property that
 * XmlSerializer uses; null input becomes an empty list. Device and Module both hold IConfModule
 * entries under different element names. The V2-to-V3 converter moves a rack's devices into its
 * modules and empties the device list.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    [System.SerializableAttribute()]
    [XmlType(AnonymousType = true)]

    public class Conf_Rack : IConfRack, IConfRackV2, IConfRackV3, IItemWithConfAccessory
    {
        private List<IConfAccessory> _AccessoryList;
        private List<IConfModule> _DeviceList;
        private bool isSelectedField;
        private string refField;
        private string numField;
        private string sizeField;
        private string posField;
        private string descriptionField;
        private string ruggedizedReferenceField;

        public Conf_Rack()
        {
            _AccessoryList = new List<IConfAccessory>();
            _DeviceList = new List<IConfModule>();
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSelected
        {
            get => isSelectedField;
            set => isSelectedField = value;
        }

        [XmlIgnore]
        public List<IConfModule> Device
        {
            get { return _DeviceList; }
            set { _DeviceList = value; }
        }

        [XmlElement(ElementName = "Device")]
        public Conf_Module[] DeviceSerialized
        {
            // Every device must be a Conf_Module, or the cast throws when the rack is written.
            get { return _DeviceList.Cast<Conf_Module>( ).ToArray( ); }
            set { _DeviceList = value == null ? new List<IConfModule>( ) : new List<IConfModule>( value.Cast<IConfModule>( ) ); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref
        {
            get => refField;
            set => refField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Num
        {
            get => numField;
            set => numField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Size
        {
            get => sizeField;
            set => sizeField = value;
        }

        [XmlIgnore]
        public List<IConfAccessory> Accessories
        {
            get { return _AccessoryList; }
            set { _AccessoryList = value; }
        }

        [XmlElement(ElementName = "Accessory")]
        public Conf_Accessory[] AccessoriesSerialized
        {
            get { return _AccessoryList.Cast<Conf_Accessory>( ).ToArray( ); }
            // Rack accessories use the same Accessory element name as product items, and each one
            // is parsed as a Conf_Accessory.
            set { _AccessoryList = value == null ? new List<IConfAccessory>( ) : new List<IConfAccessory>( value.Cast<IConfAccessory>( ) ); }
        }
        [XmlIgnore( )]
        public bool AccessoriesSpecified
        {
            // True only when the accessory list exists and has at least one entry; a null list
            // gives false instead of throwing.
            get { return ( Accessories != null ) && ( Accessories.Count != 0 ); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos
        {
            get => posField;
            set => posField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description
        {
            get => descriptionField;
            set => descriptionField = value;
        }

        /// <summary>
        /// Initialised at its declaration rather than in the constructor, with the same effect: a
        /// new rack starts with an empty module list.
        /// </summary>
        private List<IConfModule> _ModuleList = new List<IConfModule>();
        [XmlIgnore]
        public List<IConfModule> Module
        {
            get { return _ModuleList; }
            set { _ModuleList = value; }
        }

        [XmlElement( "Module", Form = System.Xml.Schema.XmlSchemaForm.Unqualified )]
        public Conf_Module[] ModuleSerialized
        {
            get { return _ModuleList.Cast<Conf_Module>( ).ToArray( ); }
            // Written as Module elements; null input gives an empty list, as in the other
            // serialized setters.
            set { if ( value == null ) _ModuleList = new List<IConfModule>( ); else _ModuleList = new List<IConfModule>( value.Cast<IConfModule>( ) ); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RuggedizedReference
        {
            get => ruggedizedReferenceField;
            set => ruggedizedReferenceField = value;
        }
    }
}
