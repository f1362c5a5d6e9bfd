using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Security.DataProtection;

namespace ALVATRO.Framework.Security.DataProtection.Encryptors
{
    /// <summary>
    /// Represents a base class for all symmetric encryptors
    /// </summary>
    public abstract class SymmetricEncryptor : IEncryptor
    {
        /// <summary>
        /// Gets the encryption algorithm.
        /// </summary>
        /// <value>The encryption algorithm.</value>
        public abstract SymmetricAlgorithm EncryptionAlgorithm { get;  }

        /// <summary>
        /// Gets the key size.
        /// </summary>
        /// <value>The key size.</value>
        public abstract int KeySize { get; }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>The password.</value>
        public virtual string Password { get; private set; }

        /// <summary>
        /// Gets the salt.
        /// </summary>
        /// <value>The salt.</value>
        public virtual string Salt { get; private set; }

        /// <summary>
        /// Gets the encoding converter.
        /// </summary>
        /// <value>The encoding converter.</value>
        public virtual Encoding EncodingConverter { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SymmetricEncryptor"/> class.
        /// </summary>
        public SymmetricEncryptor(ISymmetricEncryptorConfiguration configuration)
        {
            Requires.NotNull(configuration, "configuration");
            // Settings are copied once. The encryptor is registered as a singleton, so later
            // configuration changes never reach it.
            Configure(configuration);
        }

        private void Configure(ISymmetricEncryptorConfiguration configuration)
        {
            Password = configuration.EncryptorConfiguration.Encryptor.Password;
            Salt = configuration.EncryptorConfiguration.Encryptor.Salt;
            EncodingConverter = configuration.EncryptorConfiguration.Encryptor.EncodingConverter;
        }

        /// <summary>
        /// Encrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public byte[] Encrypt(byte[] data)
        {
            Requires.NotNull(data, "data");
            // Key and IV are derived again from password and salt on every call. Decrypt can
            // rebuild them, so nothing is stored beside the ciphertext.
            return Encrypt(data, KeySize, Password, Salt, EncodingConverter);
        }

        /// <summary>
        /// Decrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public byte[] Decrypt(byte[] data)
        {
            Requires.NotNull(data, "data");
            return Decrypt(data, KeySize, Password, Salt, EncodingConverter);
        }

        /// <summary>
        /// Encrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="keySize">Size of the key.</param>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="encodingConverter">The encoding converter.</param>
        /// <returns></returns>
        public virtual byte[] Encrypt(byte[] data, int keySize, string password, string salt, Encoding encodingConverter)
        {
            Requires.NotNull(data, "data");
            // An empty password or salt is rejected here, so key derivation never runs on empty
            // input.
            Requires.NotNullOrEmpty(password, "password");
            Requires.NotNullOrEmpty(salt, "salt");

            ICryptoTransform cryptoTransform;
            // The algorithm instance is shared. KeySize, Key and IV are set and captured by
            // CreateEncryptor under one lock, so concurrent calls cannot mix each other's
            // settings. The transform then runs outside the lock.
            lock(EncryptionAlgorithm)
            {
                // This must come before derivation, because GenerateKeyAndVector sizes the key
                // from EncryptionAlgorithm.KeySize.
                EncryptionAlgorithm.KeySize = keySize;
                GenerateKeyAndVector(password, salt, EncryptionAlgorithm);
                cryptoTransform = EncryptionAlgorithm.CreateEncryptor();
            }

            using(var ms = new MemoryStream())
            {
                using(cryptoTransform)
                {
                    using(var cs = new CryptoStream(ms, cryptoTransform, CryptoStreamMode.Write))
                    {
                        cs.Write(data, 0, data.Length);
                        // Writes the padded last block. Reading ms before this would leave out the
                        // final block.
                        cs.FlushFinalBlock();
                        return ms.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="keySize">Size of the key.</param>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="encodingConverter">The encoding converter.</param>
        /// <returns></returns>
        public virtual byte[] Decrypt(byte[] data, int keySize, string password, string salt, Encoding encodingConverter)
        {
            Requires.NotNull(data, "data");
            Requires.NotNullOrEmpty(password, "password");
            Requires.NotNullOrEmpty(salt, "salt");

            ICryptoTransform cryptoTransform;
            // Same locking rule as Encrypt. Key size, password, salt and encoding must match those
            // used to encrypt, or a different key and IV result.
            lock(EncryptionAlgorithm)
            {
                EncryptionAlgorithm.KeySize = keySize;
                GenerateKeyAndVector(password, salt, EncryptionAlgorithm);
                cryptoTransform = EncryptionAlgorithm.CreateDecryptor();
            }

            using(var ms = new MemoryStream(data))
            {
                using(cryptoTransform)
                {
                    using(CryptoStream cs = new CryptoStream(ms, cryptoTransform, CryptoStreamMode.Read))
                    {
                        // With padding, plaintext is never longer than ciphertext, so data.Length
                        // bounds the needed capacity.
                        using(MemoryStream ms2 = new MemoryStream(data.Length))
                        {                            
                            const int BUFFER_SIZE = 1024;
                            byte[] buf = new byte[BUFFER_SIZE];
                            // A single Read can return fewer bytes than asked, so the loop runs
                            // until Read returns 0. A wrong key or corrupted data can throw
                            // CryptographicException here.
                            int iRead = cs.Read(buf, 0, BUFFER_SIZE);
                            while(iRead > 0)
                            {
                                ms2.Write(buf, 0, iRead);
                                iRead = cs.Read(buf, 0, BUFFER_SIZE);
                            }
                            return ms2.ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the derived key and IV into the shared algorithm; callers must already hold its
        /// lock.
        /// </summary>
        private void GenerateKeyAndVector(string password, string salt, SymmetricAlgorithm encryptionAlgorithm)
        {
            byte[] key = null;
            byte[] vector = null;
            GenerateKeyAndVector(password, salt, ref key, ref vector);

            EncryptionAlgorithm.Key = key;
            EncryptionAlgorithm.IV = vector;
        }

        /// <summary>
        /// Generates the key and vector.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="key">The key.</param>
        /// <param name="iV">The I V.</param>
        protected virtual void GenerateKeyAndVector(string password, string salt, ref byte[] key, ref byte[] iV)
        {
            //Convert strings into byte arrays.
            byte[] passBytes = EncodingConverter.GetBytes(password);
            // Both sides must use the same Encoding. Non-ASCII text turns into different bytes
            // under different encodings, which gives a different key.
            byte[] saltBytes = EncodingConverter.GetBytes(salt);

            //Derive the initial Key and IV for the symmetric algorithm from the password and salt.
            PasswordDeriveBytes pDeriveBytes = new PasswordDeriveBytes(passBytes, saltBytes);
            // The IV is read after the key from the same byte stream, so swapping these two lines
            // changes both values. Example: a 128-bit key and a 128-bit AES block give 16 key
            // bytes, then 16 IV bytes.
            key = pDeriveBytes.GetBytes(EncryptionAlgorithm.KeySize / 8); //set the secret key for the specified algorithm
            iV = pDeriveBytes.GetBytes(EncryptionAlgorithm.BlockSize / 8); //set the initialization vector for the specified algorithm
        }

    }
}
