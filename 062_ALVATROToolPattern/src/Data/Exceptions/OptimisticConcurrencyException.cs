using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.Exceptions
{
    /// <summary>
    /// Thrown when an entity was changed or deleted in the data store since it was read. The
    /// messages given with an entity name take it as their placeholder {0}.
    /// </summary>
    [Serializable]
    public class OptimisticConcurrencyException : DataAccessException
    {
        public OptimisticConcurrencyException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public OptimisticConcurrencyException(string message, string entityName, object key)
            : base(string.Format(CultureInfo.CurrentCulture, message, entityName))
        {
            this.EntityName = entityName;
            this.Key = key;
        }

        public OptimisticConcurrencyException(string message, string entityName, object key, Exception inner)
            : base(string.Format(CultureInfo.CurrentCulture, message, entityName), inner)
        {
            this.EntityName = entityName;
            this.Key = key;
        }

        protected OptimisticConcurrencyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the name of the entity (or entity set) in conflict.
        /// </summary>
        public string EntityName { get; private set; }

        /// <summary>
        /// Gets the key of the entity in conflict.
        /// </summary>
        public object Key { get; private set; }
    }
}
