using System;
using System.Diagnostics.CodeAnalysis;
using ALVATRO.Framework.Logging.Data;
using ALVATRO.Framework.Logging.Formatting;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;
using ALVATRO.ToolPattern.Logging.Service;

namespace ALVATRO.Framework.Logging.Adapters
{
    /// <summary>
    /// Provides an <see cref="ILogAdapter"/> implementation that abstracts common tasks performed by all concrete
    /// <see cref="ILogAdapter"/> classes.
    /// </summary>
    /// <typeparam name="T">The <see cref="Type"/> of underlying log entry supported by
    /// concrete derived log adapter classes.</typeparam>
    public abstract class GenericLogAdapter<T> : ILogAdapter, ISupportFormatting, IExtension<ExtensibleLogRepository>, IDisposable
    {
        private ILogFormatter formatter;

        /// <summary>
        /// Returns a <see cref="Boolean"/> value indicating whether the specified combination 
        /// of logging criteria, i.e. <see cref="LogLevel"/> and category are to be logged.
        /// </summary>
        /// <param name="level">The <see cref="LogLevel"/> of the logging criterium called for.</param>
        /// <param name="category">The <see cref="string"/> value representing the category of the
        /// logging criterium called for.</param>
        /// <returns><b>true</b> if the specified combination of <see cref="LogLevel"/> and
        /// category are to be logged, otherwise <b>false</b>.</returns>
        public abstract bool CanWrite(LogLevel level, string category);

        /// <summary>
        /// Creates a concrete log entry out of an <see cref="ILogRecord"/> object.
        /// </summary>
        /// <param name="record">The <see cref="ILogRecord"/> to be used to create the underlying
        /// log entry.</param>
        /// <returns>The underlying log entry archetype.</returns>
        protected abstract T CreateLogEntry(ILogRecord record);

        /// <summary>
        /// Writes a log entry to its actual destination.
        /// </summary>
        /// <param name="entry">The underlying log entry to be written.</param>
        protected abstract void WriteLog(T entry);

        /// <summary>
        /// Writes a log entry to its actual destination with the intention to produce
        /// internal self-diagnostic information.
        /// </summary>
        /// <param name="entry">The underlying log entry to be written.</param>
        protected abstract void WriteInternal(T entry);

        /// <summary>
        /// Reachable only through an ISupportFormatting reference; assigning null turns formatting
        /// off.
        /// </summary>
        ILogFormatter ISupportFormatting.Formatter
        {
            get => formatter;
            set => formatter = value;
        }

        /// <summary>
        /// Writes a <see cref="ILogRecord"/> instance to the underlying logging medium.
        /// </summary>
        /// <param name="record">The <see cref="ILogRecord"/> instance to be written.</param>
        public void Write(ILogRecord record)
        {
            // CanWrite is not checked here; callers filter first, and exceptions reach the caller.
            var logEntry = this.CreateLogEntry(record);
            this.WriteLog(logEntry);
        }

        /// <summary>
        /// Writes a <see cref="LogLevel.Error"/> levelled <see cref="ILogRecord"/> instance with self-internal
        /// diagnostic information to the underlying logging medium.
        /// </summary>
        /// <param name="record">The <see cref="ILogRecord"/> instance to be written.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Design concern")]
        public void WriteInternalException(ILogRecord record)
        {
            try
            {
                var logEntry = this.CreateLogEntry(record);
                this.WriteInternal(logEntry);
            }
            catch (Exception ex)
            {
                // Last resort: the console is the only output left once this adapter's own write
                // path has failed.
                Console.WriteLine(ex);
            }
        }

        public void Attach(ExtensibleLogRepository owner)
        {
            // Each Attach adds another subscription, so attaching twice to one repository writes
            // each record twice.
            owner.LogWriteRequest += OnLogWriteRequest;
        }

        public void Detach(ExtensibleLogRepository owner)
        {
            // Must be given the same repository passed to Attach, or the handler stays subscribed
            // and that repository keeps this adapter reachable.
            owner.LogWriteRequest -= OnLogWriteRequest;
        }

        /// <summary>
        /// Releases all resources used by this <see cref="IDisposable"/> instance.
        /// </summary>
        public void Dispose()
        {
            // Derived adapters release resources by overriding Dispose(bool).
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by this instance and optionally releases the managed
        /// resources.
        /// </summary>
        /// <param name="disposing">Whether to release the managed resources too.</param>
        protected virtual void Dispose(bool disposing)
        { }

        /// <summary>
        /// Returns a <see cref="Boolean"/> value indicating whether the concrete <see cref="ILogAdapter"/>
        /// instance supports formatting.
        /// </summary>
        /// <returns><b>true</b> if the concrete <see cref="ILogAdapter"/> instance supports
        /// formatting, otherwise <b>false</b>.</returns>
        protected virtual bool SupportFormatting()
        {
            return this.formatter != null;
        }

        /// <summary>
        /// Formats the specified <see cref="ILogRecord"/> using this <see cref="ILogAdapter"/>'s
        /// internal <see cref="ILogFormatter"/> instance.
        /// </summary>
        /// <param name="record">The <see cref="ILogRecord"/> to be formatted.</param>
        /// <returns>The formatted log entry.</returns>
        protected virtual string FormatLog(ILogRecord record)
        {
            // When no formatter is set, a new fallback formatter is created on every call, so
            // FormatLog still produces text even though SupportFormatting returns false.
            var usedFormatter = this.formatter ?? new BinaryFormatter();
            return usedFormatter.Serialize(record);
        }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "Design concern")]
        private void OnLogWriteRequest(object sender, LogRepositoryEventArgs e)
        {
            try
            {
                // Any failure from CreateLogEntry or WriteLog is caught here rather than left to
                // escape, which would stop the repository's later event handlers from running for
                // this record.
                this.Write(e.LogRecord);
            }
            catch (Exception ex)
            {
                // The failed record is reduced to its ToString text and reported as an Error in
                // the "InternalException" category.
                LogRecord internalException = new LogRecord()
                {
                    Level = LogLevel.Error,
                    Category = "InternalException",
                    Message = e.LogRecord.ToString()
                };

                // The caught exception travels as an ErrorExtension on the context so
                // WriteInternal can reach its details.
                internalException.Context.Extensions.Add(
                    new ErrorExtension() { Exception = ex }
                    );

                // WriteInternalException swallows its own failures, so a failing internal write
                // ends here and never loops back into this handler.
                this.WriteInternalException(internalException);
            }
        }
    }
}
