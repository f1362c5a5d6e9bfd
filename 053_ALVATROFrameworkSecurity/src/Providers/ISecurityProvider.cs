namespace ALVATRO.Framework.Security.Providers
{
    /// <summary>
    /// A client of the security service whose channel is set up from a configuration, given
    /// directly or by its registration name.
    /// </summary>
    public interface ISecurityProvider
    {
        void Configure(string configurationName);

        void Configure(SecurityProviderConfiguration configuration);
    }
}
