using System;
using System.IO;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    /// <summary>
    /// The bus access, the bus editor, the analysis and the export of the Unity project.
    /// </summary>
    partial class PServerDriverImplementation
    {
        #region Unity project analysis and export
        /// <summary>
        /// Analyzes the open project. The messages go to the "BUILD" tab of the output window, which
        /// GetErrorListAsString reads.
        /// </summary>
        internal bool AnalyzeProject()
        {
            if (!bCheckUnityServerObjects()) return false;

            bool retVal = false;

            try
            {
                // The tool reports the analysis as an int; non-zero means no error.
                retVal = (0 != _oAppUnityPro.AnalyzeProject());
            }
            catch (Exception ex)
            {
                _log.Error("Error during project analysis in Unity: " + ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Exports the open project to a .zef archive; true when the archive was written.
        /// </summary>
        public bool bExportProject(string fileName = null)
        {
            if (fileName == null) return false;

            if (!bCheckUnityServerObjects()) return false;

            bool retVal = false;

            try
            {
                _oAppUnityPro.ExportProject(fileName);
                retVal = File.Exists(fileName);
            }
            catch (Exception ex)
            {
                _log.Error("Error during project export in Unity: " + ex.Message);
            }

            return retVal;
        }
        #endregion Unity project analysis and export

        #region Bus Management
        /// <summary>
        /// Opens the editor of the local bus (bus 0) in the Unity window.
        /// </summary>
        public bool ShowBusEditor()
        {
            bool retVal = false;
            UnityProServer.IBus bus = null;

            try
            {
                bus = GetBus(0);
                if (bus != null)
                {
                    bus.DisplayEditor();
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error when trying to show unity bus editor: " + ex.Message);
            }
            if (ReleaseInterface(bus, true)) bus = null;

            return retVal;
        }

        /// <summary>
        /// The bus of this topological number in the open project, or null. The caller must release it.
        /// </summary>
        private UnityProServer.IBus GetBus(int iBus)
        {
            if (!bCheckUnityServerObjects()) return null;

            UnityProServer.IBus bus = null;

            try
            {
                bus = _oAppUnityPro.Buses.Item(iBus, 0, -1, null);
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Cannot retrieve in Unity the following bus {0} due to the following issue : {1}", iBus, ex.Message));
            }

            return bus;
        }
        #endregion Bus Management
    }
}
