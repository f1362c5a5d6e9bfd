/*
 * Declares the dual COM callback a client implements to receive log messages.
 * CreateUnitytLogEventListenerInterface wraps it into the listener handle that the runtime frame
 * receives.
 */
using System;
using System.Runtime.InteropServices;
using OEMFDTContainer.Runtime;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("42268617-2DCF-48e1-A86A-9FE4AA9EB62B")]
    public interface IUnityLogEventListenerWrapper
    {
        [DispId(1)]
        void LogEvent(UnityLogEventTypeEnum eventType, string eventSource, string message);

        [DispId(2)]
        void LogEvent_2(UnityLogEventTypeEnum eventType, string eventSource, string message, string parameters);
    }
}
