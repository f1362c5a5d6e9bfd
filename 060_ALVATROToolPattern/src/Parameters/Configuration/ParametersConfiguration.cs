using System.Collections.Generic;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    /// <summary>
    /// Reads the optional "parameters" section through a configuration accessor and supplies the
    /// mappings and parameters elements it holds; a missing section or element gives none.
    /// </summary>
    public class ParametersConfiguration : ConfigurationBase<ParametersConfigurationSection>, IParametersConfiguration
    {
        public const string SectionName = "parameters";

        public ParametersConfiguration(IConfigurationAccessor configurationAccessor)
            : base(configurationAccessor, SectionName, false)
        {
        }

        public IEnumerable<MappingsElement> MappingsElements
        {
            get
            {
                if (IsSectionDefined && Section.Mappings.ElementInformation.IsPresent)
                {
                    yield return Section.Mappings;
                }
            }
        }

        public IEnumerable<ParametersElement> ParametersElements
        {
            get
            {
                if (IsSectionDefined && Section.Parameters.ElementInformation.IsPresent)
                {
                    yield return Section.Parameters;
                }
            }
        }
    }
}
