/*
 * These tests round-trip a LayoutDictionary through one XmlSerializer. Write serializes a
 * dictionary to a string. The first test reads that string back through the serializer. The second
 * test feeds it straight to ReadXml on a dictionary that already holds entries.
 */
using System.IO;
using System.Xml.Serialization;
using ALVATRO.Framework.Presentation.Docking.Layout;
using Xunit;

namespace ALVATRO.Framework.Presentation.Docking.Tests
{
    /// <summary>
    /// The stored docking layouts (one serialized layout per region and layout scope), as the
    /// personalization service writes and reads them.
    /// </summary>
    public class LayoutDictionaryTests
    {
        /// <summary>
        /// Built once for the type and shared by both tests, since an XmlSerializer can be reused
        /// for any number of calls.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(LayoutDictionary));

        private static string Write(LayoutDictionary dictionary)
        {
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, dictionary);
                return writer.ToString();
            }
        }

        [Fact]
        public void Layouts_of_each_region_and_scope_are_read_back()
        {
            // The key with nothing after the slash checks that such a key survives the round trip
            // as well as a full one.
            var stored = new LayoutDictionary
            {
                ["Main/Editor"] = "<LayoutRoot><RootPanel Orientation=\"Horizontal\" /></LayoutRoot>",
                ["Main/"] = "<LayoutRoot />",
            };

            LayoutDictionary read;
            using (var reader = new StringReader(Write(stored)))
                read = (LayoutDictionary)Serializer.Deserialize(reader);

            Assert.Equal(2, read.Count);
            Assert.Equal(stored["Main/Editor"], read["Main/Editor"]);
            Assert.Equal(stored["Main/"], read["Main/"]);
        }

        [Fact]
        public void Reading_replaces_the_layouts_held_before()
        {
            var xml = Write(new LayoutDictionary { ["Main/Editor"] = "<LayoutRoot />" });
            // "Main/Old" is absent from the XML and "Main/Editor" holds a different value, so the
            // single, updated entry afterwards shows that ReadXml clears what was held rather than
            // merging.
            var dictionary = new LayoutDictionary { ["Main/Old"] = "<LayoutRoot />", ["Main/Editor"] = "stale" };

            using (var reader = System.Xml.XmlReader.Create(new StringReader(xml)))
                dictionary.ReadXml(reader);

            Assert.Single(dictionary);
            Assert.Equal("<LayoutRoot />", dictionary["Main/Editor"]);
        }
    }
}
