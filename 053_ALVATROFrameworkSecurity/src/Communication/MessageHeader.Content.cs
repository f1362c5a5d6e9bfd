namespace ALVATRO.Framework.Security.Communication
{
    using ALVATRO.Framework.Security.Serialization;

    /// <summary>
    /// The constructor that ReadHeader and the derived headers call: the content travels as the
    /// bytes its serializer writes, under the given name and namespace.
    /// </summary>
    public partial class MessageHeader<T, TSerializer>
    {
        public MessageHeader(T content, string name, string namespaceURI)
            : base(new TSerializer().Serialize(content))
        {
            this.Content = content;
            this.Name = name;
            this.Namespace = namespaceURI;
        }
    }
}
