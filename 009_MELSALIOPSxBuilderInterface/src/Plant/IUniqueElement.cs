using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Objects that can be serialized with CreateXMLObject and shared on a shm must implement this interface 
    /// </summary>
    public interface IUniqueElement
    {
        /// <summary>
        /// Analyser id
        /// </summary>
        [XmlAttribute("id")]
        int Id { get; set; }
    }
}
