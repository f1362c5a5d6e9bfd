namespace ALVATRO.Workbench.Shell
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;

    using ALVATRO.ToolPattern;

    /// <summary>
    /// Helpers over the monitor a window lies on: its work area and DPI, maximizing within the work area,
    /// and the close entry of the window menu.
    /// </summary>
    public static class MonitorManager
    {
        private const int WM_GETMINMAXINFO = 0x0024;
        private const int MONITOR_DEFAULTTONEAREST = 0x00000002;
        private const int MDT_EFFECTIVE_DPI = 0;
        private const int SC_CLOSE = 0xF060;
        private const int MF_BYCOMMAND = 0x00000000;
        private const int MF_ENABLED = 0x00000000;
        private const int MF_GRAYED = 0x00000001;

        /// <summary>
        /// A rectangle in screen pixels.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// The monitor rectangle and work area of a monitor; Size is 0 when they could not be read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MONITORINFO
        {
            public int Size;
            public RECT Monitor;
            public RECT WorkArea;
            public int Flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO
        {
            public POINT Reserved;
            public POINT MaxSize;
            public POINT MaxPosition;
            public POINT MinTrackSize;
            public POINT MaxTrackSize;
        }

        [DllImport("user32")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

        [DllImport("user32", EntryPoint = "GetMonitorInfoW")]
        private static extern bool GetMonitorInfo(IntPtr monitor, ref MONITORINFO info);

        [DllImport("shcore")]
        private static extern int GetDpiForMonitor(IntPtr monitor, int dpiType, out uint dpiX, out uint dpiY);

        [DllImport("user32")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, bool revert);

        [DllImport("user32")]
        private static extern int EnableMenuItem(IntPtr menu, int item, int enable);

        /// <summary>
        /// Keeps a maximized window within the work area of its monitor (a window drawn without the system
        /// frame would otherwise cover the task bar).
        /// </summary>
        /// <param name="window">The window.</param>
        public static void Configure(Window window)
        {
            Requires.NotNull(window, nameof(window));

            if (PresentationSource.FromVisual(window) is HwndSource source)
            {
                source.AddHook(WindowProc);
            }
            else
            {
                window.SourceInitialized += OnSourceInitialized;
            }
        }

        private static void OnSourceInitialized(object sender, EventArgs e)
        {
            if (sender is Window window)
            {
                window.SourceInitialized -= OnSourceInitialized;
                if (PresentationSource.FromVisual(window) is HwndSource source)
                {
                    source.AddHook(WindowProc);
                }
            }
        }

        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr param1, IntPtr param2, ref bool handled)
        {
            if (msg == WM_GETMINMAXINFO)
            {
                MONITORINFO monitorInfo = GetMonitorInfo(hwnd);
                if (monitorInfo.Size > 0)
                {
                    MINMAXINFO minMax = (MINMAXINFO)Marshal.PtrToStructure(param2, typeof(MINMAXINFO));
                    minMax.MaxPosition.X = monitorInfo.WorkArea.Left - monitorInfo.Monitor.Left;
                    minMax.MaxPosition.Y = monitorInfo.WorkArea.Top - monitorInfo.Monitor.Top;
                    minMax.MaxSize.X = monitorInfo.WorkArea.Right - monitorInfo.WorkArea.Left;
                    minMax.MaxSize.Y = monitorInfo.WorkArea.Bottom - monitorInfo.WorkArea.Top;
                    Marshal.StructureToPtr(minMax, param2, true);
                }
            }
            // Left unhandled, so the default procedure completes the other limits.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Gets the monitor information of the monitor nearest to the window.
        /// </summary>
        public static MONITORINFO GetMonitorInfo(Window window)
        {
            Requires.NotNull(window, nameof(window));
            return GetMonitorInfo(new WindowInteropHelper(window).Handle);
        }

        private static MONITORINFO GetMonitorInfo(IntPtr hwnd)
        {
            var info = new MONITORINFO { Size = Marshal.SizeOf(typeof(MONITORINFO)) };
            IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
            if (monitor == IntPtr.Zero || !GetMonitorInfo(monitor, ref info))
            {
                return default(MONITORINFO);
            }
            return info;
        }

        /// <summary>
        /// Gets the scale of the monitor nearest to the window against 96 DPI (1.5 at 144 DPI); where the
        /// system cannot tell the monitor's DPI, the scale the window is drawn with.
        /// </summary>
        public static void GetDpiForMonitor(Window window, out double dpiX, out double dpiY)
        {
            Requires.NotNull(window, nameof(window));

            IntPtr monitor = MonitorFromWindow(new WindowInteropHelper(window).Handle, MONITOR_DEFAULTTONEAREST);
            try
            {
                if (monitor != IntPtr.Zero && GetDpiForMonitor(monitor, MDT_EFFECTIVE_DPI, out uint x, out uint y) == 0)
                {
                    dpiX = x / 96.0;
                    dpiY = y / 96.0;
                    return;
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }

            PresentationSource source = PresentationSource.FromVisual(window);
            Matrix transform = (source != null && source.CompositionTarget != null) ? source.CompositionTarget.TransformToDevice : Matrix.Identity;
            dpiX = transform.M11;
            dpiY = transform.M22;
        }

        /// <summary>
        /// Enables or greys the close entry of the window menu.
        /// </summary>
        public static void EnableContextMenuCloseButton(Window window, bool enable)
        {
            Requires.NotNull(window, nameof(window));

            IntPtr menu = GetSystemMenu(new WindowInteropHelper(window).Handle, false);
            if (menu != IntPtr.Zero)
            {
                EnableMenuItem(menu, SC_CLOSE, MF_BYCOMMAND | (enable ? MF_ENABLED : MF_GRAYED));
            }
        }
    }
}
