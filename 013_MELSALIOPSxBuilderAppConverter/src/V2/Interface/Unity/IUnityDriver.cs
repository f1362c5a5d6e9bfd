/*
 * Combines the basic, file, UI, component, configuration, status and disposal contracts into one
 * Unity driver. It adds frame visibility, project analysis, export and hardware catalog import.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Unity
{
    public interface IUnityDriver : Helper.IBasicMethods,
            Application.IFileProcessingOld,
            Helper.IUIPiloting,
            Helper.IComponentManagement,
            IUnityDrv_ConfigurationMethods,
            IUnityStatus,
            IDisposable
    {
        IOperationResult ChangeUnityFrameVisibility(bool showFrame);

        IOperationResult AnalyzeProject();

        IOperationResult ExportProject(string filepath);

        /// <summary>
        /// Returns a plain bool, unlike the three members above that return IOperationResult.
        /// </summary>
        bool ImportHardwareCatalog();
    }
}
