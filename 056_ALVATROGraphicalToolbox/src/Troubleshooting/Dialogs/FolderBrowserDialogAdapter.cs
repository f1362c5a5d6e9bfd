/*
 * Wraps the Windows Forms FolderBrowserDialog behind IFolderBrowserDialog, so callers get a plain
 * boolean result instead of DialogResult. Each property and method first calls CheckDisposed from
 * DisposableBase, then forwards to the single dialog created in the constructor. Disposing the
 * adapter disposes that dialog.
 */
using System;
using System.Windows.Forms;
using ALVATRO.ToolPattern.ComponentModel;
using WindowsFormsDialogResult = System.Windows.Forms.DialogResult;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Dialogs
{
    public class FolderBrowserDialogAdapter : DisposableBase, IFolderBrowserDialog
    {
        #region Attributes

        /// <summary>
        /// Created once per adapter and owned by it; it is released in Dispose(bool).
        /// </summary>
        private readonly FolderBrowserDialog dialog;

        #endregion

        #region Abstract implementation

        public string Description
        {
            get
            {
                // Every accessor runs CheckDisposed before touching the dialog, so use after
                // Dispose goes through the base class check instead of reaching a disposed Windows
                // Forms component.
                CheckDisposed();
                return dialog.Description;
            }
            set
            {
                CheckDisposed();
                dialog.Description = value;
            }
        }

        public Environment.SpecialFolder RootFolder
        {
            get
            {
                CheckDisposed();
                return dialog.RootFolder;
            }
            set
            {
                CheckDisposed();
                dialog.RootFolder = value;
            }
        }

        public string SelectedPath
        {
            get
            {
                CheckDisposed();
                return dialog.SelectedPath;
            }
            set
            {
                CheckDisposed();
                dialog.SelectedPath = value;
            }
        }

        public bool ShowNewFolderButton
        {
            get
            {
                CheckDisposed();
                return dialog.ShowNewFolderButton;
            }
            set
            {
                CheckDisposed();
                dialog.ShowNewFolderButton = value;
            }
        }

        #endregion

        #region Constructor

        public FolderBrowserDialogAdapter()
        {
            dialog = new FolderBrowserDialog();
        }

        #endregion

        #region IFolderBrowserDialog implementation

        public void Reset()
        {
            CheckDisposed();
            // Resets the wrapped dialog's own properties; the adapter keeps no state of its own.
            dialog.Reset();
        }

        public bool ShowDialog()
        {
            CheckDisposed();
            // Shows the dialog modally and blocks until the user closes it.
            WindowsFormsDialogResult result = dialog.ShowDialog();
            // OK and Yes map to true; Cancel, No and every other result map to false, so a
            // dismissed dialog reads as no selection.
            return result == WindowsFormsDialogResult.OK || result == WindowsFormsDialogResult.Yes;
        }

        #endregion

        #region Disposable

        protected override void Dispose(bool disposing)
        {
            // The dialog is released only on an explicit Dispose, not on the finalizer path where
            // disposing is false.
            if (disposing)
            {
                dialog.Dispose();
            }
        }

        #endregion
    }
}
