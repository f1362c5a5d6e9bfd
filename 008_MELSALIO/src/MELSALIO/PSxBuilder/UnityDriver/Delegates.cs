/*
 * Callback signatures: one takes no arguments, the other takes a bool that defaults to false.
 */
using System.Runtime.CompilerServices;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    public delegate void CallBackFunction();

    public delegate void UnityFrameClosedByUserHandler(bool sendEvent = false);
}
