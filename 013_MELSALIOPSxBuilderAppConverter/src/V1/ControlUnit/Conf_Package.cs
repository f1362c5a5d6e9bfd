/*
 * A named package profile with a quantity, both serialized as XML attributes.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
    using System;
    using Interface.Plant.Legacy;


    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Conf_Package : IConfPackage {

        public Conf_Package() {
			// XmlSerializer runs this constructor first, so an empty name and quantity 1 remain
			// when the XML omits these attributes.
			ProfileName = "";
			Quantity = 1;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
		public string ProfileName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Quantity { get; set; }
    }
}
