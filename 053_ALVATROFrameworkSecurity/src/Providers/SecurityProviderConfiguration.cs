/*
 * Holds an endpoint name and an optional URL; the one-argument constructor leaves EndpointUrl
 * null. The two-argument constructor checks only endpointUrl, so its endpointName is stored
 * unchecked.
 */
namespace ALVATRO.Framework.Security.Providers
{
    using ToolPattern;

    public class SecurityProviderConfiguration
    {
        public string EndpointName { get; private set; }
        public string EndpointUrl { get; private set; }

        public SecurityProviderConfiguration(string endpointName)
        {
            ToolPattern.Requires.NotNullOrEmpty(endpointName, "endpointName");
            this.EndpointName = endpointName;
        }
        
        public SecurityProviderConfiguration(string endpointName, string endpointUrl)
        {
            ToolPattern.Requires.NotNullOrEmpty(endpointUrl, "endpointUrl");

            this.EndpointName = endpointName;
            this.EndpointUrl = endpointUrl;
        }
    }
}
