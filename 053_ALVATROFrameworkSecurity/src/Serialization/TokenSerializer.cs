using System;
using System.IO;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.ServiceModel;
using System.Xml;
using CommonServiceLocator;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Security;
using Requires = ALVATRO.ToolPattern.Requires;

namespace ALVATRO.Framework.Security.Serialization
{
    /// <summary>
    /// A service serializer using System.IdentityModel.Selectors.SecurityTokenSerializer methodology, containing 
    /// token information.
    /// </summary>
    public class TokenSerializer : ISerializer
    {        
        #region Members

        /// <summary>
        /// Resolved on first use from the service locator, so this class can be created before
        /// ISecurityTokenManager is registered.
        /// </summary>
        private SecurityTokenSerializer _serializer;

        #endregion

        #region Constructor/Serializer


        private SecurityTokenSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    ISecurityTokenManager tokenManager = ServiceLocator.Current.GetInstance<ISecurityTokenManager>();
                    // No version is passed. SecurityTokenManager ignores it.
                    _serializer = tokenManager.CreateSecurityTokenSerializer(null);
                }
                return _serializer;
            }
        }
        #endregion

        /// <summary>
        /// Serializes a useable security token into a byte array.
        /// </summary>
        /// <param name="token">Token to serialize.</param>
        /// <returns>A serialized byte array containing token information.</returns>
        public byte[] Serialize(SecurityToken token)
        {
            Requires.NotNull(token, "token");

            byte[] serializedToken = null;
            using (MemoryStream ms = new MemoryStream())
            {
                XmlWriter writer = XmlWriter.Create(ms);
                Serializer.WriteToken(writer, token);
                // Flushed before reading the stream, otherwise buffered XML is missing from the
                // bytes.
                writer.Flush();
                ms.Position = 0;
                serializedToken = ms.ToArray();
                ms.Close();
            }
            return serializedToken;
        }

        /// <summary>
        /// Returns an instance of SecurityToken using a byte array containing token information.
        /// </summary>
        /// <param name="serializedToken">Byte array containing serialized token information.</param>
        /// <returns>A typed useable SecurityToken instance.</returns>
        public SecurityToken Deserialize(byte[] serializedToken)
        {
            Requires.NotNull(serializedToken, "serializedToken");

            SecurityToken token = null;
            using (MemoryStream ms = new MemoryStream(serializedToken))
            {
                XmlReader reader = XmlReader.Create(ms);
                // No resolver is given, so tokens that refer to keys outside the XML cannot be
                // resolved here.
                token = Serializer.ReadToken(reader, null);
                ms.Close();
            }
            return token;
        }

        /// <summary>
        /// Serializes a useable security token into a byte array.
        /// </summary>
        /// <param name="instance">Token to serialize.</param>
        /// <returns>A serialized byte array containing token information.</returns>
        public byte[] Serialize<T>(T instance)
        {
            Requires.NotNull<object>(instance, "instance");
            // Only SecurityToken instances are accepted, whatever T is declared as.
            Requires.OfType<SecurityToken>(instance, "instance");

            return Serialize(instance as SecurityToken);
        }

        /// <summary>
        /// Returns an instance of SecurityToken using a byte array containing token information.
        /// </summary>
        /// <param name="serializedInstance">Byte array containing serialized token information.</param>
        /// <returns>A typed useable SecurityToken instance.</returns>
        public T Deserialize<T>(byte[] serializedInstance)
        {
            // Null input throws here. The other serializers return default(T) instead.
            Requires.NotNull(serializedInstance, "instance");

            // Throws at runtime when T is not assignable from the deserialized token.
            return (T)(Object)Deserialize(serializedInstance); //cannot directly cast.. first cast to object
        }
    }
}
