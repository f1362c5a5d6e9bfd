using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Unity
{
    /// <summary>
    /// Combines file processing, UI piloting, component management and rack configuration in one
    /// driver; as it is IDisposable, callers must release it.
    /// </summary>
    public interface IPServerDriver : Helper.IBasicMethods,
            Application.IFileProcessingOld,
            Helper.IUIPiloting,
            Helper.IComponentManagement,
            IUnityDrv_ConfigurationMethods,
            IDisposable
    {
        #region Properties

        /// <summary>
        /// Tell if the component has been initialized or not
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Flag that indicates if the user interface is displayed or not.
        /// Set this flag accordingly to the component display or rendering
        /// state.
        /// </summary>
        bool IsDisplayed
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that indicates if the current project is analyzed or not.
        /// Set this flag accordingly to to project analyzis output.
        /// result state.
        /// </summary>
        bool IsProjectAnalyzed
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that indicates if the project is ready to use.
        /// </summary>
        bool IsReady
        {
            get;
            set;
        }

        /// <summary>
        /// Error messages resulting from an called function
        /// </summary>
        List<string> ErrorList
        {
            // Settable list, so an implementation or a caller may replace it and not just append
            // to it.
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Shows the Bus Editor.
        /// </summary>
        bool ShowBusEditor();

        /// <summary>
        /// Imports a project from a local file
        /// </summary>
        bool bImportProject(string fileName = null);

        /// <summary>
        /// Exports the project
        /// </summary>
        bool bExportProject(string fileName = null);
    }
}
