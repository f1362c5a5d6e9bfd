/*
 * Holds one accessory line (reference, type, description, quantity) as XML attributes, with a flag
 * for whether it may be removed and a computed emptiness test on its reference.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [Serializable]
    public class Conf_Accessory : IConfAccessory
    {
        public Conf_Accessory()
        {
            // Set here so that a missing attribute reads back as true, because DefaultValue(true)
            // makes XmlSerializer leave the attribute out whenever it is true.
            CanBeErased = true;
        }

        /// <summary>
        /// Defines if the accessory can be deleted by the user
        /// </summary>
        [DefaultValue(true)]
        [XmlAttributeAttribute()]
        public bool CanBeErased { get; set; }

        [XmlAttributeAttribute()]
        public string Ref { get; set; }

        [XmlAttributeAttribute()]
        public string Type { get; set; }

        [XmlAttributeAttribute()]
        public string Description { get; set; }

        [XmlAttributeAttribute()]
        public int Quantity { get; set; }

        /// <summary>
        /// True when Ref is null or "". It is get-only, so XmlSerializer does not write it.
        /// </summary>
        public bool Empty
        {
            get
            {
                return String.IsNullOrEmpty(Ref);
            }
        }
    }
}
