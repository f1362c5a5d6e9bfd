/*
 * COM interface bound by type identity with one dispatch call, IsAlive, returning a short.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UnityProBroker
{
    [CompilerGenerated]
    [TypeIdentifier]
    [Guid("44E3A703-D9AD-11D5-86A7-00062999CA47")]
    [ComImport]
    public interface IHealthServerGen
    {
        [DispId(1)]
        short IsAlive();
    }
}
