
/*
 * Declares a driver combining basic, file, component and configuration method sets with
 * IDisposable, plus state flags, an error list, a bus editor call, and project import and export
 * calls.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Unity
{
    using System;
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal;

    public interface IPServerDriver : IBasicMethods, IFileProcessing, IComponentManagement, IUnityDrv_ConfigurationMethods, IDisposable
    {
        bool IsInitialized { get; }
        bool IsDisplayed { get; set; }
        bool IsProjectAnalyzed { get; set; }
        bool IsReady { get; set; }
        List<string> ErrorList { get; set; }

        bool ShowBusEditor();

        bool bImportProject(string fileName = null);

        bool bExportProject(string fileName = null);
    }
}
