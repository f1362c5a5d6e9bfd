/*
 * Log severity types for LogEvent callbacks, numbered from 1, so fdtInfo=1, info=2 and intern=6.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [Guid("D9897C38-D74F-4a0f-AD5F-1ECB1DC1223E")]
    public enum UnityLogEventTypeEnum
    {
        fdtInfo = 1,
        info = 2,
        warning,
        error,
        exception,
        intern
    }
}
