/*
 * Checks the current container section before it is used: every type name in its registrations and
 * instances must resolve, and failures are collected instead of stopping at the first. It re-reads
 * the raw XML of the section into a private subclass whose only addition is an accessible
 * Deserialize, then applies that copy's aliases to TypeResolver. It then walks each container.
 * Every unresolved name becomes a ConfigurationErrorsException carrying the source file and line,
 * and all of them are thrown together as one AggregateException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;
using Microsoft.Practices.Unity.Configuration;
using Microsoft.Practices.Unity.Configuration.ConfigurationHelpers;

namespace ALVATRO.ToolPattern.Unity.Configuration
{
    /// <summary>
    /// Provide additional diagnostic to Unity configuration loading process.
    /// </summary>
    public class DiagnosticConfigurationSectionExtension : SectionExtension
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Design")]
        public override void AddExtensions(SectionExtensionContext context)
        {
            var unitySection = UnityConfigurationSection.CurrentSection;

            // Returns without checking when there is no current section, or when the current
            // section is the private copy type built here, which keeps the check from running
            // again on its own copy.
            if (unitySection == null || unitySection is DeserializableUnityConfigurationSection)
            {
                return;
            }

            var section = new DeserializableUnityConfigurationSection()
            {
                // Note: copy config source to avoid inner source resolution
                // which discards configuration from a different file
                SectionInformation = { ConfigSource = unitySection.SectionInformation.ConfigSource },
            };
            // The raw XML is parsed again through a reader that reports the config source as its
            // file name, so deserialization errors point at that file.
            using (var sr = new StringReader(unitySection.SectionInformation.GetRawXml()))
            using (var reader = new ConfigXmlReader(unitySection.SectionInformation.ConfigSource, sr))
            {
                section.Deserialize(reader);
            }

            // Aliases are taken from the fresh copy before any lookup, so type names written as
            // aliases in the section can be resolved below.
            TypeResolver.SetAliases(section);

            // Collected rather than thrown; for example, a registration with both a bad type and a
            // bad mapTo adds two entries, each carrying that registration's file and line.
            var exceptions = new List<ConfigurationErrorsException>();

            foreach (var container in section.Containers)
            {
                foreach (var register in container.Registrations)
                {
                    try
                    {
                        TypeResolver.ResolveType(register.TypeName);
                    }
                    catch (Exception ex)
                    {
                        string message = string.Format(Messages.ResolveTypeError, register.TypeName, "register", "type");
                        exceptions.Add(new ConfigurationErrorsException(message, ex, register.ElementInformation.Source, register.ElementInformation.LineNumber));
                    }

                    // mapTo is optional, so only a non-empty value is checked; the element and
                    // attribute words in the message name which XML attribute failed.
                    if (!string.IsNullOrEmpty(register.MapToName))
                    {
                        try
                        {
                            TypeResolver.ResolveType(register.MapToName);
                        }
                        catch (Exception ex)
                        {
                            string message = string.Format(Messages.ResolveTypeError, register.MapToName, "register", "mapTo");
                            exceptions.Add(new ConfigurationErrorsException(message, ex, register.ElementInformation.Source, register.ElementInformation.LineNumber));
                        }
                    }

                    // The lifetime element and its type are both optional; when either is missing,
                    // nothing is checked.
                    if (register.Lifetime != null && !string.IsNullOrEmpty(register.Lifetime.TypeName))
                    {
                        try
                        {
                            TypeResolver.ResolveType(register.Lifetime.TypeName);
                        }
                        catch (Exception ex)
                        {
                            string message = string.Format(Messages.ResolveTypeError, register.Lifetime.TypeName, "lifetime", "type");
                            exceptions.Add(new ConfigurationErrorsException(message, ex, register.ElementInformation.Source, register.ElementInformation.LineNumber));
                        }
                    }
                }

                foreach (var instance in container.Instances)
                {
                    // Instances without a type attribute are skipped.
                    if (!string.IsNullOrEmpty(instance.TypeName))
                    {
                        try
                        {
                            TypeResolver.ResolveType(instance.TypeName);
                        }
                        catch (Exception ex)
                        {
                            string message = string.Format(Messages.ResolveTypeError, instance.TypeName, "instance", "type");
                            exceptions.Add(new ConfigurationErrorsException(message, ex, instance.ElementInformation.Source, instance.ElementInformation.LineNumber));
                        }
                    }
                }
            }

            // Nothing is thrown when every name resolves.
            if (exceptions.Count > 0)
            {
                throw new AggregateException(exceptions);
            }
        }

        /// <summary>
        /// Derived XML text reader that provides <see cref="IConfigErrorInfo" /> to make serialization exceptions
        /// more helpful.
        /// </summary>
        private class ConfigXmlReader : XmlTextReader, System.Configuration.Internal.IConfigErrorInfo
        {
            /// <summary>
            /// The LineNumber member of IConfigErrorInfo is supplied by the public LineNumber
            /// property that XmlTextReader already has.
            /// </summary>
            public string Filename { get; private set; }

            internal ConfigXmlReader(string source, StringReader reader)
              : base(reader)
            {
                // A known source is expanded to a full path; a null or empty source is kept as it
                // is.
                Filename = string.IsNullOrEmpty(source) ? source : Path.GetFullPath(source);
            }
        }

        private class DeserializableUnityConfigurationSection : UnityConfigurationSection
        {
            /// <summary>
            /// Exposes the protected DeserializeSection so the copy can be filled from a reader
            /// outside the normal configuration load.
            /// </summary>
            internal void Deserialize(XmlReader reader)
            {
                DeserializeSection(reader);
            }
        }
    }
}
