using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    /// <summary>
    /// This class purpose is to provide useful information for event raised on <see cref="IGeneralDataModel"/>
    /// </summary>
    public class ModelEventArgs : System.EventArgs, IModelEventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data model</param>
        public ModelEventArgs(IDataModel data)
        {
            Data = data;
        }

        /// <summary>
        /// Data model
        /// </summary>
        public IDataModel Data { get; set; }


        /// <summary>
        /// Returns default(T), which is null for reference types, when Data is null or not a T.
        /// Callers must check the result; no cast exception is thrown.
        /// </summary>
        public T GetDataModel<T>() where T : IDataModel
        {
            if (Data is T)
                return (T)Data;

            return default(T);
        }
    }
}
