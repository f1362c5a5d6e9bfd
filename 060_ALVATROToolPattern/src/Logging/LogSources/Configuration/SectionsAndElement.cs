using System;
using System.ComponentModel;
using System.Configuration;

namespace ALVATRO.ToolPattern.Logging.LogSources.Configuration
{
    /// <summary>
    /// Provides access to the Logging element in the application configuration file.
    /// </summary>
    public class LoggingSection : ConfigurationSection
    {
        /// <summary>
        /// Gets or sets section name.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true)]
        public String Name
        {
            get { return (String)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// Gets or sets the sources collection element.
        /// </summary>
        [ConfigurationProperty("sources")]
        [ConfigurationCollection(typeof(SourceCollection), AddItemName = "source")]
        public SourceCollection Sources
        {
            // Each child element uses the item name "source".
            get { return (SourceCollection)this["sources"]; }
            set { this["sources"] = value; }
        }

        /// <summary>
        /// Gets or sets category collection element.
        /// </summary>
        [ConfigurationProperty("categories")]
        [ConfigurationCollection(typeof(CategoryDefinitionCollection), AddItemName = "category")]
        public CategoryDefinitionCollection Categories
        {
            get { return (CategoryDefinitionCollection)this["categories"]; }
            set { this["categories"] = value; }
        }
    }

    /// <summary>
    /// A <see cref="SourceElement"/> collection element.
    /// </summary>
    [ConfigurationCollection(typeof(SourceElement))]
    public class SourceCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Creates the entries as SourceElement instances.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new SourceElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // The key is the element itself, so two sources with the same name remain separate
            // entries here.
            return element;
        }
    }

    /// <summary>
    /// A <see cref="CategoryElement"/> collection element.
    /// </summary>
    [ConfigurationCollection(typeof(CategoryDefenitionElement))]
    public class CategoryCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new CategoryElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // The key is the element itself, so repeated category values are kept. Enabling a
            // category twice has the same effect as enabling it once.
            return element;
        }
    }

    /// <summary>
    /// A <see cref="CategoryDefenitionElement"/> collection element.
    /// </summary>
    [ConfigurationCollection(typeof(CategoryDefenitionElement))]
    public class CategoryDefinitionCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new CategoryDefenitionElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Category definitions are keyed by Id, not by Name.
            return ((CategoryDefenitionElement)element).Id;
        }
    }

    /// <summary>
    /// Element used to represent Sources element within the Logging section element.
    /// </summary>
    public class SourceElement : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (String)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// Gets or sets the Logging indicator.
        /// </summary>
        [ConfigurationProperty("loglevel")]
        public LogLevelElement LogLevel
        {
            // The level lives in a child element, whose "value" attribute holds the LogLevel.
            get { return (LogLevelElement)this["loglevel"]; }
            set { this["loglevel"] = value; }
        }

        /// <summary>
        /// Gets or sets the Categories element.
        /// </summary>
        [ConfigurationProperty("categories")]
        public CategoryCollection Categories
        {
            get { return (CategoryCollection)this["categories"]; }
            set { this["categories"] = value; }
        }
    }

    /// <summary>
    /// Logging Level element.
    /// </summary>
    public class LogLevelElement : ConfigurationElement
    {
        /// <summary>
        /// Get or set trace level value
        /// </summary>
        [ConfigurationProperty("value", DefaultValue = LogLevel.All, IsRequired = true)]
        public LogLevel Value
        {
            // The attribute text is converted to the LogLevel enum.
            get { return (LogLevel)this["value"]; }
            set { this["value"] = value; }
        }
    }

    /// <summary>
    /// Element used to represent Categories element within the Logging section element.
    /// </summary>
    public class CategoryElement : ConfigurationElement
    {
        /// <summary>
        /// The validator restricts the value to 0–255. LoggingConfiguration also requires that the
        /// ID be defined under the section's categories.
        /// </summary>
        [ConfigurationProperty("value", IsRequired = true)]
        [IntegerValidator(MinValue = 0, MaxValue = 255)]
        public Int32 Value
        {
            get { return (Int32)this["value"]; }
            set { this["value"] = value; }
        }
    }

    /// <summary>
    /// Element used to represent Categories element within the Logging section element.
    /// </summary>
    public class CategoryDefenitionElement : ConfigurationElement
    {
        /// <summary>
        /// The validator restricts the value to 0–255, and this Id serves as the collection key.
        /// </summary>
        [ConfigurationProperty("id", IsRequired = true)]
        [IntegerValidator(MinValue = 0, MaxValue = 255)]
        public Int32 Id
        {
            get { return (Int32)this["id"]; }
            set { this["id"] = value; }
        }

        /// <summary>
        /// The converter trims surrounding whitespace from the name.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string Name
        {
            get { return (String)this["name"]; }
            set { this["name"] = value; }
        }
    }
}
