using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// One mapping: <c>&lt;add scope="..." provider="..." parameter="..." /&gt;</c> names the provider that stores
    /// the parameter's values in the scope; without <c>parameter</c> it holds for every parameter of the scope.
    /// </summary>
    public class MappingSettings : ConfigurationElement
    {
        [ConfigurationProperty("parameter", IsKey = true, DefaultValue = "")]
        public string Parameter
        {
            get { return (string)this["parameter"]; }
        }

        [ConfigurationProperty("scope", IsKey = true, IsRequired = true)]
        public string Scope
        {
            get { return (string)this["scope"]; }
        }

        [ConfigurationProperty("provider", IsRequired = true)]
        public string Provider
        {
            get { return (string)this["provider"]; }
        }
    }
}
