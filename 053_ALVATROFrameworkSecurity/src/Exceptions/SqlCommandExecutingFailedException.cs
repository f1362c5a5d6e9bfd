namespace ALVATRO.Framework.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ToolPattern.Security.Exceptions;

    /// <summary>
    /// Will be thrown if executing a SQL command fails
    /// </summary>
    [Serializable]
    public class SqlCommandExecutingFailedException : SecurityException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCommandExecutingFailedException"/> class.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        public SqlCommandExecutingFailedException(string command)
            : base(string.Format(Messages.SqlCommandExecutingFailed, command))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCommandExecutingFailedException"/> class.
        /// </summary>
        /// <param name="innerException">
        /// The inner exception.
        /// </param>
        public SqlCommandExecutingFailedException(Exception innerException)
            : base(Messages.SqlCommandExecutingFailed, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCommandExecutingFailedException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected SqlCommandExecutingFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
