using System.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// One parameter: <c>&lt;add name="..." type="..." defaultValue="..." /&gt;</c>. The default value is the
    /// text form of a value of the parameter's type.
    /// </summary>
    public class ParameterSettings : ConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
        }

        [ConfigurationProperty("defaultValue")]
        public string DefaultValue
        {
            get { return (string)this["defaultValue"]; }
        }
    }
}
