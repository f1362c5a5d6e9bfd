namespace ALVATRO.GraphicalToolbox.Utils
{
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Mouse position tests that also hold during a drag and drop operation, while WPF does not
    /// update its own mouse position.
    /// </summary>
    public static class MouseUtilities
    {
        /// <summary>
        /// Determines whether the cursor is over the bounds of <paramref name="element"/>.
        /// </summary>
        public static bool IsMouseOver(FrameworkElement element)
        {
            if (element == null || PresentationSource.FromVisual(element) == null)
            {
                return false;
            }

            Point position = GetCursorPosition(element);
            return position.X >= 0 && position.Y >= 0 && position.X <= element.ActualWidth && position.Y <= element.ActualHeight;
        }

        /// <summary>
        /// Gets the cursor position relative to <paramref name="relativeTo"/>, read from the
        /// system cursor.
        /// </summary>
        private static Point GetCursorPosition(Visual relativeTo)
        {
            NativePoint point;
            GetCursorPos(out point);
            return relativeTo.PointFromScreen(new Point(point.X, point.Y));
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out NativePoint point);

        [StructLayout(LayoutKind.Sequential)]
        private struct NativePoint
        {
            public int X;
            public int Y;
        }
    }
}
