/*
 * Typed message header whose content is turned into a byte array by TSerializer, a serializer
 * created fresh for each use. ReadHeader locates the header by name and namespace, deserializes
 * its bytes and wraps the result together with the name and namespace it was found under.
 * GetUntypedHeader reuses the stored name and namespace when the header is written out.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using ALVATRO.Framework.Security.Serialization;

namespace ALVATRO.Framework.Security.Communication
{
    public partial class MessageHeader<T, TSerializer> : MessageHeader<byte[]> where TSerializer : ISerializer, new()
    {
        public T Content
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Namespace
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns null when no header with this name and namespace exists; deserialization errors
        /// from TSerializer propagate to the caller.
        /// </summary>
        public static new MessageHeader<T, TSerializer> ReadHeader(MessageHeaders headers, string name, string namespaceURI)
        {
            // Get header position in message headers. 
            int pos = headers.FindHeader(name, namespaceURI);
            if (pos > -1)
            {
                // Retreive untyped contents of header. 
                byte[] messageHeaderContents = headers.GetHeader<byte[]>(pos);

                // Deserialize contents of header. 
                T contents = new TSerializer().Deserialize<T>(messageHeaderContents);

                // Return new typed message header. 
                return new MessageHeader<T, TSerializer>(contents, name, namespaceURI);
            }
            return null;
        }

        /// <summary>
        /// Relies on Name and Namespace being set, since the untyped header is emitted under
        /// exactly those values.
        /// </summary>
        public MessageHeader GetUntypedHeader()
        {
            return GetUntypedHeader(this.Name, this.Namespace);
        }
    }

}
