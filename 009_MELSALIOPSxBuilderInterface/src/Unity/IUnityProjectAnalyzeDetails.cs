/*
 * The outcome of a project analysis: a state plus the events raised.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.External;

namespace MELSALIO.PSxBuilder.Interface.Unity
{
    public interface IUnityProjectAnalyzeDetails
    {
        PROJECT_ANALYZE_STATE State { get; set; }
        List<IBuilderEvent> Events { get; set; }
    }

    /// <summary>
    /// PROJECT_NOT_ANALYZED is 0, so an unset State reads as not analyzed.
    /// </summary>
    public enum PROJECT_ANALYZE_STATE
    {
        PROJECT_NOT_ANALYZED,
        PROJECT_ANALYZE_PASSED,
        PROJECT_ANALYZE_FAILED
    }
}
