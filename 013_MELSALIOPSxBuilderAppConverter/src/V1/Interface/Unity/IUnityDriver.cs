/*
 * Declares one disposable driver contract that merges basic, file-processing,
 * component-management, configuration and status members, and adds calls for frame visibility,
 * project analysis, project export and catalog import.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Unity
{
using System;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

public interface IUnityDriver
    :                                    
    IBasicMethods, 
    Internal.IFileProcessing,
    IComponentManagement,
    IUnityDrv_ConfigurationMethods,
    IUnityStatus,
    IDisposable
{
    //Standard Unity Methods
    IOperationResult ChangeUnityFrameVisibility(bool showFrame);

    IOperationResult AnalyzeProject();

    IOperationResult ExportProject(string filepath);

    /// <summary>
    /// Unlike its neighbours this call returns only a bool, so a failure brings back no issue list.
    /// </summary>
    bool ImportHardwareCatalog();
}
}
