/*
 * Event arguments naming the GenerationScenario a generation runs with.
 */
namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IGenerationScenarioEventArgs : IEventArgs
    {
        GenerationScenario Scenario { get; set; }
    }
}
