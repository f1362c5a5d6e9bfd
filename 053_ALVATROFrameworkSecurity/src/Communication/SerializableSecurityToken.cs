/*
 * Data-contract wrapper around a SecurityToken whose only serialized member is the TokenSerializer
 * byte form of the token.
 */
using System.IdentityModel.Tokens;
using System.Runtime.Serialization;
using ALVATRO.Framework.Security.Serialization;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Security;

namespace ALVATRO.Framework.Security.Communication
{
    [DataContract]
    internal class SerializableSecurityToken : ISecurityToken
    {
        [DataMember]
        private Serialized<SecurityToken, TokenSerializer> _token;

        public SecurityToken Value
        {
            get { return _token.Value; }
            // Assigning the token serializes it at once into the wrapped container, so the bytes
            // are ready before any data-contract serialization.
            private set { _token.Value = value; }
        }

        public SerializableSecurityToken(SecurityToken token)
        {
            Value = token;
        }
    }
}
