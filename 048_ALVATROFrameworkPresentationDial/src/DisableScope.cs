/*
 * Provides a using-block that disables a window for its duration when an overlay is requested, and
 * does nothing otherwise. Create returns the shared no-op instance unless disabling applies, and a
 * disabled window is re-enabled on Dispose.
 */
using System;
using System.Windows;

namespace ALVATRO.Framework.Presentation.Dialogs
{
    internal class DisableScope : IDisposable
    {
        private static readonly DisableScope instance = new DisableScope();

        private DisableScope()
        {
        }

        public virtual void Dispose()
        {
        }

        internal static DisableScope Create(Window window, Boolean overlay)
        {
            // An already disabled window is left to whoever disabled it. A nested overlay gets the
            // no-op scope, so only the outer scope re-enables the window.
            if (overlay && window != null && window.IsEnabled)
            {
                return new WindowDisableScope(window);
            }

            return instance;
        }

        private class WindowDisableScope : DisableScope
        {
            private readonly Window window;

            internal WindowDisableScope(Window window)
            {
                this.window = window;
                this.window.IsEnabled = false;
            }

            public override void Dispose()
            {
                window.IsEnabled = true;
            }
        }
    }
}
