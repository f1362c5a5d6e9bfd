/*
 * Keeps a window from being activated when the user clicks an element marked as not focusable.
 * Configure hooks WindowProc into the window's HwndSource, and waits for SourceInitialized if no
 * source exists yet. The hook answers WM_MOUSEACTIVATE by checking the element directly under the
 * mouse.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace ALVATRO.Workbench {
    /// <summary>
    /// Represents a helper class to manage focus on top of window activation.
    /// </summary>
    public static class FocusableManager {

        private const int WM_MOUSEACTIVATE = 0x0021;
        /// <summary>
        /// Returning this for WM_MOUSEACTIVATE tells Windows not to activate the window while still
        /// delivering the click.
        /// </summary>
        private const int MA_NOACTIVATE = 3;

        /// <summary>
        /// Configure the window.
        /// </summary>
        /// <param name="window">The window.</param>
        public static void Configure(Window window) {
            Requires.NotNull(window, nameof(window));

            // hook window messages
            if (PresentationSource.FromVisual(window) is HwndSource source) {
                source.AddHook(WindowProc);
            }
            // or wait for window creation
            else {
                window.SourceInitialized += OnSourceInitialized;
            }
        }

        private static void OnSourceInitialized(object sender, EventArgs e) {
            if (sender is Window window) {
                window.SourceInitialized -= OnSourceInitialized;
                // hook window messages
                if (PresentationSource.FromVisual(window) is HwndSource source) {
                    source.AddHook(WindowProc);
                }
            }
        }

        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr param1, IntPtr param2, ref bool handled) {
            if (msg == WM_MOUSEACTIVATE) {
                // If there is no element under the mouse, or it is not a UIElement, the message
                // falls through and the window activates as usual.
                if (Mouse.DirectlyOver is UIElement element && !ShellWindow.GetFocusable(element)) {
                    // Setting handled makes the returned value the answer to the message instead
                    // of default processing.
                    handled = true;
                    return new IntPtr(MA_NOACTIVATE);
                }
            }
            return IntPtr.Zero;
        }
    }
}
