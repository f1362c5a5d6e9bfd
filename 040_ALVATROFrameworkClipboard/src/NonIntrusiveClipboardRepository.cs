/*
 * Keeps a ClipboardData bag on the Windows system clipboard under a private format named after
 * this type. Every other format already on the clipboard is copied along on each write, so outside
 * content survives. All public operations are routed to the UI dispatcher captured at
 * construction, and each clipboard call is retried on COMException. Once the shell root window has
 * loaded, its handle joins the clipboard viewer chain. On each draw-clipboard message, DataChanged
 * reports the stored bag's ChangedKey and the message is passed down the chain.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using ALVATRO.ToolPattern.Clipboard;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Shell;
using System.Windows.Threading;
using System.Collections.Generic;

namespace ALVATRO.Framework.Clipboard
{
    public class NonIntrusiveClipboardRepository : IClipboardRepository
    {
        /// <summary>
        /// These are the Windows WM_DRAWCLIPBOARD and WM_CHANGECBCHAIN message ids, which are sent
        /// to members of the clipboard viewer chain.
        /// </summary>
        private const int DrawClipboardMessageId = 0x0308;
        private const int ChangeClipboardChainMessageId = 0x030D;
        /// <summary>
        /// The full type name doubles as the private clipboard format, so only code that reads this
        /// same format name sees the bag.
        /// </summary>
        private static readonly string formatName = typeof(NonIntrusiveClipboardRepository).FullName;
        private readonly Dispatcher dispatcher;

        private Window window;
        /// <summary>
        /// The next window in the viewer chain: messages are forwarded to it, and it is replaced
        /// when Windows reports that this window is leaving the chain.
        /// </summary>
        private IntPtr nextClipboardViewer = IntPtr.Zero;

        public event EventHandler<ClipboardDataChangedEventArgs> DataChanged;

        public NonIntrusiveClipboardRepository(IShell shell)
        {
            // With no shell or no root window, no viewer is registered and DataChanged never
            // fires, but the data operations still run through the dispatcher.
            if (shell != null && shell.Root != null)
            {
                Window root = shell.Root;
                if (root.CheckAccess())
                {
                    Initialize(root);
                }
                else
                {
                    // Window members must be used on the window's own thread, so setup is
                    // marshalled there and waited on.
                    root.Dispatcher.Invoke(new Action<Window>(Initialize), root);
                }
            }
            dispatcher = UIDispatcher.Current;
        }

        private void Initialize(Window shellRoot)
        {
            // A native handle is needed for the viewer chain, so setup waits for Loaded if the
            // root window has not loaded yet.
            if (shellRoot.IsLoaded)
            {
                InitializeHwndSource(shellRoot);
            }
            else
            {
                shellRoot.Loaded += OnShellRootLoaded;
            }
        }

        private void InitializeHwndSource(Window shellRoot)
        {
            window = new Window
            {
                Left = -10.0,
                Top = -10.0,
                Width = 0.0,
                Height = 0.0,
                Owner = shellRoot,
                ShowInTaskbar = false,
                WindowStyle = WindowStyle.None,
                Focusable = false,
                Opacity = 0.0,
                ShowActivated = false,
                Visibility = Visibility.Collapsed,
                Title = "ALVATRO Clipboard Message Receiver"
            };
            // Showing and then hiding the owned helper window creates its native handle without
            // leaving it visible.
            window.Show();
            window.Hide();
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(shellRoot);
            // The hook is attached to the shell root's own handle, which is the same handle
            // registered as a viewer below.
            var source = HwndSource.FromHwnd(windowInteropHelper.Handle);
            source.AddHook(WndProc);
            // SetClipboardViewer returns the previous first viewer, which becomes the next link
            // that this window forwards to.
            nextClipboardViewer = (IntPtr)SetClipboardViewer((int)source.Handle);
            // On close, the root leaves the chain by linking its next viewer in its place, and
            // then stops handling messages.
            shellRoot.Closed += (s, e) =>
            {
                ChangeClipboardChain(source.Handle, nextClipboardViewer);
                source.RemoveHook(WndProc);
            };
        }

        private void OnShellRootLoaded(object sender, RoutedEventArgs e)
        {
            Window shellRoot = sender as Window;
            shellRoot.Loaded -= OnShellRootLoaded;
            InitializeHwndSource(shellRoot);
        }

        public bool Contains(string key)
        {
            if (dispatcher.CheckAccess())
            {
                // When called from another thread, each public method re-invokes itself
                // synchronously through the dispatcher, so this branch then runs on the dispatcher
                // thread.
                return GetClipboardData().Contains(key);   
            }
            return (bool)dispatcher.Invoke(new Func<string, bool>(Contains), key);
        }

        public object Get(string key)
        {
            if (dispatcher.CheckAccess())
            {
                // Returns null for a missing key, and also when no bag is on the clipboard,
                // because a fresh empty bag is read instead.
                return GetClipboardData()[key];
            }
            return dispatcher.Invoke(new Func<string, object>(Get), key);
        }

        public object GetPublic(string format)
        {
            if (dispatcher.CheckAccess())
            {
                return PerformSystemClipboardOperation(() => System.Windows.Clipboard.GetData(format));
            }
            return dispatcher.Invoke(new Func<string, object>(GetPublic), format);
        }

        public void Insert(string key, object data)
        {
            if (dispatcher.CheckAccess())
            {
                // The whole bag is read, changed and written back; the write also sets ChangedKey
                // to this key, which the draw-clipboard handler then reports.
                var clipboardData = GetClipboardData();
                clipboardData[key] = data;
                SaveData(clipboardData);
            }
            else
            {
                dispatcher.Invoke(new Action<string, object>(Insert), key, data);
            }
        }

        public void InsertPublic(string format, object data)
        {
            if (dispatcher.CheckAccess())
            {
                var dataObject = PerformSystemClipboardOperation(()=> System.Windows.Clipboard.GetDataObject());
                // All existing formats except the target are copied into a new object, so setting
                // the target replaces only that one format.
                var newData = CopyDataObject(dataObject, format);
                newData.SetData(format, data);
                // Passing true keeps the data on the clipboard after the application exits.
                PerformSystemClipboardOperation(()=> System.Windows.Clipboard.SetDataObject(newData, true));
            }
            else
            {
                dispatcher.Invoke(new Action<string, object>(InsertPublic), format, data);
            }
        }

        public void Remove(string key)
        {
            if (dispatcher.CheckAccess())
            {
                var clipboardData = GetClipboardData();
                // Removing an entry leaves ChangedKey holding the last written key, so the change
                // notification after a remove still reports that key.
                clipboardData.Remove(key);
                SaveData(clipboardData);
            }
            else
            {
                dispatcher.Invoke(new Action<string>(Remove), key);
            }
        }

        public void RemovePublic(string format)
        {
            if (dispatcher.CheckAccess())
            {
                var dataObject = PerformSystemClipboardOperation(() => System.Windows.Clipboard.GetDataObject());
                // Writing back a copy that excludes the format drops only that format from the
                // clipboard.
                var newData = CopyDataObject(dataObject, format);
                PerformSystemClipboardOperation(()=>System.Windows.Clipboard.SetDataObject(newData, true));
            }
            else
            {
                dispatcher.Invoke(new Action<string>(RemovePublic), format);
            }
        }

        public void Clear()
        {
            if (dispatcher.CheckAccess())
            {
                // Null makes SaveData write back every other format without the bag, which removes
                // all private entries at once.
                SaveData(null);
            }
            else
            {
                dispatcher.Invoke(new Action(Clear));
            }
        }

        private ClipboardData GetClipboardData()
        {
            // A missing private format yields a new empty bag, and later writes add to it.
            object data = PerformSystemClipboardOperation(() => System.Windows.Clipboard.GetData(formatName));
            if (data != null)
            {
                return (ClipboardData)data;
            }
            return new ClipboardData();
        }

        private void SaveData(ClipboardData data)
        {
            var dataObject = PerformSystemClipboardOperation(() => System.Windows.Clipboard.GetDataObject());
            IDataObject newData = CopyDataObject(dataObject, formatName);
            if (data != null)
            {
                newData.SetData(formatName, data);
            }
            PerformSystemClipboardOperation(()=>System.Windows.Clipboard.SetDataObject(newData, true));
        }

        private IDataObject CopyDataObject(IDataObject oldData, string excluded)
        {
            IDataObject newData = new DataObject();
            if (oldData != null)
            {
                // Formats whose data reads back as null are skipped rather than stored empty.
                foreach (var format in oldData.GetFormats().Where(f => f != excluded))
                {
                    var value = oldData.GetData(format);
                    if (value != null)
                    {
                        newData.SetData(format, value);
                    }
                }
            }
            return newData;
        }

        [DllImport("User32.dll")]
        private static extern int SetClipboardViewer(int hwnd);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern bool ChangeClipboardChain(IntPtr hwndRemove, IntPtr hwndNewNext);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hwnd, int message, IntPtr wparam, IntPtr lparam);

        /// <summary>
        /// The message hook on the root window never sets handled, so the window's own processing
        /// of each message continues.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int message, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            if (message == DrawClipboardMessageId)
            {
                if (DataChanged != null)
                {
                    ClipboardData data;
                    try
                    {
                        // If the retries inside GetClipboardData run out while another process
                        // holds the clipboard, an empty bag is used. The event then carries an
                        // empty key, which the publisher ignores.
                        data = GetClipboardData();
                    }
                    catch (COMException)
                    {
                        data = new ClipboardData();
                    }
                    DataChanged(this, new ClipboardDataChangedEventArgs(data.ChangedKey));
                }
                // Forwarding the message keeps the later viewers in the chain informed.
                SendMessage(nextClipboardViewer, message, wparam, lparam);
            }
            else if (message == ChangeClipboardChainMessageId)
            {
                // If the leaving window is this window's next link, the chain is relinked past it;
                // otherwise the notice is passed on so the right member can relink.
                if (wparam == nextClipboardViewer)
                {
                    nextClipboardViewer = lparam;
                }
                else
                {
                    SendMessage(nextClipboardViewer, message, wparam, lparam);
                }
            }
            return IntPtr.Zero;
        }

        private void PerformSystemClipboardOperation(Action operation)
        {
            // Wraps the action as a function returning null, so both forms share one retry loop.
            PerformSystemClipboardOperation<object>(() => { operation(); return null; });
        }

        private T PerformSystemClipboardOperation<T>(Func<T> operation)
        {
            // There are up to ten tries, 50 ms apart. If the clipboard stays locked, nine failures
            // sleep about 450 ms in total and the tenth failure is rethrown.
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    return operation();
                }
                catch (COMException)
                {
                    if (i == 9)
                    {
                        throw;
                    }
                    Thread.Sleep(50);
                    continue;
                }
            }
            return default(T);
        }
    }
}
