/*
 * Reads the STARTUPINFO the process was launched with and reports the requested initial window
 * state as a ProcessWindowStyle. The static constructor fills the private info record once through
 * GetStartupInfoW. WindowStyle translates its flags and showWindow fields on each read.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ALVATRO.Workbench {

    /// <summary>
    /// Represents the process startup info.
    /// </summary>
    public static class StartupInfo {

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void GetStartupInfoW(IntPtr startupInfoPtr);

        /// <summary>
        /// Gets the window style.
        /// </summary>
        public static ProcessWindowStyle WindowStyle {
            get {
                // showWindow counts only when STARTF_USESHOWWINDOW is set; without it no
                // particular state was requested.
                if ((info.flags & STARTF_USESHOWWINDOW) == 0) {
                    return ProcessWindowStyle.Normal;
                }
                // For example, flags 0x01 with showWindow 7 yields Minimized, and any value not
                // listed here falls through to Normal.
                switch (info.showWindow) {
                    case SW_HIDE:
                        return ProcessWindowStyle.Hidden;
                    case SW_SHOWNORMAL:
                        return ProcessWindowStyle.Normal;
                    case SW_SHOWMINIMIZED:
                    case SW_MINIMIZE:
                    case SW_SHOWMINNOACTIVE:
                    case SW_FORCEMINIMIZE:
                        return ProcessWindowStyle.Minimized;
                    case SW_SHOWMAXIMIZED:
                        return ProcessWindowStyle.Maximized;
                }
                return ProcessWindowStyle.Normal;
            }
        }

        /// <summary>
        /// These values match the Win32 STARTF_ and SW_ constants of the same names.
        /// </summary>
        private const uint STARTF_USESHOWWINDOW = 0x01;
        private const UInt16 SW_HIDE = 0;
        private const UInt16 SW_SHOWNORMAL = 1;
        private const UInt16 SW_SHOWMINIMIZED = 2;
        private const UInt16 SW_SHOWMAXIMIZED = 3;
        private const UInt16 SW_MINIMIZE = 6;
        private const UInt16 SW_SHOWMINNOACTIVE = 7;
        private const UInt16 SW_FORCEMINIMIZE = 11;

        private static readonly STARTUPINFO info;

        /// <summary>
        /// Field order and sizes follow the Win32 STARTUPINFOW layout so that sequential marshaling
        /// lines up. It is a class so that PtrToStructure can fill the existing info instance.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class STARTUPINFO {

            public readonly uint cb;
            private readonly IntPtr reserved;
            [MarshalAs(UnmanagedType.LPWStr)]
            public readonly string desktop;
            [MarshalAs(UnmanagedType.LPWStr)]
            public readonly string title;
            public readonly uint positionX;
            public readonly uint positionY;
            public readonly uint sizeX;
            public readonly uint sizeY;
            public readonly uint countCharsX;
            public readonly uint countCharsY;
            public readonly uint fillAttribute;
            public readonly uint flags;
            /// <summary>
            /// showWindow and reserved2 are 16-bit fields in the native struct, which is why they
            /// are marshaled as U2.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public readonly ushort showWindow;
            [MarshalAs(UnmanagedType.U2)]
            public readonly ushort reserved2;
            private readonly IntPtr reserved3;
            public readonly IntPtr standardInput;
            public readonly IntPtr standardOutput;
            public readonly IntPtr standardError;
        }

        /// <summary>
        /// Runs once, before WindowStyle is first read.
        /// </summary>
        static StartupInfo() {
            info = new STARTUPINFO();
            // The native call writes into an unmanaged block sized from the managed layout. The
            // result is then copied back into info and the block is freed.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(STARTUPINFO)));
            Marshal.StructureToPtr(info, ptr, false);
            GetStartupInfoW(ptr);
            Marshal.PtrToStructure(ptr, info);
            Marshal.FreeHGlobal(ptr);
        }
    }
}
