/*
 * Holds the outcome of a project analysis as a PROJECT_ANALYZE_STATE together with the builder
 * events it produced.
 */
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Unity
{
    public interface IUnityProjectAnalyzeDetails
    {
        PROJECT_ANALYZE_STATE State { get; set; }
        List<IBuilderEvent> Events  { get; set; }
    }
}
