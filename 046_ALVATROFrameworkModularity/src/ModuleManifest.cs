/*
 * Holds a module's manifest data, copied once in the constructor from a ModuleSection, together
 * with the module's base directory and the source it was read from. Scalar values come straight
 * from the section. Assembly files, headers and dependency ids are copied into private collections
 * that nothing in this class changes afterwards, and callers receive them only through read-only
 * wrappers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Collections;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Modularity.Configuration;

namespace ALVATRO.Framework.Modularity
{
    public class ModuleManifest : IModuleManifest
    {
        private IList<string> assemblies = new List<string>();
        private IDictionary<string, string> headers = new Dictionary<string, string>();
        private IList<string> dependencies = new List<string>();

        public string Id
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Vendor
        {
            get;
            private set;
        }
        public string Description
        {
            get;
            private set;
        }
        public string Version
        {
            get;
            private set;
        }
        public bool OnDemand
        {
            get;
            private set;
        }
        public bool AsyncBoot
        {
            get;
            private set;
        }
        public IDictionary<string, string> Headers
        {
            get
            {
                // A new ReadOnlyDictionary is made on each read; it wraps the private dictionary,
                // so callers can read the headers but not modify them.
                return new ReadOnlyDictionary<string, string>(headers);
            }
        }
        public ICollection<string> Dependencies
        {
            get
            {
                return dependencies.ToReadOnlyCollection();
            }
        }
        public ICollection<string> Assemblies
        {
            get
            {
                return assemblies.ToReadOnlyCollection();
            }
        }

        public string ModuleType
        {
            get;
            private set;
        }

        public string BaseDirectory
        {
            get;
            private set;
        }

        public string SourceUrl
        {
            get;
            private set;
        }

        public ModuleManifest(ModuleSection section, string baseDir, string sourceUrl)
        {
            // Only section, baseDir and sourceUrl are checked; the section's own values, such as
            // Id or ModuleType, are copied without checks.
            Requires.NotNull(section, "section");
            Requires.NotNullOrEmpty(baseDir, "baseDir");
            Requires.NotNullOrEmpty(sourceUrl, "sourceUrl");

            Id = section.Id;
            Name = section.Name;
            Version = section.Version;
            Description = section.Description;
            Vendor = section.Vendor;
            OnDemand = section.OnDemand;
            AsyncBoot = section.AsyncBoot;
            ModuleType = section.ModuleType;

            BaseDirectory = baseDir;
            SourceUrl = sourceUrl;

            foreach (AssemblySettings asmName in section.Assemblies)
            {
                // Assemblies keep their configured order and any duplicates, and ModuleHost later
                // joins each one with BaseDirectory.
                assemblies.Add(asmName.File);
            }

            foreach (HeaderSettings header in section.Headers)
            {
                // Indexer assignment means a repeated key keeps the last value: headers "a"=1 then
                // "a"=2 leave "a"=2.
                headers[header.Key] = header.Value;
            }

            foreach (DependencySettings dependency in section.Dependencies)
            {
                // Dependencies hold module ids in configured order, duplicates included.
                dependencies.Add(dependency.ModuleId);
            }
        }
    }
}
