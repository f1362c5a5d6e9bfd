/*
 * An XML-serializable accessory record whose four properties map to attributes; it counts as empty
 * whenever Ref is null or empty.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{

    [Serializable]
    public class Conf_Accessory : IConfAccessory
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Quantity { get; set; }

        /// <summary>
        /// Only Ref decides this, so an accessory with Quantity 5 and a Type but no Ref still
        /// reports Empty.
        /// </summary>
        public bool Empty { get { return String.IsNullOrEmpty(Ref); } }
    }
}
