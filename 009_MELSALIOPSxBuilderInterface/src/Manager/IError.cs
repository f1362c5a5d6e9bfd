using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;

namespace MELSALIO.PSxBuilder.Interface.Manager
{
    /// <summary>
    /// Describes one reported problem. Id, Category and Severity are separate properties, so a
    /// single Id can carry any level and severity a caller assigns.
    /// </summary>
    public interface IError
    {
        /// <summary>
        /// Identification of error
        /// </summary>
        ErrorEnum Id
        {
            get; set;
        }

        /// <summary>
        /// Define the error Level.
        /// </summary>
        ErrorLevelEnum Category
        {
            get; set;
        }

        /// <summary>
        /// The message to display indicating the issue encountered.
        /// </summary>
        string Message
        {
            get; set;
        }

        /// <summary>
        /// The location where the line occur.
        /// </summary>
        object Location
        {
            get; set;
        }

        /// <summary>
        /// The Severity of the error found.
        /// </summary>
        ErrorSeverityEnum Severity
        {
            get; set;
        }
    }
}
