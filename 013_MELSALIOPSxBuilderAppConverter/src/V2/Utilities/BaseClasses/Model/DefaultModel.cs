/*
 * Wraps a caller-supplied data object in a model whose file and lifecycle operations do no work.
 * The constructor keeps the object in Data. Both file-name properties report an empty string. New,
 * Load, Convert, Save, Generate, Check and Close ignore their arguments and return a good result.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model
{
    public class DefaultModel<TDataModel> : IModel<TDataModel>
        where TDataModel : class
    {
        public DefaultModel(TDataModel data)
        {
            // Data comes from IModel; the object is kept as given, null included, and nothing in
            // this class reads or changes it afterwards.
            Data = data;
        }

        /// <summary>
        /// Empty rather than null, so a caller testing with string.IsNullOrEmpty sees no file for
        /// this model.
        /// </summary>
        public override string DefaultFileName
        {
            get { return string.Empty; }
        }

        public override string CurrentFile
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Because the argument is ignored, a null or missing file still yields a good result here
        /// and in every operation below.
        /// </summary>
        public override IOperationResult New(IFileEventArgs fileInfo = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override IOperationResult Convert(IFileEventArgs fileInfo = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override IOperationResult Save(IFileEventArgs fileInfo = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override IOperationResult Generate(IEventArgs generationScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override IOperationResult Check(IEventArgs checkScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public override IOperationResult Close()
        {
            return OperationResult.GetGoodOperationResult();
        }
    }
}
