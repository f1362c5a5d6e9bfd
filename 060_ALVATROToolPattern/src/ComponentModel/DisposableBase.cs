/*
 * Implements the dispose pattern: Dispose runs Dispose(true) once, the finalizer runs
 * Dispose(false), and CheckDisposed lets derived members throw once disposed.
 */
using System;

namespace ALVATRO.ToolPattern.ComponentModel
{
    /// <summary>
    /// Base of the disposable classes: the dispose pattern with a disposed check.
    /// </summary>
    public abstract class DisposableBase : IDisposable
    {
        ~DisposableBase()
        {
            this.Dispose(false);
        }

        protected bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (!this.IsDisposed)
            {
                this.Dispose(true);
                // Set after Dispose(true) returns, so an override that throws leaves the object
                // undisposed and a later Dispose retries.
                this.IsDisposed = true;
            }

            // Runs on repeated calls too, so the finalizer never follows a completed Dispose.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected void CheckDisposed()
        {
            if (this.IsDisposed)
            {
                throw ExceptionBuilder.ObjectDisposed(this);
            }
        }
    }
}
