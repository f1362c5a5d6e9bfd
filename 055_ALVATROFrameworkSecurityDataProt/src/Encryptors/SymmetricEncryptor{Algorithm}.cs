using System;
using System.Security.Cryptography;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Security.DataProtection.Encryptors
{
    /// <summary>
    /// Represents a symmetric encryptor scheme with the specified <see cref="Algorithm"/> for encryption
    /// </summary>
    public abstract class SymmetricEncryptor<Algorithm> : SymmetricEncryptor, IDisposable
        where Algorithm : SymmetricAlgorithm, new()
    {
        /// <summary>
        /// Created on first use. The base class locks on this object, so it must stay the same
        /// instance while operations are running.
        /// </summary>
        private SymmetricAlgorithm _encryptionAlgorithm;     
        /// <summary>
        /// Initializes a new instance of the <see cref="SymmetricEncryptor&lt;Algorithm&gt;" /> class.
        /// </summary>
        public SymmetricEncryptor(ISymmetricEncryptorConfiguration configuration)
            : base(configuration)
        { }     

        /// <summary>
        /// Encryption algorithm
        /// </summary>
        public override SymmetricAlgorithm EncryptionAlgorithm
        {
            get
            {
                return _encryptionAlgorithm ?? (_encryptionAlgorithm = new Algorithm());
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Only drops the reference; the next access to EncryptionAlgorithm creates a new
            // instance.
            _encryptionAlgorithm = null;
        }      
    }
}
