/*
 * Maps a logging configuration section onto typed properties: a default level, a collection of
 * adapter elements keyed by name, and a service type read from a type name. Each adapter keeps its
 * name, type name and formatter as raw strings in the element's property bag. The typed Type,
 * FormatterType and DefaultLevel properties convert to and from those strings on every access and
 * cache nothing.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using ALVATRO.ToolPattern.Logging.Formatting;

namespace ALVATRO.ToolPattern.Logging.Configuration
{
    public class LogAdapterElement : ConfigurationElement
    {
        readonly TypeNameConverter converter = new TypeNameConverter();

        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public String Name
        {
            get { return (String)this["name"]; }
            set { this["name"] = value; }
        }

        public Type Type
        {
            // Resolved through TypeNameConverter on each get, so assigning TypeName changes what
            // Type returns.
            get { return (Type)converter.ConvertFrom(TypeName); }
            set { TypeName = converter.ConvertToString(value); }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public String TypeName
        {
            get { return (String)this["type"]; }
            set { this["type"] = value; }
        }

        public FormatterType FormatterType
        {
            get
            {
                // Matching is exact and case-sensitive, so "xml", "None", an empty value or a
                // missing attribute all yield FormatterType.None instead of an error.
                switch (FormatterTypeString)
                {
                    case "Binary":
                        return FormatterType.Binary;
                    case "DelimitedText":
                        return FormatterType.DelimitedText;
                    case "Xml":
                        return FormatterType.Xml;
                    default:
                        return FormatterType.None;

                }
            }

            // Inverse of the getter for the four named values; any other enum value throws.
            set
            {
                switch (value)
                {
                    case FormatterType.None:
                        FormatterTypeString = "None";
                        break;
                    case FormatterType.Binary:
                        FormatterTypeString = "Binary";
                        break;
                    case FormatterType.DelimitedText:
                        FormatterTypeString = "DelimitedText";
                        break;
                    case FormatterType.Xml:
                        FormatterTypeString = "Xml";
                        break;
                    default:
                        throw ExceptionBuilder.NotImplemented();

                }
            }
        }

        [ConfigurationProperty("formatter")]
        public String FormatterTypeString
        {
            get { return (String)this["formatter"]; }
            set { this["formatter"] = value; }
        }
    }

    public class LogAdaptersCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new LogAdapterElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Name, marked IsKey and required, identifies each adapter within the collection.
            return ((LogAdapterElement)element).Name;
        }
    }

    /// <summary>
    /// Provides access to the Logging element in the application configuration file.
    /// </summary>
    public class LoggingServiceSection : ConfigurationSection
    {
        public LogLevel DefaultLevel
        {
            get
            {
                // An unrecognised or missing level string falls back to LogLevel.All, the same
                // result as an explicit "All".
                switch (LevelString)
                {
                    case "All":
                        return LogLevel.All;
                    case "Debug":
                        return LogLevel.Debug;
                    case "Error":
                        return LogLevel.Error;
                    case "Fatal":
                        return LogLevel.Fatal;
                    case "Information":
                        return LogLevel.Information;
                    case "Off":
                        return LogLevel.Off;
                    case "Trace":
                        return LogLevel.Trace;
                    case "Warning":
                        return LogLevel.Warning;
                    default:
                        return LogLevel.All;
                }
            }
            set
            {
                // Enum ToString writes the member name, which the getter reads back for the eight
                // listed names; a value with no name is stored as its number and reads back as
                // All.
                LevelString = value.ToString();
            }
        }

        [ConfigurationProperty("level")]
        public String LevelString
        {
            get { return (String)this["level"]; }
            set { this["level"] = value; }
        }

        [ConfigurationProperty("adapters")]
        public LogAdaptersCollection LogAdapters
        {
            get { return (LogAdaptersCollection)this["adapters"]; }
        }

        [ConfigurationProperty("serviceType")]
        [TypeConverter(typeof(TypeNameConverter))]
        public Type ServiceType
        {
            // The TypeConverter attribute turns the "serviceType" attribute into a Type when the
            // section is read; there is no setter.
            get { return (Type)this["serviceType"]; }
        }
    }
}
