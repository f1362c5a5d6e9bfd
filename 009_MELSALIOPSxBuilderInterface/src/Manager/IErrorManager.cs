using System.Collections.Generic;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.Interface.Manager
{
    /// <summary>
    /// Holds the list of active errors. Per the add methods' summaries, adding an error already in
    /// the list does not add it twice.
    /// </summary>
    public interface IErrorManager
    {
        /// <summary>
        /// Clean the errors list
        /// </summary>
        void CleanErrorList();
        
        /// <summary>
        /// Get an error from the Id from configuration of the errorlist.
        /// Get the error like id Message and severity
        /// Add this error to the errorlist with the location if not already added
        /// </summary>
        IError GetErrorFromId(ErrorEnum id);
        
        /// <summary>
        /// Get an error from the Id from configuration of the errorlist.
        /// Add this error to the errorlist with the location if not already added 
        /// </summary>
        void AddErrorFromId(ErrorEnum id);

        /// <summary>
        /// Get an error from the Id from configuration of the errorlist.
        /// Get the error like id severity and category
        /// Add this error to the errorlist with the location if not already added 
        /// </summary>
        void AddErrorFromId(ErrorEnum id, string Message);

        /// <summary>
        /// Get the errorList from the manager
        /// </summary>
        /// <returns>Return the errorlist</returns>
        List<IError> GetErrorList();

        /// <summary>
        /// set one error to the error list
        /// </summary>
        void SetError(IError error);

        /// <summary>
        /// set the error manager IErrorManagerViewModel from the errorList
        /// </summary>
        /// <param name="errorList">the list of errors to set</param>
        void SetError(List<IError> errorList);

        /// <summary>
        /// Clean errror from this function
        /// </summary>
        void CleanErrorsFromFunction(string functionName);
    }
}
