/*
 * Security-token header with a fixed name and namespace. The client builds it with CreateHeader
 * and writes it through GetUntypedHeader. The service reads it back with ReadHeader, which
 * delegates to the generic reader and rewraps the result.
 */
using System.IdentityModel.Tokens;
using ALVATRO.ToolPattern;
using ALVATRO.Framework.Security.Serialization;

namespace ALVATRO.Framework.Security.Communication
{
    public class TokenMessageHeader : MessageHeader<SecurityToken, TokenSerializer>
    {
        /// <summary>
        /// Both the writer and the reader use these two values, so changing one side alone breaks
        /// the header lookup.
        /// </summary>
        private static string tokenMessageHeaderName = "SecurityToken";
        private static string tokenMessageHeaderNamespace = "http://vendor.example/SecurityToken";

        /// <summary>
        /// Creates a new TokenMessageHeader
        /// </summary>
        /// <param name="token">Message body token</param>
        private TokenMessageHeader(SecurityToken token)
            : base(token, tokenMessageHeaderName, tokenMessageHeaderNamespace)
        {
        }

        /// <summary>
        /// Copies content, name and namespace from a generic header so that ReadHeader can return
        /// the concrete type.
        /// </summary>
        private TokenMessageHeader(MessageHeader<SecurityToken, TokenSerializer> messageHeader) : base(messageHeader.Content,
            messageHeader.Name, messageHeader.Namespace)
        {
        }

        public static TokenMessageHeader CreateHeader(SecurityToken token)
        {
            return new TokenMessageHeader(token);
        }

        /// <summary>
        /// The new modifier hides the generic ReadHeader, so callers cannot pass a different name
        /// or namespace.
        /// </summary>
        public static new TokenMessageHeader ReadHeader(System.ServiceModel.Channels.MessageHeaders headers)
        {
            MessageHeader<SecurityToken, TokenSerializer> messageHeader =
                MessageHeader<SecurityToken, TokenSerializer>.ReadHeader(headers, tokenMessageHeaderName,
                                                                         tokenMessageHeaderNamespace);
            // An absent header gives null, which the dispatch inspector treats as "no token sent".
            if(messageHeader == null)
                return null;
            return new TokenMessageHeader(messageHeader);
        }
  
    }
}
