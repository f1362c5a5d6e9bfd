/*
 * Lets a second application instance bring an already running one to the front. ActivateSingleton
 * broadcasts a registered WM_SHOWME message to every top-level window. Configure installs
 * WindowProc on a window's HwndSource, but only when the SingleInstance workbench setting is on.
 * The hook then restores a minimized window and briefly sets Topmost to pull it forward.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

using ALVATRO.ToolPattern;

namespace ALVATRO.Workbench {
    /// <summary>
    /// Represents a helper class to manage window activation.
    /// </summary>
    public static class ActivatableManager {

        /// <summary>
        /// 0xFFFF is the Win32 broadcast handle, so PostMessage targets all top-level windows.
        /// </summary>
        private const int HWND_BROADCAST = ushort.MaxValue;

        /// <summary>
        /// Registering the same string returns the same message id in every process, so the
        /// broadcasting instance and the hooked window agree on it.
        /// </summary>
        private static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");

        [DllImport("user32")]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        private static extern int RegisterWindowMessage(string message);

        /// <summary>
        /// Configure the window.
        /// </summary>
        /// <param name="window">The window.</param>
        public static void Configure(Window window) {
            Requires.NotNull(window, nameof(window));

            if (AppSettings.Current.Workbench.SingleInstance) {
                // hook window messages
                if (PresentationSource.FromVisual(window) is HwndSource source) {
                    source.AddHook(WindowProc);
                }
                // or wait for window creation
                else {
                    // Before the window handle exists there is no HwndSource to hook, so hooking
                    // waits until the source is created.
                    window.SourceInitialized += OnSourceInitialized;
                }
            }
        }

        private static void OnSourceInitialized(object sender, EventArgs e) {
            if (sender is Window window) {
                // Removing the handler makes it run once per window.
                window.SourceInitialized -= OnSourceInitialized;
                // hook window messages
                if (PresentationSource.FromVisual(window) is HwndSource source) {
                    source.AddHook(WindowProc);
                }
            }
        }

        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr param1, IntPtr param2, ref bool handled) {
            if (msg == WM_SHOWME) {
                // The HwndSource is looked up from the receiving handle, so each hooked window
                // restores only itself.
                if (HwndSource.FromHwnd(hwnd).RootVisual is Window window) {
                    if (window.WindowState == WindowState.Minimized) {
                        window.WindowState = WindowState.Normal;
                    }
                    // get focus (toggle always on top)
                    window.Topmost = true;
                    window.Dispatcher.Invoke(() => {});
                    // Clearing Topmost right away leaves the window in front without pinning it
                    // above other windows.
                    window.Topmost = false;
                }
            }
            // handled stays false, so other hooks and default processing still see every message,
            // WM_SHOWME included.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Notifies other application instances to activate themselves.
        /// </summary>
        public static void ActivateSingleton() {
            PostMessage((IntPtr) HWND_BROADCAST, WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
