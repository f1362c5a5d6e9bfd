namespace ALVATRO.Framework.Parameters.Configuration
{
    using System.Configuration;
    using ALVATRO.ToolPattern.Parameters.Configuration;

    /// <summary>
    /// The <c>parametersService</c> section: the providers, the scopes, the scope priority strategies (with the
    /// default one), and the program's own parameters and mappings.
    /// <code>
    /// &lt;parametersService defaultStrategy="Default"&gt;
    ///   &lt;providers&gt;&lt;add name="File" type="ALVATRO.Framework.Parameters.Repositories.FileParametersProvider, ALVATRO.Framework.Parameters" /&gt;&lt;/providers&gt;
    ///   &lt;scopes&gt;&lt;add name="User" type="ALVATRO.Framework.Parameters.DomainModel.UserScope, ALVATRO.Framework.Parameters" /&gt;&lt;/scopes&gt;
    ///   &lt;strategies&gt;&lt;add name="Default" scopes="User" /&gt;&lt;/strategies&gt;
    ///   &lt;parameters&gt;&lt;add name="..." type="System.String" defaultValue="..." /&gt;&lt;/parameters&gt;
    ///   &lt;mappings&gt;&lt;add scope="User" provider="File" /&gt;&lt;/mappings&gt;
    /// &lt;/parametersService&gt;
    /// </code>
    /// </summary>
    public class ParametersServiceSection : ConfigurationSection
    {
        [ConfigurationProperty("defaultStrategy", IsRequired = true)]
        public string DefaultStrategy
        {
            get { return (string)this["defaultStrategy"]; }
        }

        [ConfigurationProperty("providers")]
        public NamedTypeCollection Providers
        {
            get { return (NamedTypeCollection)this["providers"]; }
        }

        [ConfigurationProperty("scopes")]
        public NamedTypeCollection Scopes
        {
            get { return (NamedTypeCollection)this["scopes"]; }
        }

        [ConfigurationProperty("strategies")]
        public StrategyCollection Strategies
        {
            get { return (StrategyCollection)this["strategies"]; }
        }

        [ConfigurationProperty("parameters")]
        public ParametersElement Parameters
        {
            get { return (ParametersElement)this["parameters"]; }
        }

        [ConfigurationProperty("mappings")]
        public MappingsElement Mappings
        {
            get { return (MappingsElement)this["mappings"]; }
        }
    }

    /// <summary>
    /// <c>&lt;add name="..." type="..." /&gt;</c>: a provider or a scope.
    /// </summary>
    public class NamedTypeElement : ConfigurationElement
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
    }

    public class NamedTypeCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new NamedTypeElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((NamedTypeElement)element).Name;
        }
    }

    /// <summary>
    /// <c>&lt;add name="..." scopes="User, Machine" /&gt;</c>: a strategy and its scopes, most specific first.
    /// </summary>
    public class StrategyElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("scopes", IsRequired = true)]
        public string Scopes
        {
            get { return (string)this["scopes"]; }
        }
    }

    public class StrategyCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new StrategyElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((StrategyElement)element).Name;
        }
    }
}
