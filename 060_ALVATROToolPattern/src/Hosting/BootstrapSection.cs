using System.Configuration;

namespace ALVATRO.ToolPattern.Hosting
{
    /// <summary>
    /// The <c>bootstrap</c> section: the program's bootstrap components, in the order they configure the
    /// container.
    /// <code>
    /// &lt;bootstrap&gt;
    ///   &lt;add type="ALVATRO.Framework.Logging.Hosting.DefaultBootstrap, ALVATRO.Framework.Logging" /&gt;
    ///   ...
    /// &lt;/bootstrap&gt;
    /// </code>
    /// </summary>
    public class BootstrapSection : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public BootstrapComponentCollection Components
        {
            get { return (BootstrapComponentCollection)this[""]; }
        }
    }

    /// <summary>
    /// <c>&lt;add type="..." /&gt;</c>: the assembly-qualified name of a class implementing <see cref="IBootstrap"/>.
    /// </summary>
    public class BootstrapComponentElement : ConfigurationElement
    {
        [ConfigurationProperty("type", IsKey = true, IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
        }
    }

    /// <summary>
    /// The components in the order of the configuration file.
    /// </summary>
    public class BootstrapComponentCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new BootstrapComponentElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((BootstrapComponentElement)element).TypeName;
        }
    }
}
