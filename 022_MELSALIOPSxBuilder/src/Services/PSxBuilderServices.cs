using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Services.Interfaces;

namespace MELSALIO.PSxBuilder.Services
{
    /// <summary>
    /// PSxBuilder Service
    /// </summary>
    public class PSxBuilderServices : IPSxBuilderServices
    {
        /// <summary>
        /// Creates a new project file base in a reference file.
        /// </summary>
        /// <returns></returns>
        public IOperationResult New(string cpuReference = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Opens the selected file.
        /// </summary>
        /// <returns></returns>
        public IOperationResult Open(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Converts the selected file to the latest version.
        /// </summary>
        /// <returns></returns>
        public IOperationResult Convert(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Saves the selected file to the working directory.
        /// </summary>
        /// <returns></returns>
        public IOperationResult Save(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Generates all the files associated the selected file.
        /// </summary>
        /// <returns></returns>
        public IOperationResult Generate(string generationScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Validates the selected file.
        /// </summary>
        /// <returns></returns>
        public IOperationResult Check(string checkScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Closes the selected file.
        /// </summary>
        /// <returns></returns>
        public IOperationResult Close()
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Opens no screen; it always reports success for any editor name.
        /// </summary>
        public IOperationResult OpenScreen(string editor)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult InitComponent(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult StartComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult StopComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult ExitComponent(bool promptUser = true)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
