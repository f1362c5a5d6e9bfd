/*
 * Extends the WS-Security serializer so GenericSecurityToken travels as its own XML element. The
 * element carries a wsu Id attribute and ValidFrom and ValidTo children holding UTC text. Any
 * other token, or XML that is not this element, is passed on to the stock serializer.
 * ReadTokenCore and WriteTokenCore define one wire format together, so the element names, the
 * namespace and the child order must change in both at once.
 */
namespace ALVATRO.Framework.Security
{
    using System;
    using System.IdentityModel.Selectors;
    using System.IdentityModel.Tokens;
    using System.ServiceModel.Security;
    using System.ServiceModel.Security.Tokens;
    using System.Xml;

    public class GenericTokenSerializer : WSSecurityTokenSerializer
    {
        /// <summary>
        /// These names and namespaces are the wire contract; any change stops tokens written under
        /// the old values from being recognised.
        /// </summary>
        private static class Constants
        {
            public const String GenericTokenPrefix = "generic";
            public const String GenericTokenName = "GenericToken";
            public const String GenericTokenNamespace = "http://vendor.example/security/GenericToken/";
            public const String WsUtilityPrefix = "wsu";
            public const String Id = "Id";
            public const String WsUtilityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
            public const String ValidFromElementName = "ValidFrom";
            public const String ValidToElementName = "ValidTo";
        }


        public GenericTokenSerializer() : base ()
        {
        }

        protected override bool CanReadTokenCore(XmlReader reader)
        {
            ToolPattern.Requires.NotNull(reader, "reader");

            // IsStartElement first moves the reader to content, so leading whitespace or comments
            // do not stop recognition.
            if (reader.IsStartElement(Constants.GenericTokenName, Constants.GenericTokenNamespace))
            {
                return true;
            }

            return base.CanReadTokenCore(reader);
        }

        protected override SecurityToken ReadTokenCore(
            XmlReader reader,
            SecurityTokenResolver tokenResolver)
        {
            ToolPattern.Requires.NotNull(reader, "reader");
            if (reader.IsStartElement(Constants.GenericTokenName, Constants.GenericTokenNamespace))
            {
                // The Id attribute must be read before ReadStartElement moves past the element. If
                // it is missing, the null id is rejected by the token constructor's NotNullOrEmpty
                // check.
                var id = reader.GetAttribute(Constants.Id, Constants.WsUtilityNamespace);
                reader.ReadStartElement();
                // The children are read in a fixed order, ValidFrom then ValidTo;
                // ReadElementString throws XmlException when the next element has another name or
                // namespace.
                var validFrom = reader.ReadElementString(Constants.ValidFromElementName, Constants.GenericTokenNamespace);
                // Utc mode turns offset times into UTC values, for example 12:00 at +02:00 becomes
                // 10:00 UTC, which matches the authenticator's comparison against UtcNow.
                var validFromUtc = System.Xml.XmlConvert.ToDateTime(validFrom, System.Xml.XmlDateTimeSerializationMode.Utc);

                var validTo = reader.ReadElementString(Constants.ValidToElementName, Constants.GenericTokenNamespace);
                var validToUtc = System.Xml.XmlConvert.ToDateTime(validTo, System.Xml.XmlDateTimeSerializationMode.Utc);
                // This consumes the closing tag, leaving the reader just after the token.
                reader.ReadEndElement();

                return new GenericSecurityToken(id, validFromUtc, validToUtc);
            }

            // Non-generic XML is read by the shared default WS-Security serializer instance.
            return DefaultInstance.ReadToken(reader, tokenResolver);
        }

        protected override bool CanWriteTokenCore(SecurityToken token)
        {
            // If security tokens of this type are intended for
            // resolution on another system, this method must recognize
            // instances of the custom token class and return true.
            if (token is GenericSecurityToken)
            {
                return true;
            }

            return base.CanWriteTokenCore(token);
        }

        protected override void WriteTokenCore(XmlWriter writer, SecurityToken token)
        {
            ToolPattern.Requires.NotNull(writer, "writer");
            ToolPattern.Requires.NotNull(token, "token");

            var genericSecurityToken = token as GenericSecurityToken;
            if (genericSecurityToken != null)
            {
                // The element produced here must match exactly what ReadTokenCore and
                // CanReadTokenCore expect: the same name, the same namespace and the children in
                // the same order.
                writer.WriteStartElement(
                    Constants.GenericTokenPrefix,
                    Constants.GenericTokenName,
                    Constants.GenericTokenNamespace);
                writer.WriteAttributeString(
                    Constants.WsUtilityPrefix,
                    Constants.Id,
                    Constants.WsUtilityNamespace,
                    token.Id);
                // With Utc mode, Local-kind values are converted to UTC before being written.
                writer.WriteElementString(Constants.ValidFromElementName,
                    Constants.GenericTokenNamespace,
                    System.Xml.XmlConvert.ToString(genericSecurityToken.ValidFrom, System.Xml.XmlDateTimeSerializationMode.Utc));
                writer.WriteElementString(Constants.ValidToElementName,
                    Constants.GenericTokenNamespace,
                    System.Xml.XmlConvert.ToString(genericSecurityToken.ValidTo, System.Xml.XmlDateTimeSerializationMode.Utc));
                writer.WriteEndElement();

                // Flush pushes any buffered output to the underlying stream before control returns
                // to the caller.
                writer.Flush();

            }
            else
            {
                base.WriteTokenCore(writer, token);
            }
        }
    }
}
