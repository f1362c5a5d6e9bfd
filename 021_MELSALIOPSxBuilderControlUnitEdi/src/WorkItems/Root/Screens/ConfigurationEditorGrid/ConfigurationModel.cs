/*
 * Maps an XML configuration document for XmlSerializer. A Configuration root with no namespace
 * holds one Global element, which holds Bus elements, each Bus holds Drop elements, each Drop
 * holds Rack elements, and each Rack holds Device elements. Racks and devices also carry Accessory
 * child elements. Lists are written as repeated child elements with no wrapper element, and scalar
 * values are XML attributes. Racks and devices store their selection as an IsSelected attribute,
 * so selection is saved and loaded with the file.
 */
namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid {
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Configuration {
        [System.Xml.Serialization.XmlElementAttribute("Global", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Global GlobalNode {get; set;}
        
        /// <summary>
        /// CreationHash and Version are plain attribute strings, and nothing here computes or
        /// checks them.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CreationHash {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {get; set;}
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Global {
        /// <summary>
        /// Each list entry becomes its own element with the name given in XmlElement. Unqualified
        /// form writes child names without a namespace prefix.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Bus", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Bus> Bus {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {get; set;}
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Bus {
        [System.Xml.Serialization.XmlElementAttribute("Drop", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Drop> Drop {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Num {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HeadPos {get; set;}
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Drop : MELSALIO.PSxBuilder.Interface.Plant.Legacy.ILocalizedItem {
        [System.Xml.Serialization.XmlElementAttribute("Rack", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Rack> Rack {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Num {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AreaName {get; set;}
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Rack : IItemWithAccessory {
        
        /// <summary>
        /// Bool attributes are written in xs:boolean form, as true or false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSelected {get; set;}
        
        /// <summary>
        /// A rack holds its devices as Device child elements next to its own Accessory elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Device", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Device> Device {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Num {get; set;}
        
        /// <summary>
        /// Size, Num and Pos are kept as strings, with no conversion or range check here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Size {get; set;}
        
        [System.Xml.Serialization.XmlElementAttribute("Accessory", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Accessory> Accessories {get; set;}
        
        /// <summary>
        /// Follows XmlSerializer's member-name-plus-Specified convention. It is true only for a
        /// non-null, non-empty list, so a rack without accessories writes no Accessory elements.
        /// XmlIgnore keeps this flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessoriesSpecified {
            get {
                return ((this.Accessories != null) 
                            && (0 != this.Accessories.Count));
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {get; set;}
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Device : IItemWithAccessory {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSelected {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Size {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref {get; set;}
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {get; set;}
        
        [System.Xml.Serialization.XmlElementAttribute("Accessory", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<Accessory> Accessories {get; set;}
        
        /// <summary>
        /// This follows the same rule as Rack.AccessoriesSpecified, applied to a device's
        /// accessories.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessoriesSpecified {
            get {
                return ((this.Accessories != null) 
                            && (0 != this.Accessories.Count));
            }
        }
    }
    
    [System.SerializableAttribute()]
    public class Accessory : IAccessory {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref {get; set;}

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {get; set;}

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {get; set;}

        /// <summary>
        /// XmlSerializer writes only public read/write properties, so this getter-only flag is not
        /// written to the file. It is true when Ref is null or empty.
        /// </summary>
        public bool Empty {
            get { return string.IsNullOrEmpty(Ref); }
        }
    }
}
