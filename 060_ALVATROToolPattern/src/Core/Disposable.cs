using System;

namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Disposes objects that may or may not be disposable.
    /// </summary>
    public static class Disposable
    {
        /// <summary>
        /// Disposes <paramref name="instance"/> when it is an <see cref="IDisposable"/>; does nothing otherwise.
        /// </summary>
        public static void Dispose(object instance)
        {
            IDisposable disposable = instance as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
