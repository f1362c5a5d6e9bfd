/*
 * Drives a Unity Pro server instance through COM. LaunchUnity creates the broker, its context and
 * the application object, which most public methods check with bCheckUnityServerObjects before
 * use, while the rack, drop and module edits reach the configuration tree through GetBus, GetDrop
 * and GetRack. The expected order is: launch, create or import a project, edit racks, drops and
 * modules, show or hide the editor, then CloseProject and CloseUnity, which release the COM
 * objects and null the fields. GetInstance hands out one shared instance, so all callers share
 * those three fields. Most failures are caught and turned into false or null returns, after
 * logging or raising an event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UnityProBroker;



namespace MELSALIO.PSxBuilder.UnityDriver
{
    partial class PServerDriverImplementation : IDisposable
    {

        #region Private Fields
        /// <summary>
        /// PServerBroker instance
        /// </summary>
        private UnityProBroker.PServerBroker _oPSVRBroker;

        /// <summary>
        /// PServer Context instance
        /// </summary>
        private UnityProBroker.PServerBrokerContext _oPSVRBrokerContext;

        /// <summary>
        /// Application instance
        /// </summary>
        private UnityProServer.Application _oAppUnityPro;

        /// <summary>
        /// The single shared instance, created lazily by GetInstance. It persists after CloseUnity,
        /// so a later LaunchUnity on it reassigns the same three fields.
        /// </summary>
        private static PServerDriverImplementation _Instance = null;

        /// <summary>
        /// logger
        /// </summary>
        protected static readonly MELSALIO.Common.Interface.Application.ILogger _log = MELSALIO.Common.Utilities.ApplicationContext.Logger;
        #endregion Private Fields

        #region Public Methods
        /// <summary>
        /// Lauches Unity Pro Application
        /// </summary>
        /// <returns></returns>
        public bool LaunchUnity(string XPDF_FileName = null)
        {
            // Stays false unless the application object was created and the broker reports itself
            // alive.
            bool retVal = false;

            try
            {
                //--> Gets Unity Pro Server handle (empty application)
                _oPSVRBroker = new UnityProBroker.PServerBroker();

                //--> Create an empty context to be able to fill it with a XPDF file
                _oPSVRBrokerContext = new UnityProBroker.PServerBrokerContext();

                //--> Loads the xpdf startup file : need to be imported in a string variable in order to be send to Unity via the PServerBroker
                try
                {
                    // A null name means there is no startup file: this block is skipped and
                    // NewApplication is used below. An empty or non-existent name is treated as an
                    // error.
                    if (XPDF_FileName != null)
                    {
                        string XPDFData = "";
                        if ( XPDF_FileName.Length != 0 && File.Exists(XPDF_FileName) )
                        {
                            StreamReader XPDFFile = File.OpenText(XPDF_FileName);
                            if ( XPDFFile != null )
                            {
                                XPDFData = XPDFFile.ReadToEnd();    
                            }
                        }
                        else
                        {
                            _log.Error("Error when launching Unity : startup file was not found ");
                            // Returning here leaves _oPSVRBroker and _oPSVRBrokerContext assigned
                            // while _oAppUnityPro stays null. bCheckUnityServerObjects therefore
                            // still fails, and CloseUnity later releases the two objects that were
                            // created.
                            return false;
                        }
                        //--> add XPDF options to current Server Broker context (i.e. start context)
                        _oPSVRBrokerContext.XpdfContext = XPDFData;
                    }
                }
                catch
                {
                    // Catches failures while opening or reading the file. As in the branch above,
                    // the method exits before any application object exists.
                    _log.Error(string.Format("Error when launching Unity : Error when importing startup file {0}", XPDF_FileName));
                    return false;
                }

                //--> Run the server application with the specific XPDF context
                if ( XPDF_FileName != null )
                {
                    // The context carrying the file text is passed only when a name was given, and
                    // the out parameter assigns _oAppUnityPro directly.
                    _oPSVRBroker.NewApplicationWithPServerBrokerContext(_oPSVRBrokerContext, out _oAppUnityPro);
                }
                else
                {
                    _oAppUnityPro = _oPSVRBroker.NewApplication();
                }

                // check return value
                if (null != _oAppUnityPro)
                {
                    // IsAlive is reached through the broker's IHealthServerGen interface and
                    // returns a number; any nonzero value counts as alive.
                    retVal = (0 != (((UnityProBroker.IHealthServerGen)_oPSVRBroker).IsAlive()));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from creating the broker or the application end here. retVal stays
                // false, and any fields already assigned remain set for CloseUnity to release.
                _log.Error("Error when launching Unity : " + ex.Message);
            }

            return retVal;
        }

        public void Dispose()
        {
            // Dispose only forwards to CloseUnity. After an earlier CloseUnity, every field is
            // null and each step inside finds nothing to do.
            CloseUnity();
        }

        //--> Release UnityDump object to close Unity Instance. _oAppUnityPro is invalid now.
        public bool CloseUnity()
        {
            // Order matters: hiding the editor and closing the project both need
            // bCheckUnityServerObjects to pass, so they must run before _oAppUnityPro is released.
            if (IsUnityDisplayed) HideUnityPro();

            
            if (bIsProjectOpen()) CloseProject();

            // Should be sufficient to set variable to null
            if ( ReleaseInterface(_oAppUnityPro, true) )
            {
                // A field is cleared only after a successful release. A field that was already
                // null makes ReleaseInterface return false but stays null, so a repeated
                // CloseUnity still returns true.
                _oAppUnityPro = null;
            }
            // Each release also forces a garbage collection and waits for finalizers, so one close
            // runs three full collections.
            if ( ReleaseInterface(_oPSVRBrokerContext, true) )
            {
                _oPSVRBrokerContext = null;
            }
            if ( ReleaseInterface(_oPSVRBroker, true) )
            {
                _oPSVRBroker = null;
            }
            
            // True only when all three fields are null. If any ReleaseComObject call threw, that
            // field keeps its reference and the result is false.
            return (_oAppUnityPro == null && _oPSVRBrokerContext == null && _oPSVRBroker == null);
        }

        //--> Project Management
        internal bool NewProject(string ProjectName, string cpu_reference, string cpu_version)
        {
            // Without a launched server this returns false at once, without logging.
            if (!bCheckUnityServerObjects()) return false;

            bool retVal = false;

            try
            {
                _oAppUnityPro.NewProject(ProjectName, cpu_reference, cpu_version);
                // Success is judged by asking whether a project is open after the call, rather
                // than by the NewProject call itself.
                retVal = (0 != _oAppUnityPro.IsProjectOpen);
            }
            catch (Exception ex)
            {
                _log.Error("Error when creating a new project in Unity, due to the following reason: " + ex.Message);
            }

            return retVal;
        }

        public bool bImportProject(string fileName = null)
        {
            // A null name is rejected before the server objects are checked.
            if (fileName == null) return false;

            if (!bCheckUnityServerObjects()) return false;

            bool retVal = false;
            
            try
            {
                _oAppUnityPro.ImportProject(fileName);
                retVal = (0 != _oAppUnityPro.IsProjectOpen);
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this failure goes to the application's event manager
                // as an Error on the UserLog channel, not to _log.
                MELSALIO.Common.Utilities.ApplicationContext.EventManager.Raise("Error during project import in Unity (" + ex.Message + "). Try to remove all sections before importing again.", MELSALIO.Common.Interface.Event.EventType.Error, "UserLog");
                retVal = false;
            }

            return retVal;
        }

        internal bool GetErrorListAsString(System.Collections.Generic.List<string> errorList)
        {
            if (!bCheckUnityServerObjects()) return false;

            bool retVal = false;

            // The lines are appended to the caller's own list, so a null list is refused rather
            // than created here.
            if (errorList == null)
            {
                _log.Error("Error list not initialized yet");
                return false;
            }
            try
            {
                UnityProServer.IOutputWindow outputWindow = _oAppUnityPro.OutputWindow;
                // The BUILD tab of the output window is read as an object and cast to string[].
                // Any other type throws, is caught below and gives false.
                string[] strErrorLines = (string[])outputWindow.GetContentsAsString("BUILD");
                // The caller's list is not cleared, so calling this twice collects the same lines
                // twice.
                foreach (string strErrorLine in strErrorLines)
                {
                    errorList.Add(strErrorLine);
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                _log.Error("Error while retrieving error list: " + ex.Message);
            }

            return retVal;
        }

        //--> CloseProject has to be called before CloseUnity in order to avoid freeing Unity instance.
        public bool CloseProject()
        {
            // Returns false when the server is not launched, even though no project can be open in
            // that case.
            if (!bCheckUnityServerObjects()) return false;

            bool retVal = false;

            try
            {
                // With no open project nothing is closed, and the check below yields true.
                if (bIsProjectOpen())
                {
                    if (IsUnityDisplayed) HideUnityPro();
                    _oAppUnityPro.ProjectClose();
                }
                // Success means no project is open afterwards, checked again rather than taken
                // from ProjectClose.
                retVal = !bIsProjectOpen();
            }
            catch (Exception ex)
            {
                _log.Error("Error during project close: " + ex.Message);
            }
            
            return retVal;
        }

        #endregion Public Methods

        #region Unity UI Management
        //--> Show Unity Pro User Interface. Apply a master Unity coreect states.
        public bool ShowUnityPro()
        {
            if (!bCheckUnityServerObjects()) return false;

            try
            {
            // All four position values are 0, and the show state requests a maximized window.
            _oAppUnityPro.SetDisplayPosition(0, 0, 0, 0, UnityProServer.epsrShowState.psrShowMaximized);
            // Starts the HMI in read-write mode, passing the argument string through unchanged.
            _oAppUnityPro.DisplayStart(UnityProServer.epsrHmiOptions.psrHmiReadWrite, "-tool 356");
            ShowBusEditor();

            //--> Apply a master check
            return IsUnityDisplayed;
            }
            catch
            {
                _log.Error("Error when trying to show unity configuration editor window.");
            }
            // Reached only after an exception, once the catch has logged it.
            return false;
        }

        public bool HideUnityPro()
        {
            if (!bCheckUnityServerObjects()) return false;

            bool retVal = false;

            try
            {
                ((APPLICATIONPRIVATElib.IApplicationPrivate)_oAppUnityPro).HideHMI();

                // HideHMI belongs to the private application interface, reached by casting
                // _oAppUnityPro. Success is confirmed by IsUnityDisplayed turning false.
                retVal = !IsUnityDisplayed;
            }
            catch
            {
                _log.Error("Error when trying to hide unity configuration editor window.");
            }

            return retVal;
        }

        public bool IsInitialized
        {
            get
            {
                // Only the broker is checked, not the context or the application. This therefore
                // answers a narrower question than bCheckUnityServerObjects.
                if (null == _oPSVRBroker) return false;

                return (0 != (((UnityProBroker.IHealthServerGen)_oPSVRBroker).IsAlive()));
            }
        }

        public bool bIsProjectOpen()
        {
            try
            {
                // The check sits inside the try, so a failure here or in the COM property read
                // both end as false.
                if (!bCheckUnityServerObjects()) return false;

                return (0 != (_oAppUnityPro.IsProjectOpen));
            }
            catch ( Exception ex )
            {
                _log.Error("Error when checking if a project is opened in Unity : " + ex.Message);
                return false;
            }
        }

        public bool IsUnityDisplayed
        {
            get
            {
                if (!bCheckUnityServerObjects()) return false;

                bool retVal = false;

                try
                {
                    // IsVisible is numeric, and any nonzero value means the window is shown.
                    retVal = (0 != (_oAppUnityPro.IsVisible));
                }
                catch
                {
                    _log.Error("Error when checking Unit Configuration editor visibility.");
                }

                return retVal;

            }
        }
        #endregion Unity UI Management

        #region Unity application object modifications
        internal bool ReplaceRack(string rackReference, string rackVersion, int topologicalNumber = 0)
        {
            bool retVal = false;
            UnityProServer.IDrop drop = null;

            try
            {
                // 0.0, 0 correspond to "Local-main" rack
                drop = GetDrop(0,0);
                if ( drop != null )
                {
                   // Replaces the child at topologicalNumber on drop 0 of bus 0, by default
                   // position 0, with fixed values for the other arguments.
                   drop.Racks.ReplaceChild(topologicalNumber,0, "", "", rackReference, rackVersion);
                   retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Cannot replace first rack in Unity due to the following issue : {0}", ex.Message));
                retVal = false;
            }
            // The drop returned by GetDrop belongs to this method and is released here whether or
            // not the replace succeeded. A null drop only triggers the collection.
            if ( ReleaseInterface(drop, true) ) drop = null;

            return retVal;
        }

        internal bool AddRack(int iBus, int iDrop, int iRack, int iExtRack, string rackReference, string sVersion)
        {
            bool retVal = false;
            UnityProServer.IDrop drop = null;

            try
            {
                drop = GetDrop(iBus, iDrop);
                if (drop != null)
                {
                    // iExtRack is passed as the second position argument of AddChild, right after
                    // the rack number.
                    drop.Racks.AddChild(iRack, iExtRack, rackReference, sVersion);
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Cannot add in Unity the rack {0} on drop {1} on bus {2} due to the following issue : {3}", iRack, iDrop, iBus, ex.Message));
                retVal = false;
            }
            if ( ReleaseInterface(drop, true) ) drop = null;

            return retVal;
        }

        internal bool AddDrop(int iBus, int iDrop, string sPartNumber, string sVersion)
        {
            bool retVal = false;
            UnityProServer.IBus bus = null;

            try
            {
                bus = GetBus(iBus);
                if (bus != null)
                {
                    // The second AddChild argument is always 0 for drops.
                    bus.Drops.AddChild(iDrop, 0, sPartNumber, sVersion); 
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Cannot add in Unity the drop {0} on bus {1} due to the following issue : {2}", iDrop, iBus, ex.Message));
                retVal = false;
            }
            if ( ReleaseInterface(bus, true) ) bus = null;

            return retVal;
        }

        internal bool AddDevice(int iBus, int iDrop, int iRack, int iPos, string DeviceReference, string DeviceVersion)
        {
            bool retVal = false;
            UnityProServer.IRack rack = null;

            try
            {
                rack = GetRack(iBus, iDrop, iRack);
                if (rack != null)
                {
                    // 0 rack : Occupant local modules => 4 first modules are TSXITF##
                    if (iRack < 1)
                    {
                        // Any rack number below 1, including negative ones, takes this path. If
                        // the slot holds a module with a part number, that module is deleted so
                        // the new one can be added at iPos.
                        UnityProServer.Module module = rack.Modules.Item(iPos, -1, -1, null);
                        // TSXITF## correspond to empty modules
                        if ( module != null && module.PartNumber != null )
                        {
                            // Remove TSXITF##
                            rack.Modules.DeleteChild(iPos, 0);
                        }
                    }
                    // On racks numbered 1 or above, the module is added without first clearing the
                    // position.
                    rack.Modules.AddChild(iPos, 0, DeviceReference, DeviceVersion);
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Cannot add in Unity the module {0} / V{1} on rack {2} at position {3} on drop {4} on bus {5} due to the following issue : {6}", DeviceReference, DeviceVersion, iRack, iPos, iDrop, iBus, ex.Message));
                retVal = false;
            }
            if ( ReleaseInterface(rack, true) ) rack = null;

            return retVal;
        }

        internal bool RemoveDevice(int iBus, int iDrop, int iRack, int iExtRack, int iPos)
        {
            bool retVal = false;
            UnityProServer.IRack rack = null;

            try
            {
                rack = GetRack(iBus, iDrop, iRack);
                // GetRack returns null when the lookup fails. This line then throws, and the catch
                // reports false.
                rack.Modules.DeleteChild(iPos, 0);
                retVal = true;
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Cannot remove in Unity the the module on rack {0} at position {1} on drop {2} on bus {3} due to the following issue : {4}", iRack, iPos, iDrop, iBus, ex.Message));
                retVal = false;
            }
            if ( ReleaseInterface(rack, true) ) rack = null;

            return retVal;
        }
        #endregion Unity application object modifications

        #region Public Static Methods
        internal static PServerDriverImplementation GetInstance()
        {
            // The first call creates the instance and later calls return it. Nothing here launches
            // the server, so LaunchUnity must still be called.
            if (_Instance == null)
            {
                _Instance = new PServerDriverImplementation();
            }
            return _Instance;
        }
        #endregion Public Static Methods

        #region Private Methods
        /// <summary>
        /// Check Unity objects instances
        /// </summary>
        /// <returns></returns>
        private bool bCheckUnityServerObjects()
        {
            // Check
            bool retVal = true;
            // All three objects must exist. A launch without a startup file still creates the
            // context, so it passes this check too.
            if (_oPSVRBroker == null || _oPSVRBrokerContext == null || _oAppUnityPro == null)
            {
                retVal = false;
            }

            return retVal;
        }

        //--> Free Unity interface.
        public bool ReleaseInterface(object oInterface, bool bGargageCollector)
        {
            bool retVal = false;

            if (oInterface != null)
            {
                try
                {
                    // Decrements the runtime callable wrapper's reference count; the underlying
                    // COM object is freed once that count reaches zero.
                    Marshal.ReleaseComObject(oInterface);
                    retVal = true;
                }
                catch
                {
                    _log.Error("PServerDriverImplementation::ReleaseInterface : Error on release Com Object");
                }
            }

            if (bGargageCollector)
            {
                // This runs even when oInterface was null, so every call with the flag set
                // performs a full collection.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            // True only when a non-null object was released without error.
            return retVal;
        }

        private UnityProServer.IDrop GetDrop(int iBus, int iDrop)
        {
            UnityProServer.IConfNode bus = null;
            UnityProServer.IDrops drops = null;
            UnityProServer.IDrop drop = null;

            try
            {
                // The bus from GetBus is cast to IConfNode to reach ChildrenList. A failed cast
                // gives null, and the next line throws into the catch with drop still null.
                bus = GetBus(iBus) as UnityProServer.IConfNode;
                drops = bus.ChildrenList() as UnityProServer.IDrops;
                // Selects the drop by its number, passing fixed values for the remaining
                // arguments.
                drop = drops.Item(iDrop, 0, -1, null);
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Cannot retrieve in Unity the following drop {0} on bus {1} due to the following issue : {2}", iDrop, iBus, ex.Message));
            }
            // The intermediate bus and drop-list wrappers are released here. The drop itself is
            // returned unreleased, and the caller must release it after use.
            if (ReleaseInterface(bus, true)) bus = null;
            if (ReleaseInterface(drops, true)) drops = null;

            return drop;
        }

        private UnityProServer.IRack GetRack(int iBus, int iDrop, int iRack)
        {
            UnityProServer.IDrop drop = null;
            UnityProServer.IRack rack = null;

            try
            {
                drop = GetDrop(iBus, iDrop);
                // A null drop from GetDrop throws here and is logged as a rack lookup failure.
                rack = drop.Racks.Item(iRack, 0, -1, null);
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Cannot retrieve in Unity the following rack {0} on drop {1} on bus {2} due to the following issue : {3}", iRack, iDrop, iBus, ex.Message));
            }
            // As in GetDrop, only the intermediate drop is released. The rack goes to the caller,
            // which releases it after use.
            if (ReleaseInterface(drop, true)) drop = null;

            return rack;
        }
        #endregion Private Methods
    }
}
