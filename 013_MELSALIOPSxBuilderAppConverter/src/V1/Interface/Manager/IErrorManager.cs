using System.Collections.Generic;

using ErrorEvent = MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager
{
    /// <summary>
    /// Collects errors by id, with a message added or not, and removes them all or only those of
    /// one function.
    /// </summary>
    public interface IErrorManager
    {
        #region Methods

        void CleanErrorList();

        ErrorEvent.IError GetErrorFromId(
          ErrorEvent.ErrorEnum id
        );

        void AddErrorFromId(
          ErrorEvent.ErrorEnum id
        );

        void AddErrorFromId(
          ErrorEvent.ErrorEnum id,
          string Message
        );

        List<ErrorEvent.IError> GetErrorList();

        /// <summary>
        /// Store a error. Works like AddErrorFromId(id,Message); with id = APP_SYSTEM_EXCEPTION
        /// </summary>
        void SetError(
          ErrorEvent.IError error
        );

        /// <summary>
        /// Store a error. Works like AddErrorFromId(id,Message); with id = APP_SYSTEM_EXCEPTION
        /// </summary>
        void SetError(
          List<ErrorEvent.IError> errorList
        );

        /// <summary>
        /// Removes only the errors recorded for the named function and keeps the others.
        /// </summary>
        void CleanErrorsFromFunction(
          string functionName
        );

        #endregion
    }
}
