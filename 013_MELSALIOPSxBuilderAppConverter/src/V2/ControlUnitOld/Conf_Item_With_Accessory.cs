/*
 * Represents a selectable item with position, reference, ruggedized reference and description
 * attributes plus a list of accessories; drops use it for their product list. The accessories live
 * in an interface-typed list, and AccessoriesSerialized converts that list to and from the
 * Conf_Accessory array that XmlSerializer writes as repeated Accessory elements.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    public class Conf_Item_With_Accessory : IItemWithConfAccessory
    {
        private List<IConfAccessory> _AccessoryList;
        private bool isSelectedField;
        private string posField;
        private string refField;
        private string ruggedizedReferenceField;
        private string descriptionField;

        public Conf_Item_With_Accessory()
        {
            _AccessoryList = new List<IConfAccessory>();
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSelected
        {
            get => isSelectedField;
            set => isSelectedField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos
        {
            get => posField;
            set => posField = value;
        }


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref
        {
            get => refField;
            set => refField = value;
        }


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RuggedizedReference
        {
            get => ruggedizedReferenceField;
            set => ruggedizedReferenceField = value;
        }


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description
        {
            get => descriptionField;
            set => descriptionField = value;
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
            // Reads through the Accessories property, so this getter throws during writing if the
            // list was set to null there or holds an entry that is not a Conf_Accessory.
            get { return Accessories.Cast<Conf_Accessory>( ).ToArray( ); }
            // Null input becomes an empty list, and the constructor already creates one, so the
            // list starts out non-null either way.
            set { _AccessoryList = value == null ? new List<IConfAccessory>( ) : new List<IConfAccessory>( value.Cast<IConfAccessory>( ) ); }
        }
    }
}
