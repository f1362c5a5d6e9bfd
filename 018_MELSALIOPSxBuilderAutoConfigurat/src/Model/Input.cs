/*
 * An IO input entry read from XML: child elements for a filter, the item order and the selected
 * items, text content, and attributes for voltage, reference and several flags. Each flag is a
 * bool property backed by a private string. Getters run bool.TryParse on that string and return
 * false when it is null or not a boolean. Setters store value.ToString(). Voltage is a plain
 * string, and its default "0" is left out when written.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class Input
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
		[XmlElement("ItemsSelected")]
		public ItemsOrder ItemsSelected
		{
			get { return itemsSelectedField; }
			set { itemsSelectedField = value; }
		}

		/// <remarks/>
		[XmlText()]
		public string[] Text
		{
			// XmlText on a string array gathers the element's text nodes, one entry each.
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
			// Example: an unset flag leaves the field null, so TryParse fails and false comes
			// back; "True" and "false" both parse, ignoring case.
			get
			{
				bool output = false;
				bool.TryParse(positiveLogic, out output);
				return output;
			}
			// Writes "True" or "False", which the getter parses back to the same value.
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
		public bool IsIsolated
		{
			get
			{
				bool output = false;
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
				// No initializer here, but TryParse assigns its out argument on every path, so a
				// failed parse still returns false.
				bool output;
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
		/// The flag backing fields below stay null until a setter or the serializer assigns them,
		/// and the getters map null to false.
		/// </summary>
		private Filter filterField;

		private ItemsOrder itemsOrderField;

		/// <summary>
		/// ItemsSelected reuses the ItemsOrder type, so the selected-items and item-order elements
		/// share one shape.
		/// </summary>
		private ItemsOrder itemsSelectedField;

		private string[] textField;

		private string isIsolatedField;

		private string measureCurrentField;

		private string measureVoltageField;

		private string hasThermocoupleField;

		private string isHARTField;

		private string negativeLogic;

		private string positiveLogic;
    }
}
