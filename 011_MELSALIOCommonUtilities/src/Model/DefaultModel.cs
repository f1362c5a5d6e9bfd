/*
 * Wraps an in-memory data object in the IModel contract without any file behind it. Both file
 * names are empty strings, and every lifecycle operation returns a good result without reading,
 * writing or changing Data. ViewModelBase uses this wrapper when it is handed raw data instead of
 * a model.
 */
using System;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.Common.Utilities.Model
{
    public class DefaultModel<TDataModel> : IModel<TDataModel> where TDataModel : class
    {
        /// <summary>
        /// The object is stored as given, including null; no copy is made.
        /// </summary>
        public DefaultModel(TDataModel data)
        {
            Data = data;
        }

        #region IModel Implemenetation

        public override string DefaultFileName
        {
            // Empty because this model is never backed by a file.
            get { return string.Empty; }
        }

        public override string CurrentFile
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Reports success even though nothing is created, so callers cannot tell this model apart
        /// from a real one by its results.
        /// </summary>
        public override Interface.Application.IOperationResult New(IFileEventArgs fileInfo = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override Interface.Application.IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override Interface.Application.IOperationResult Convert(IFileEventArgs fileInfo = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override Interface.Application.IOperationResult Save(IFileEventArgs fileInfo = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Generate and Check also succeed whatever scenario is passed, including null.
        /// </summary>
        public override Interface.Application.IOperationResult Generate(IEventArgs generationScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override Interface.Application.IOperationResult Check(IEventArgs checkScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override Interface.Application.IOperationResult Close()
        {
            return OperationResult.GetGoodOperationResult();
        }

        #endregion
    }
}
