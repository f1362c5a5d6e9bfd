using System;
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    /// <summary>
    /// The user information the runtime frame wrapper accepts: the wrapper's user information, disposable.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("359AF4F7-E1F1-4BF1-80C9-0D1AA60B36B0")]
    public interface IUnityUserInformationInstance : IUnityUserInformationWrapper, IDisposable
    {
    }
}
