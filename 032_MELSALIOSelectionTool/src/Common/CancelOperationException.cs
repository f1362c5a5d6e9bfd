using System;

namespace MELSALIO.SelectionTool.Common
{
    /// <summary>
    /// Class that specialize exception for cancel operation exception
    /// </summary>
    public class CancelOperationException : Exception
    {
        /// <summary>
        /// Creates a new cancelOperationException class
        /// </summary>
        public CancelOperationException() { }
    }
}
