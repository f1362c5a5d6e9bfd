/*
 * Shows a blocking message box on the UI thread and returns the button result. ShowDialog builds a
 * MessageDialogWindow from its arguments, sets the active window as its owner, and optionally
 * disables the shell root as an overlay while it is open. It reads the result after the window
 * closes. Calls from other threads are marshalled to the UI dispatcher, and the localized overload
 * converts its texts before delegating to the string overload.
 */
using System;
using System.Windows;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace ALVATRO.Framework.Presentation.Dialogs
{
    public class MessageDialog : IMessageDialog
    {
        private readonly IShell shell;

        private readonly IShow show;

        /// <summary>
        /// Lets the show step be replaced; the public constructor passes Show, which calls
        /// ShowDialog.
        /// </summary>
        internal MessageDialog(IShell shell, IShow show)
        {
            Requires.NotNull(shell, "shell");
            Requires.NotNull(show, "show");

            this.shell = shell;

            this.show = show;
        }

        public MessageDialog(IShell shell)
            : this(shell, new Show())
        {
        }

        public MessageDialogResult ShowDialog(string message, string caption = null, string title = null, MessageDialogButton button = MessageDialogButton.OK, MessageDialogImage icon = MessageDialogImage.Information, MessageDialogResult defaultResult = MessageDialogResult.None, MessageDialogDefaultButton defaultButton = MessageDialogDefaultButton.Button1, double? width = null, double? height = null, bool resizable = false, bool overlay = false)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                message = message ?? String.Empty;
                caption = caption ?? String.Empty;
                title = title ?? String.Empty;

                var dialog = new MessageDialogWindow();
                // Result starts as defaultResult and stays that way if the window closes without
                // an action, for example through DialogClose.
                dialog.Result = defaultResult;
                dialog.Image = icon;
                dialog.Buttons = button;
                dialog.Message = message;
                dialog.Title = title;
                dialog.Caption = caption;
                dialog.DefaultButton = defaultButton;
                // Active returns the active application window, or the shell root when none is
                // active.
                dialog.Owner = Active(shell.Root);
                dialog.ResizeMode = resizable ? ResizeMode.CanResize : ResizeMode.NoResize;

                if (width.HasValue)
                {
                    dialog.Width = width.Value;
                }

                // Without a height, the window sizes its height to its content while keeping the
                // given or default width.
                if (height.HasValue)
                {
                    dialog.Height = height.Value;
                }
                else
                {
                    dialog.SizeToContent = SizeToContent.Height;
                }

                // show.Dialog blocks until the window closes, so with overlay set the root stays
                // disabled for the dialog's whole lifetime.
                using (DisableScope.Create(shell.Root, overlay))
                {
                    show.Dialog(dialog);
                }

                return dialog.Result;
            }
            else
            {
                // The cast selects the string overload as a delegate. All eleven arguments are
                // passed in order, and the boxed result is unboxed.
                return (MessageDialogResult)UIDispatcher.Current.Invoke((Func<String, String, String, MessageDialogButton, MessageDialogImage, MessageDialogResult, MessageDialogDefaultButton, Double?, Double?, Boolean, Boolean, MessageDialogResult>)ShowDialog, message, caption, title, button, icon, defaultResult, defaultButton, width, height, resizable, overlay);
            }
        }

        /// <summary>
        /// Only message must be non-null. A missing caption or title, or one whose Data is null,
        /// converts to null and then becomes an empty string.
        /// </summary>
        public MessageDialogResult ShowDialog(ILocalizedData message, ILocalizedData caption = null, ILocalizedData title = null, MessageDialogButton button = MessageDialogButton.OK, MessageDialogImage icon = MessageDialogImage.Information, MessageDialogResult defaultResult = MessageDialogResult.None, MessageDialogDefaultButton defaultButton = MessageDialogDefaultButton.Button1, double? width = null, double? height = null, bool resizable = false, bool overlay = false)
        {
            Requires.NotNull(message, "message");

            return ShowDialog(ToString(message), ToString(caption), ToString(title), button, icon, defaultResult, defaultButton, width, height, resizable, overlay);
        }

        /// <summary>
        /// Returns the result of Data.ToString, or null when the localized value or its Data is
        /// null.
        /// </summary>
        private static String ToString(ILocalizedData localized)
        {
            if (localized != null)
            {
                object data = localized.Data;
                if (data != null)
                {
                    return data.ToString();
                }
            }

            return null;
        }

        private static Window Active(Window fallback)
        {
            // The fallback argument is for .NET 4.0 and earlier.
            Application application = Application.Current;
            if (application != null)
            {
                for (int i = 0; i < application.Windows.Count; i++)
                {
                    if (application.Windows[i].IsActive)
                    {
                        return application.Windows[i];
                    }
                }
            }

            return fallback;
        }

        private class Show : IShow
        {
            public void Dialog(Window window)
            {
                window.ShowDialog();
            }
        }
    }
}
