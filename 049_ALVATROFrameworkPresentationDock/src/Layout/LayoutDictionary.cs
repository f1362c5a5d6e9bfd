/*
 * Maps layout keys to serialized layout strings and reads and writes itself as XML. Each entry
 * becomes an item element with key and value attributes under a dictionary root.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ALVATRO.Framework.Presentation.Docking.Layout
{
    /// <summary>
    ///   Represents a <see cref="Dictionary{TKey,TValue}" /> of layouts.
    /// </summary>
    [XmlRoot(Root)]
    public class LayoutDictionary : Dictionary<string, string>, IXmlSerializable
    {
        private const string Root = "dictionary";
        private const string Item = "item";
        private const string Key = "key";
        private const string Value = "value";

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Clearing first makes a read replace the contents rather than merge into them. A
            // repeated key, or an item missing its key attribute, makes Add throw.
            Clear();
            while (reader.ReadToFollowing(Item))
                Add(reader.GetAttribute(Key), reader.GetAttribute(Value));
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes one item element per entry, in the dictionary's enumeration order.
            foreach (var key in Keys)
            {
                writer.WriteStartElement(Item);
                // ReSharper disable PossibleNullReferenceException
                writer.WriteAttributeString(Key, key);
                writer.WriteAttributeString(Value, this[key]);
                // ReSharper restore PossibleNullReferenceException
                writer.WriteEndElement();
            }
        }
    }
}
