using System;

namespace ALVATRO.ToolPattern.ServiceModel.Exceptions
{
    /// <summary>
    /// BusinessException
    /// </summary>
    public class BusinessException : ApplicationException
    {
        #region ========== Constructor ==========
        
        /// <summary>
        /// Constructor 
        /// </summary>
        public BusinessException() : base() { }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="message">message</param>
        public BusinessException(string message) : base(message) { }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="innerException">innerException</param>
        public BusinessException(string message, Exception innerException) : base(message, innerException) { }

        #endregion
    }
}
