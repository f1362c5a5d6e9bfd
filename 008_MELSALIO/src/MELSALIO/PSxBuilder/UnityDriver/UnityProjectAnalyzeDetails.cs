/*
 * Holds the outcome of a project analysis as a state value and a list of builder events, both
 * readable and writable by any caller.
 */
using MELSALIO.PSxBuilder.Interface.External;
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.Common.Utilities;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    internal class UnityProjectAnalyzeDetails : IUnityProjectAnalyzeDetails
    {
        PROJECT_ANALYZE_STATE _State;
        List<IBuilderEvent> _EventList;


        public UnityProjectAnalyzeDetails()
        {
            // Events starts as an empty list, so it is non-null until a caller assigns another
            // value through the setter, which accepts any list including null.
            _EventList = new List<IBuilderEvent>();
        }

        public PROJECT_ANALYZE_STATE State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
            }
        }

        public List<IBuilderEvent> Events
        {
            get
            {
                return _EventList;
            }
            set
            {
                _EventList = value;
            }
        }
    }
}
