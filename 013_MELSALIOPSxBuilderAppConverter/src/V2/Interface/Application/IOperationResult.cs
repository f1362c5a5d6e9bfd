/*
 * Carries an operation's outcome as a success flag and a list of issue events; AddEvent takes an
 * issue text whose event type defaults to EventType.Error.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application
{
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;

    public interface IOperationResult
    {
        bool IsOperationSuccessful { get; set; }
        List<IEvent> IssueList { get; set; }

        void Raise();

        void AddEvent(string issue, EventType eventType = EventType.Error);
    }
}
