/*
 * Event arguments carrying a settable GenerationScenario, either flat or topologic generation.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/
    public interface IGenerationScenarioEventArgs : IEventArgs
    {
        GenerationScenario Scenario { get; set; }
    }
    /*************************************************/
}
