/*
 * Two generation modes, flat or topologic, with FlatGeneration as the zero default.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/
    public enum GenerationScenario
    {
        FlatGeneration,
        TopologicGeneration
    }
    /*************************************************/
}
