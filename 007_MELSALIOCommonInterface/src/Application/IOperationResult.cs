/*
 * Carries an operation's outcome as a success flag plus the events recorded as issues.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.Event;

namespace MELSALIO.Common.Interface.Application
{
    public interface IOperationResult
    {
        bool IsOperationSuccessful { get; set; }
        List<IEvent> IssueList { get; set; }

        void Raise();

        /// <summary>
        /// Without a type argument, the issue is recorded as EventType.Error.
        /// </summary>
        void AddEvent(string issue, EventType eventType = EventType.Error);
    }
}
