/*
 * Mirrors Input for an IO output: filter and item-order elements, text content, voltage and
 * reference attributes, and bool flags kept as private strings. Unlike Input, it has no
 * selected-items element but adds relay and triac flags. Getters run bool.TryParse on the stored
 * string and give false for null or unparsable text. Setters write value.ToString(), which reads
 * back unchanged. Voltage is a plain string whose default "0" is left out when written, and flags
 * equal to false are left out too.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Output
    {
        /// <remarks/>
        [XmlElement("Filter")]
        [System.ComponentModel.DefaultValue(null)]
        public Filter Filter
        {
            get { return filterField; }
            set { filterField = value; }
        }

        /// <remarks/>
        [XmlElement("ItemsOrder")]
        public ItemsOrder ItemsOrder
        {
            get { return itemsOrderField; }
            set { itemsOrderField = value; }
        }

        /// <remarks/>
        [XmlText()]
        public string[] Text
        {
            // XmlText on a string array collects each text node of the element as one entry.
            get { return textField; }
            set { textField = value; }
        }

        /// <remarks/>
        [XmlAttribute()]
        [System.ComponentModel.DefaultValue("0")]
        public string Voltage { get; set; }

		/// <remarks/>
		[XmlAttribute()]
		[System.ComponentModel.DefaultValue(false)]
		public bool PositiveLogic
		{
			// Example: with the attribute absent, positiveLogic is null, TryParse fails and false
			// comes back; "TRUE" parses to true because matching ignores case.
			get
			{
				bool output = false;
				bool.TryParse(positiveLogic, out output);
				return output;
			}
			// Stores "True" or "False", so a later get returns the same bool.
			set { positiveLogic = value.ToString(); }
		}

		/// <remarks/>
		[XmlAttribute()]
		[System.ComponentModel.DefaultValue(false)]
		public bool NegativeLogic
		{
			get
			{
				bool output = false;
				bool.TryParse(negativeLogic, out output);
				return output;
			}
			set { negativeLogic = value.ToString(); }
		}

		/// <remarks/>
		[XmlAttribute()]
		[System.ComponentModel.DefaultValue(false)]
		public bool Relay
		{
			// Same parsing as the other flags; relayField stays null until set or read from XML,
			// which yields false.
			get
			{
				bool output = false;
				bool.TryParse(relayField, out output);
				return output;
			}
			set { relayField = value.ToString(); }
		}

		/// <remarks/>
		[XmlAttribute()]
		[System.ComponentModel.DefaultValue(false)]
		public bool Triacs
		{
			// Reads triacField; anything other than a boolean string, including null, gives false.
			get
			{
				bool output = false;
				bool.TryParse(triacField, out output);
				return output;
			}
			set { triacField = value.ToString(); }
		}

        /// <remarks/>
        [XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool IsIsolated
        {
            get
            {
                // output has no initializer, but TryParse assigns it on every path, so an
                // unparsable value still returns false.
                bool output;
                bool.TryParse(isIsolatedField, out output);
                return output;
            }
            set { isIsolatedField = value.ToString(); }
        }

        /// <remarks/>
        [XmlAttribute()]
		[System.ComponentModel.DefaultValue(false)]
		public bool MeasureCurrent
        {
            get
            {
                bool output = false;
                bool.TryParse(measureCurrentField, out output);
                return output;
            }
            set { measureCurrentField = value.ToString(); }
        }

        /// <remarks/>
        [XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool MeasureVoltage
        {
            get
            {
                bool output = false;
                bool.TryParse(measureVoltageField, out output);
                return output;
            }
            set { measureVoltageField = value.ToString(); }
        }

        /// <remarks/>
        [XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool HasThermocouple
        {
            get
            {
                bool output = false;
                bool.TryParse(hasThermocoupleField, out output);
                return output;
            }
            set { hasThermocoupleField = value.ToString(); }
        }

        /// <remarks/>
        [XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool HartDevice
        {
            get
            {
                bool output = false;
                bool.TryParse(isHARTField, out output);
                return output;
            }
            set { isHARTField = value.ToString(); }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Reference { get; set; }

        /// <summary>
        /// Flag backing fields below keep raw text; the bool properties above are the only parsing
        /// point.
        /// </summary>
        private Filter filterField;

        private ItemsOrder itemsOrderField;

        private string[] textField;

        private string isIsolatedField;

        private string measureCurrentField;

        private string measureVoltageField;

        private string hasThermocoupleField;

        private string isHARTField;

	    private string negativeLogic;

	    private string positiveLogic;

	    /// <summary>
	    /// Relay and triac flags exist only on outputs; Input has no matching fields.
	    /// </summary>
	    private string relayField;

	    private string triacField;
	}
}
