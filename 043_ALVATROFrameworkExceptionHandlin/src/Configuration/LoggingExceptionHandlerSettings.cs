#region << Using >>
using System.Configuration;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Common;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
#endregion

namespace ALVATRO.Framework.ExceptionHandling.Configuration
{
	/// <summary>
	///	Copied from <b>Microsoft Enterpise Library 4.1</b>.
	/// </summary>
	
	public class LoggingExceptionHandlerSettings : ExceptionHandlerData
    {
        private const string LogCategoryName = "logCategoryId";
        private const string LogMessageName = "logMessage";
        private const string MessageIdName = "messageId";

        /// <summary>
        /// Gets or sets the log category stored in the configuration file.
        /// </summary>
        /// <value>
        /// The name of the log category.
        /// </value>
        [ConfigurationProperty(LogCategoryName, IsRequired = true)]
        public uint LogCategory
        {
            // A required uint: configuration values that are negative or not numeric fail when the
            // section loads.
            get { return (uint)this[LogCategoryName]; }
            set { this[LogCategoryName] = value; }
        }

        /// <summary>
        /// Gets the description of the log message.
        /// </summary>
        /// <value>
        /// The log message.
        /// </value>
        [ConfigurationProperty(LogMessageName, IsRequired = true)]
        public string LogMessage
        {
            get { return (string)this[LogMessageName]; }
            set { this[LogMessageName] = value; }
        }

        /// <summary>
        /// Gets the uniquely identifying ID added to the log message.
        /// </summary>
        /// <value>
        /// The uniquely identifying ID added to the log message.
        /// </value>
        [ConfigurationProperty(MessageIdName, IsRequired = true)]
        public string MessageId
        {
            get { return (string)this[MessageIdName]; }
            set { this[MessageIdName] = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggingExceptionHandlerSettings"/> class.
        /// </summary>
        public LoggingExceptionHandlerSettings()
            : base(typeof(LoggingExceptionHandler))
        {
        }

        /// <summary>
        /// Returns the enumeration of <see cref="TypeRegistration"/> required for configuring the container.
        /// </summary>
        /// <returns>enumeration of <see cref="TypeRegistration"/> required for configuring the containment.</returns>
        public override IEnumerable<TypeRegistration> GetRegistrations(string namePrefix)
        {
            // The settings are read when the handler is built, not when the registration is
            // created, and Transient gives a new handler on each resolve.
            yield return
                new TypeRegistration<IExceptionHandler>(() => new LoggingExceptionHandler(LogCategory, MessageId, LogMessage))
                {
                    Name = BuildName(namePrefix),
                    Lifetime = TypeRegistrationLifetime.Transient
                };
        }
    }
}
