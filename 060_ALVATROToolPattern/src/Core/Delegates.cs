/*
 * Wraps a Func<T> as a Func<TResult> when T derives from TResult; the wrapper calls the original
 * each time.
 */
using System;

namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Conversions between delegate types.
    /// </summary>
    public static class Delegates
    {
        public static Func<TResult> Convert<T, TResult>(Func<T> function)
            where T : TResult
        {
            Requires.NotNull(function, "function");
            return () => function();
        }
    }
}
