/*
 * Declares one catalog property as strings and flags: name, category, value, unit, display name,
 * fallback value and type, plus defined, included-when-required, criteria and implicit flags.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System.Xml.Serialization;

    /// <summary>
    /// Generic class for catalog properties
    /// </summary>
    public interface IProperty
    {
        /// <summary>
        /// XmlAttribute, from System.Xml.Serialization, maps each member to an XML attribute rather
        /// than a child element.
        /// </summary>
        [XmlAttribute]
        string Name { get; set; }

        [XmlAttribute]
        string Category { get; set; }

        [XmlAttribute]
        string Value { get; set; }

        [XmlAttribute]
        string Unit { get; set; }

        [XmlAttribute]
        string Unite { get; set; }

        [XmlAttribute]
        bool IsDefined { get; set; }

        [XmlAttribute]
        bool IncludedWhenRequired { get; set; }

        [XmlAttribute]
        bool IsCriteria { get; set; }

        [XmlAttribute]
        bool IsImplicit { get; set; }

        [XmlAttribute]
        string DisplayName { get; set; }

        [XmlAttribute]
        string FallbackValue { get; set; }

        [XmlAttribute]
        string Type { get; set; }
    }
}
