/*
 * Context handed to OnEventDelegate handlers, exposing a getter-only IsRaised flag.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IEventContextEventArgs : IEventArgs
    {
        bool IsRaised { get; }
    }

    /*************************************************/
}
