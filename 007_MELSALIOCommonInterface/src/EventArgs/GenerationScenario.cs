/*
 * Two generation modes. FlatGeneration is 0 and so is the default value.
 */
namespace MELSALIO.Common.Interface.EventArgs
{
    public enum GenerationScenario
    {
        FlatGeneration = 0,
        TopologicGeneration = 1
    }
}
