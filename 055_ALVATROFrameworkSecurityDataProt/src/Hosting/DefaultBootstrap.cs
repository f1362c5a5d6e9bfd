/*
 * Registers the data protection component in a Unity container. The explicit IConfigure
 * implementation checks the container for null and passes it to a static Configure method. That
 * method maps the encryption service, the encryptor and the encryptor's configuration.
 * EncryptionService depends on IEncryptor, and Aes128Encryptor depends on
 * ISymmetricEncryptorConfiguration, so all three mappings must be in place before the service is
 * resolved.
 */
using Microsoft.Practices.Unity;
using ALVATRO.Framework.Security.DataProtection.Configuration;
using ALVATRO.Framework.Security.DataProtection.Encryptors;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Security.DataProtection;
using ALVATRO.ToolPattern.Unity;
using ToolPatternDataProtection = ALVATRO.ToolPattern.Security.DataProtection;

namespace ALVATRO.Framework.Security.DataProtection.Hosting
{
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        #region IComponent Members

        public string ComponentName
        {
            get { return "Security.DataProtection"; }
        }

        #endregion

        #region IConfigure Methods

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");
            Configure(container);
        }

        static void Configure(IUnityContainer container)
        {
            container.RegisterSingleton<ToolPatternDataProtection.IEncryptionService, EncryptionService>(
                   new InjectionContainerBuild(container)
                );

            container.RegisterSingleton<ToolPatternDataProtection.IEncryptor, Aes128Encryptor>(
                new InjectionContainerBuild(container)
            );

            // Unlike the two mappings above, this one does not use RegisterSingleton; the
            // encryptor reads the configuration once, in its constructor.
            container.RegisterType<ISymmetricEncryptorConfiguration, SymmetricEncryptorConfiguration>();
        }
        #endregion
    }
}
