using System;
using System.Windows.Input;
using ALVATRO.ToolPattern.Presentation;

namespace ALVATRO.Workbench.Hosting
{
    /// <summary>
    /// Shows the wait cursor over the whole application while a licence check runs; callable from any thread (the
    /// cursor is set on the UI thread).
    /// </summary>
    internal static class CursorHelper
    {
        internal static void SetWait()
        {
            Set(Cursors.Wait);
        }

        internal static void Reset()
        {
            Set(null);
        }

        private static void Set(Cursor cursor)
        {
            if (UIDispatcher.Current == null || UIDispatcher.Current.CheckAccess())
            {
                Mouse.OverrideCursor = cursor;
            }
            else
            {
                UIDispatcher.Current.BeginInvoke(new Action<Cursor>(Set), cursor);
            }
        }
    }
}
