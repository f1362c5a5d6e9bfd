/*
 * Defines the XML-serializable model for an auto-configuration document, read and written with
 * XmlSerializer. AutoConfiguration is the root element and carries only its FileHash and Version
 * attributes. The other types describe racks (cabinet, spare capacity, analog, digital and module
 * lists), power supplies with an ordered list of items, filters made of checks, and lists of
 * digital inputs and outputs. Many numeric and boolean attributes are stored as private strings
 * and converted each time they are read. That keeps the raw attribute text and turns unparsable
 * boolean text into false.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;


namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// The root element is written with no namespace, and IsNullable=false stops the serializer
    /// from emitting an xsi:nil root for a null value.
    /// </summary>
    [SerializableAttribute()]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [XmlTypeAttribute(AnonymousType = true)]
    public class AutoConfiguration : IDataModel
    {
        [XmlAttributeAttribute()]
        public string FileHash { get; set; } 
        
        [XmlAttributeAttribute()]
        public string Version { get; set; }
    }

    /// <summary>
    /// Each list uses XmlElement rather than XmlArray, so its entries appear as repeated sibling
    /// elements named Counting, Motion, ThirdParty, Ethernet or Communication directly under
    /// Modules, with no wrapper element per list.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Modules
    {
        [XmlElementAttribute("Counting")]
        public List<Expert> Counting { get; set; }

        [XmlElementAttribute("Motion")]
        public List<Expert> Motion { get; set; }

        [XmlElementAttribute("ThirdParty")]
        public List<Expert> ThirdParty { get; set; }
        
        [XmlElementAttribute("Ethernet")]
        public List<Expert> Ethernet { get; set; }

        [XmlElementAttribute("Communication")]
        public List<Expert> Communication { get; set; }
    }

    /// <summary>
    /// An Expert is one such sibling element: Designation and Reference are its attributes and
    /// Value is its inner text.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Expert
    {
        [XmlAttributeAttribute()]
        public string Designation { get; set; }

        [XmlAttributeAttribute()]
        public string Reference { get; set; }

        [XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <summary>
    /// Same shape as Expert without the Designation attribute: a Reference attribute plus inner
    /// text.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class TimeStamping
    {
        [XmlAttributeAttribute()]
        public string Reference { get; set; }

        [XmlTextAttribute()]
        public string Value { get; set; }
    }

    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Rack
    {
        /// <summary>
        /// Holds the raw attribute text behind ExtendedRack. As a private field it is not
        /// serialized itself; it is reached only through ExtendedRack.
        /// </summary>
        string _AllowExtendedRack;

        [XmlElementAttribute("Cabinet")]
        public Cabinet Cabinet { get; set; }

        [XmlElementAttribute("Spare")]
        public Spare Spare { get; set; }

        [XmlElementAttribute("Analogic")]
        public Analogic Analogic { get; set; }

        [XmlElementAttribute("Digital")]
        public Digital Digital { get; set; }

        [XmlElementAttribute("Modules")]
        public Modules Modules { get; set; }

        /// <summary>
        /// Type and MinNumber stay as raw text; no numeric or culture conversion is done here.
        /// </summary>
        [XmlAttributeAttribute()]
        public string Type { get; set; }

        [XmlAttributeAttribute()]
        public string MinNumber { get; set; }

        /// <summary>
        /// With DefaultValue(false), XmlSerializer leaves the attribute out when the value is
        /// false. When reading a document without it, the setter is never called, the field stays
        /// null, TryParse fails and the getter returns false. The setter stores "True" or "False",
        /// which TryParse reads back.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(false)]
        [XmlAttributeAttribute()]
        public bool ExtendedRack
        {
            get
            {
                bool result = false;
                bool.TryParse(_AllowExtendedRack, out result);
                return result;
            }
            set
            {
                _AllowExtendedRack = value.ToString();
            }
        }

        [XmlAttributeAttribute()]
        public string Selected { get; set; }
    }

    /// <summary>
    /// All three counts are kept as strings, so any text in the attribute survives a round trip
    /// unchanged.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Spare
    {
        [XmlAttributeAttribute()]
        public string Dis_IO { get; set; }

        [XmlAttributeAttribute()]
        public string Ana_IO { get; set; }

        [XmlAttributeAttribute()]
        public string Slots { get; set; }
    }

    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Cabinet
    {
        [XmlAttributeAttribute()]
        public string Name { get; set; }

        [XmlAttributeAttribute()]
        public string Comment { get; set; }
    }

    /// <summary>
    /// Repeated Rack elements sit directly under Racks, with no extra wrapper.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Racks
    {
        [XmlElementAttribute("Rack")]
        public List<Rack> Rack { get; set; }
    }

    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class PowerSupply
    {
        [XmlAttributeAttribute()]
        public string Selected { get; set; }

        /// <summary>
        /// This property has no XML attribute, so the serializer writes it as a child element named
        /// after the property, ItemsOrder, which holds the Item elements.
        /// </summary>
        public ItemsOrder ItemsOrder { get; set; }
    }

    /// <summary>
    /// Integer and boolean attributes here are backed by string fields. Integer getters go through
    /// CultureHelper.ConvertStringToInt on every read. Boolean getters use bool.TryParse and fall
    /// back to false. Setters always store value.ToString().
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ItemType
    {
        private string orderField;
        private string powerField;
        private string channelsField;
        private string referenceField;
        private string slotsNumberField;
        private string isIsolatedField;
        private string measureCurrentField;
        private string measureVoltageField;
        private string ethernetCapableField;
        private string hasThermocoupleField;
        private string IsHartDeviceField;
        private string AlternativeCurrentField;
        
        /// <summary>
        /// DefaultValue(0) makes the serializer omit Order when it is 0. Setting 12 stores "12",
        /// and the getter converts that text again on each read.
        /// </summary>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Order
        {
            get { return Common.Utilities.CultureHelper.ConvertStringToInt(this.orderField); }
            set { this.orderField = value.ToString();  }
        }

        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Power
        {
            get { return Common.Utilities.CultureHelper.ConvertStringToInt(this.powerField); }
            set { this.powerField = value.ToString(); }
        }

        /// <summary>
        /// Voltage stays text. Only the exact string "0" matches the default and is omitted on
        /// write; for example, "24" is always written.
        /// </summary>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string Voltage { get; set; }

        /// <summary>
        /// Vac is backed by AlternativeCurrentField, but it is still written under the attribute
        /// name Vac.
        /// </summary>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Vac
        {
            get
            {
                bool result = false;
                bool.TryParse(AlternativeCurrentField, out result);
                return result;
            }
            set { this.AlternativeCurrentField = value.ToString(); }
        }



        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Channels
        {
            get { return Common.Utilities.CultureHelper.ConvertStringToInt(this.channelsField); }
            set { this.channelsField = value.ToString(); }
        }

        [XmlAttributeAttribute()]
        public string Reference
		{
			get { return this.referenceField; }
			set { this.referenceField = value; }
		}

        [XmlAttributeAttribute()]
        public string Designation { get; set; }

        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsIsolated
        {   
            get
            {
                bool result = false;
                bool.TryParse(isIsolatedField, out result);
                return result;
            }
            set { this.isIsolatedField = value.ToString(); }
        }

        /// <summary>
        /// Same string-backed conversion as Order and Power; a value of 0 is not written.
        /// </summary>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int SlotsNumber
        {
            get { return Common.Utilities.CultureHelper.ConvertStringToInt(this.slotsNumberField); }
            set { this.slotsNumberField = value.ToString(); }
        }

        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool MeasureCurrent
        {
            get
            {
                bool result = false;
                bool.TryParse(this.measureCurrentField, out result);
                return result;
            }
            set { this.measureCurrentField = value.ToString(); }
        }

        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool MeasureVoltage
        {
            get
            {
                bool result = false;
                bool.TryParse(this.measureVoltageField, out result);
                return result;
            }
            set { this.measureVoltageField = value.ToString(); }
        }

		

        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EthernetCapable {
			get
			{
				bool result = false;
				bool.TryParse(this.ethernetCapableField, out result);
				return result;
			}
			set { this.ethernetCapableField = value.ToString(); }
		}

		[XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HasThermocouple
        {
            get {
                bool result = false;
                bool.TryParse(this.hasThermocoupleField, out result);
                return result;
            }
            set { this.hasThermocoupleField = value.ToString(); }
        }
        
        
        
		/// <summary>
		/// The attribute is named HartDevice, after the property, not after its backing field
		/// IsHartDeviceField.
		/// </summary>
		[XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HartDevice
		{
			get
			{
				bool result = false;
				bool.TryParse(this.IsHartDeviceField, out result);
				return result;
			}
			set { this.IsHartDeviceField = value.ToString(); }
		}
	}

    /// <summary>
    /// Each entry is written as a repeated Item element directly under ItemsOrder.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ItemsOrder
    {
        private List<ItemType> itemField;

        [XmlElementAttribute("Item")]
        public List<ItemType> Item
        {
			get { return this.itemField; }
			set { this.itemField = value; }
		}
    }

    /// <summary>
    /// The lowercase type name is paired with Filter's XmlElement("check"), so entries appear as
    /// check elements. Channels has no DefaultValue, so it is always written, even when it is 0.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class check
    {
        private string voltageField;

        private string channelsField;

        [XmlAttributeAttribute()]
        public string Voltage
        {
			get { return this.voltageField;}
			set	{ this.voltageField = value; }
		}

        [XmlAttributeAttribute()]
        public int Channels
        {
            get
            {
				return Common.Utilities.CultureHelper.ConvertStringToInt(this.channelsField);
			}
			set	{ this.channelsField = value.ToString(); }
		}
    }

    /// <summary>
    /// A filter is a flat run of check elements with no wrapper.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class Filter
    {
        [XmlElementAttribute("check")]
        public List<check> check { get; set; }
    }

    /// <summary>
    /// DigitalList, AlternativeCurrent and DirectCurrent have the same shape: repeated Input and
    /// Output elements directly under the parent element.
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class DigitalList
    {
        [XmlElementAttribute("Input")]
        public List<Input> Input { get; set; }

        [XmlElementAttribute("Output")]
        public List<Output> Output { get; set; }
    }

    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class AlternativeCurrent
    {
        [XmlElementAttribute("Input")]
        public List<Input> Input { get; set; }

        [XmlElementAttribute("Output")]
        public List<Output> Output { get; set; }
    }

    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class DirectCurrent
    {
        [XmlElementAttribute("Input")]
        public List<Input> Input { get; set; }

        [XmlElementAttribute("Output")]
        public List<Output> Output { get; set; }
    }
}
