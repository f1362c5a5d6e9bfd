/*
 * Event arguments carrying a screen name as a settable string.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/
    public interface IScreenChangedEventArgs : IEventArgs
    {
        string ScreenName { get; set; }
    }
    /*************************************************/
}
