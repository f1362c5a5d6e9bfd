/*
 * Access modes for GetDtmCatalog; each maps one-to-one to a runtime DataAccessModeEnum value.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [Guid("67333142-62AB-4a35-922A-D0E463AA662E")]
    public enum UnityDataAccessModeEnum
    {
        read,
        readwrite,
        exclusive
    }
}
