/*
 * Implements ISelectionToolServices with no state and no work: each lifecycle and document
 * operation ignores its arguments and returns OperationResult.GetGoodOperationResult(). Callers
 * can therefore invoke New, Open, Save, Close and the component Init, Start, Stop and Exit calls
 * in any order and get the same success result. Dispose has nothing to release.
 */
using MELSALIO.SelectionTool.Services.Interfaces;
using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using System;

namespace MELSALIO.SelectionTool.Services
{
    public class SelectionToolServices : ISelectionToolServices
    {
        public SelectionToolServices()
        {
        }

        /// <summary>
        /// The cpuReference argument, null or not, is never read; the call reports success and has
        /// no other effect.
        /// </summary>
        public IOperationResult New(string cpuReference = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult Open(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult Convert(string fileName = null)
        {
            //The PSxBuilder does not support convert functionality.
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult Save(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult Generate(string generationScenario = null)
        {
            //The PSxBuilder does not generate functionality.
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult Check(string checkScenario = null)
        {
            //The PSxBuilder does not Check functionality.
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult Close()
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// The editor name is not checked, so a null or unknown editor still yields a success
        /// result.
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

        /// <summary>
        /// The promptUser flag is not read, so no user prompt is shown and exit always reports
        /// success.
        /// </summary>
        public IOperationResult ExitComponent(bool promptUser = true)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// No resources are held, so disposing does nothing and may safely be repeated.
        /// </summary>
        public void Dispose()
        {
        }             
    }
}
