/*
 * A named field whose value lives in the Value attribute as text and is exposed as a typed object,
 * with optional module and segment children.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    [Serializable]
    [XmlType(AnonymousType = true)]

    public class Field
    {
        /// <remarks/>
        [XmlAttribute]
        public string Name { get; set; }

        /// <remarks/>
        [XmlAttribute("Value")]
        public string SerializedValueAsString { get; set; }

	    [XmlIgnore]
	    public object Value
	    {
		    // Tries bool, then int, then falls back to the raw text: "true" gives bool true, "12"
		    // gives int 12, and "1.5" stays a string.
		    get
		    {
				bool valBool = false;
				if (bool.TryParse(SerializedValueAsString, out valBool))
				{
					return valBool;
				}

				int valInt = 0;
				if (int.TryParse(SerializedValueAsString, out valInt))
				{
					return valInt;
				}

				return SerializedValueAsString;

		    }
			// Stores value.ToString(), so a bool written here reads back as a bool; a null value
			// throws NullReferenceException.
			set { SerializedValueAsString = value.ToString(); }
	    }

	    /// <remarks/>
	    [XmlElement("Module")]
	    public System.Collections.Generic.List<Module> Modules { get; set; }

	    /// <remarks/>
	    [XmlElement("Segment")]
	    public System.Collections.Generic.List<Segment> Segments { get; set; }
    }
}
