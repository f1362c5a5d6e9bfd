/*
 * Keeps a list of IError records: add by identifier with or without a message, look one up, set
 * one or many, read the list, and clear it whole or by function name.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
    public interface IErrorManager
    {
        void CleanErrorList();

        IError GetErrorFromId(ErrorEnum id);

        void AddErrorFromId(ErrorEnum id);

        void AddErrorFromId(ErrorEnum id, string Message);

        List<IError> GetErrorList();

        /// <summary>
        /// This overload records a single error.
        /// </summary>
        void SetError(IError error);

        void SetError(List<IError> errorList);

        void CleanErrorsFromFunction(string functionName);
    }
}
