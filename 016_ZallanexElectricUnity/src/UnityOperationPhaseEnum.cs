/*
 * Operation phases for user information, numbered from 1, so engineering=1 and service=5.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [Guid("C4E3C408-08E4-4e8a-970F-F72AD4862E6A")]
    public enum UnityOperationPhaseEnum
    {
        engineering = 1,
        commissioning,
        runtime,
        notSupported,
        service,
    }
}
