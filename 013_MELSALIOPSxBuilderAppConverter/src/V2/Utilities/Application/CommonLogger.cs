using System;
using log4net.Core;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application
{
    /// <summary>
    /// The logger for PSx Common.
    /// </summary>
    public class CommonLogger : Interface.Application.ILogger
    {
        /// <summary>
        /// Reads log4net settings from the application configuration file each time a logger is
        /// created.
        /// </summary>
        public CommonLogger()
        {
            log4net.Config.XmlConfigurator.Configure();
            _logger = log4net.LogManager.GetLogger(typeof(CommonLogger));
        }

        /// <summary>
        /// The message is formatted twice, for the console and log4net; a message with braces that
        /// do not match the arguments throws FormatException before anything is logged.
        /// </summary>
        public void Error(string message, params object[] arguments)
        { 
            Console.WriteLine("[Error] {0}", string.Format(message, arguments));
            _logger.ErrorFormat(message, arguments);
        }

        public void Warning(string message, params object[] arguments)
        {
            Console.WriteLine("[Warning] {0}", string.Format(message, arguments));
            _logger.WarnFormat(message, arguments);
        }

        public void Debug(string message, params object[] arguments)
        {
            Console.WriteLine("[Debug] {0}", string.Format(message, arguments));
            _logger.DebugFormat(message, arguments);
        }

        public void Information(string message, params object[] arguments)
        {
            Console.WriteLine("[Information] {0}", string.Format(message, arguments));
            _logger.InfoFormat(message, arguments);
        }

        private log4net.ILog _logger;
    }
}
