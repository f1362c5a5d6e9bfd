/*
 * Exposes the mapping elements and parameter elements that make up a parameters configuration.
 */
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Parameters.Configuration
{
    public interface IParametersConfiguration
    {
        IEnumerable<MappingsElement> MappingsElements { get; }

        IEnumerable<ParametersElement> ParametersElements { get; }
    }
}
