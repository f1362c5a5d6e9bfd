/*
 * A driver contract that combines the basic, file, UI, component and configuration interfaces, and
 * adds readiness flags, an error list, a bus editor, and project import and export.
 */
using System.Collections.Generic;

using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.Interface.Unity
{
    public interface IPServerDriver : IBasicMethods, IFileProcessingOld, IUIPiloting, IComponentManagement, IUnityDrv_ConfigurationMethods
    {
        bool IsInitialized { get; }
        bool IsDisplayed { get; set; }
        bool IsProjectAnalyzed { get; set; }
        bool IsReady { get; set; }
        List<string> ErrorList { get; set; }
        bool ShowBusEditor();
        /// <summary>
        /// fileName defaults to null when it is left out; defaults declared on an interface apply
        /// only to calls made through the interface type.
        /// </summary>
        bool bImportProject(string fileName = null);
        bool bExportProject(string fileName = null);

    }
}
