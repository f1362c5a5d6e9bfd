/*
 * Turns a saved I/O definition (a local rack plus remote areas, with counts of analog, discrete
 * and expert modules and spare percentages) into a rack topology for the selected CPU, and writes
 * it to the control unit's edition file. Load and Save move the AutoConfigurationV2 data to and
 * from XML. Generate then runs InitializeModulesList, which expands the counts into one list entry
 * per module, and GenerateXAFConfiguration, which sizes local, extended and remote racks, builds
 * the bus/drop/rack/module tree in _ConfToGenerate and adds power supplies. These steps share
 * state through fields: the CPU catalog entry, the device lists, the remote-area list and the
 * spare-slot counts, so InitializeModulesList must run before the generation step. Problems go
 * into the shared error manager, and its blocking entries decide whether generation counts as
 * done.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System.ComponentModel;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.UnityDriver;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ConfigurationBuilder;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ProductCatalog;
using MELSALIO.PSxControllerSizer.Interface.ToBeRemoved;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// Keeps the user's choices in Data and the CPU limits read from the hardware catalog. The CPU
    /// and remote-area methods edit Data, and Generate consumes it.
    /// </summary>
    public class AutoConfigurationOldModelV2 : AutoConfigurationOldModel
    {
        /////////////////////////////////////////////////////////////////////
        // step 1 configuration
        /////////////////////////////////////////////////////////////////////
        #region step 1 constant
        public const string SELECTION_UI = "SELECTION";
        public const string IO_DEFINITION_UI = "IO_DEFINTION";

        public const string CHANNELS_8 = "8";
        public const string CHANNELS_16 = "16";
        public const string CHANNELS_32 = "32";
        public const string CHANNELS_64 = "64";

        public const string CPU_FAMILY_M580 = "M580";

        public const string LOCAL_M580_BUS_NAME = "XBusM580";
        public const string LOCAL_M340_BUS_NAME = "XBusMicro Basic";
        public const string REMOTE_BUS_NAME = "BusRIODIO";

        public const string LOCAL_RACK = "Local";
        public const string EXTENDED_RACK = "Extended";
        public const string REMOTE_RACK = "Remote";
        public const int REMOTE_BUS_NUMBER = 2;

        public const string POWER_SUPPLY = "PowerSupply";

        public const string DEVICE_REF_SUPPLY = "BMXCPS";

        /// <summary>
        /// Slot positions of a BME_XBP_1200 rack where modules marked with ETHERNET_DEVICE_REF are
        /// never placed. There are four entries, so each Count() on it subtracts 4 slots.
        /// </summary>
        private static int[] BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE = new int[] { 2, 8, 10, 11 };

        public const string DEVICE_FAMILY_ANALOG = "Analog";
        public const string DEVICE_FAMILY_DISCRETE = "Discrete";

        /// <summary>
        /// Compared with characters 1-2 of a part number (Substring(1, 2)) to separate the modules
        /// that need forbidden-slot handling and an Ethernet-capable rack from the others.
        /// </summary>
        public const string ETHERNET_DEVICE_REF = "ME";
        public const string REMOTE_DROP = "M580 Drop for Ethernet";

        public const string CRA = "CRA";

        /// <summary>
        /// REMOTE_CRA heads plain remote drops and also supplies the per-drop analog and discrete
        /// channel limits. REMOTE_CRA_ETH heads drops whose rack part number carries
        /// ETHERNET_DEVICE_REF at characters 1-2.
        /// </summary>
        public const string REMOTE_CRA = "BMX CRA 31210";
        public const string REMOTE_CRA_ETH = "BME CRA 31210";
        public const string REMOTE_CRA_VERSION = "01.00";

        /// <summary>
        /// Largest rack size the upgrade loops step up to. Once a rack of this size is reached, the
        /// code stops looking for bigger racks and either gives up spare slots or reports an error.
        /// </summary>
        public const int MAX_SLOT_NUMBER_OF_RACK = 12;

        private const string BME_XBP_1200 = "BME XBP 1200";
        private const string BMX_DRA_1605 = "BMX DRA 1605";

        public const int MAX_REMOTE_DROP_NUMBER = 16;
        #endregion

        #region step 1 fields
        /// <summary>
        /// Limits copied from the CPU catalog entry by ChangeCPU and OnCPUSelected. A value that
        /// fails int.TryParse leaves 0.
        /// </summary>
        private int _Max_EthDevice_Number;
        public int Max_EthDevice_Number { get { return _Max_EthDevice_Number; } }
        private int _Max_DisDevice_Number;
        public int Max_DisDevice_Number { get { return _Max_DisDevice_Number; } }
        private int _Max_AnaDevice_Number;
        public int Max_AnaDevice_Number { get { return _Max_AnaDevice_Number; } }
        public int Cur_EthDevice_Number { get; set; }
        public int Cur_DisDevice_Number { get; set; }
        public int Cur_AnaDevice_Number { get; set; }
        /// <summary>
        /// Maximum number of remote drops for the current CPU. It bounds how many drops the remote
        /// sizing loops may create for one area.
        /// </summary>
        private int _Max_RemoteDropNumber;
        /// <summary>
        /// Catalog entry of the selected CPU, refilled in place by GetCPUInfo. Generation reads its
        /// family, slot count and limits throughout.
        /// </summary>
        private Device _CPU_Obj;
        /// <summary>
        /// Local modules, one entry per module to plug. A module type needed several times is the
        /// same object added several times.
        /// </summary>
        private List<CHWCatalogObject> _LocalDeviceList;
        /// <summary>
        /// Points to the device list of the remote area being processed, or is null while a local
        /// rack is processed. AddDeviceInList and AddExpertDeviceInList append to whatever list it
        /// points to.
        /// </summary>
        private List<CHWCatalogObject> _RemoteAreaDeviceList;
        /// <summary>
        /// One RemoteArea per remote rack entry of IODefinition. InitializeModulesList rebuilds it,
        /// and GenerateXAFConfiguration walks it in order.
        /// </summary>
        private List<RemoteArea> _ListOfRemoteArea;
        /// <summary>
        /// Area being generated. AddRemoteDropAndRack takes the drop area name from it, and the
        /// sizing methods take its minimum rack count.
        /// </summary>
        private RemoteArea _currentArea;
        /// <summary>
        /// Tree under construction. CreateProject replaces it, the fill methods add to it, and both
        /// GenerateXAFConfiguration and Generate save it.
        /// </summary>
        private ConfigurationBuilder.Model.ConfigurationModelV2 _ConfToGenerate;
        #endregion

        #region debug extra
        /// <summary>
        /// Process-wide error store. Generate first clears the entries of this function, and
        /// BlockingIssues counts the blocking entries left in it.
        /// </summary>
        private MELSALIO.PSxBuilder.Interface.Manager.IErrorManager _errorManagement = MELSALIO.PSxBuilder.Utilities.ErrorManagement.GetInstance();
        private MELSALIO.PSxBuilder.Utilities.GlobalData _globalData = MELSALIO.PSxBuilder.Utilities.GlobalData.GetInstance();
        #endregion

        /// <summary>
        /// Supplies the output file path and the options read by Generate.
        /// </summary>
        private ConfigurationBuilder.ConfigurationBuilder ConfBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;
        private ILogger _log = Common.Utilities.ApplicationContext.Logger;
        #region constructor
        /// <summary>
        /// Starts with empty device and remote-area lists. Data stays null until Load or external
        /// assignment sets it.
        /// </summary>
        public AutoConfigurationOldModelV2(string EventManagerName)
            : base(EventManagerName)
        {
            _LocalDeviceList = new List<CHWCatalogObject>();
            _ListOfRemoteArea = new List<RemoteArea>();
            Generated = false;
        }
        #endregion

        #region Getter / Setter
        /// <summary>
        /// Deserialized configuration. The methods below treat IODefinition.Rack[0] as the local
        /// rack and every later entry as a remote area.
        /// </summary>
        public AutoConfigurationV2 Data { get; set; }

        /// <summary>
        /// Returns every error currently held by the shared error manager, not only those raised by
        /// this class.
        /// </summary>
        public List<IError> ErrorList
        {
            get
            {
                return this._errorManagement.GetErrorList();
            }
        }

        public Rack DefaultRemoteArea { get; private set; }

        /// <summary>
        /// Returns the catalog's own list. The other lists below are new List instances that hold
        /// the same Device objects.
        /// </summary>
        public List<Device> TStampDeviceList { get { return HWPrivateCatalog.GetInstance().currentHWPrivateCat.TStampDeviceList; } }
        public List<Device> AnalogDeviceList { get { return new List<Device>(HWPrivateCatalog.GetInstance().currentHWPrivateCat.Data.Analog.List); } }
        public List<Device> DigitalDeviceList { get { return new List<Device>(HWPrivateCatalog.GetInstance().currentHWPrivateCat.Data.Discrete.List); } }
        public List<Device> PowerSupplyList { get { return new List<Device>(HWPrivateCatalog.GetInstance().currentHWPrivateCat.Data.Supply.List); } }
        public List<Device> RackList { get { return new List<Device>(HWPrivateCatalog.GetInstance().currentHWPrivateCat.Data.Rack.List); } }
        public List<Device> M580CPUList { get { return new List<Device>(M580XmlHardwareCatalog.GetInstance().Root.Data.PLC.List); } }
        public List<Device> M340CPUList { get { return new List<Device>(M340XmlHardwareCatalog.GetInstance().Root.Data.PLC.List); } }

        /// <summary>
        /// Set by Generate: true on success, and also on failure when no blocking error was
        /// recorded.
        /// </summary>
        public bool Generated { get; set; }

        public Device CPU_Obj
        {
            get { return _CPU_Obj; }
        }

        /// <summary>
        /// Number of remote areas, kept at IODefinition.Rack.Count - 1 by Load,
        /// AddAndInitRemoteArea and OnCPUSelected. InitDefaultObjects uses it to decide how many
        /// remote racks to build.
        /// </summary>
        private int _remoteAreaNumber = 1;
        public int RemoteAreaNumber
        {
            get { return _remoteAreaNumber; }
        }
        #endregion

        #region load/save
        /// <summary>
        /// Replaces Data with the XML content of fileName and accepts it only at version 02.00. A
        /// missing or different version, or any read or parse exception, is logged and returns
        /// false. After a successful load it scans the remote cabinet names to set the number that
        /// the next remote area will get.
        /// </summary>
        public override bool Load(string fileName)
        {
            if (Data != null)
            {
                Data = null;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(AutoConfigurationV2));

                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    Data = (AutoConfigurationV2)serializer.Deserialize(reader);
                    // Runs before the version checks, so the remote-area count is updated even
                    // when the file is then rejected.
                    _remoteAreaNumber = Data.IODefinition.Rack.Count - 1;
                }

                if (Data != null)
                {
                    if (Data.Version == null)
                    {
                        Common.Utilities.ApplicationContext.Logger.Error(string.Format("Wrong Auto configuration version cannot read file : {0} at version {1}", fileName, 1), new object[0]);
                        return false;
                    }

                    if (Data.Version != "02.00")
                    {
                        Common.Utilities.ApplicationContext.Logger.Error(string.Format("Wrong Auto configuration  version cannot read file : {0} at version {1}", fileName, Data.Version), new object[0]);
                        return false;
                    }


                    //load last index for remote drop.
                    _NewRemoteAreaIndex = 1;
                    // Remote cabinets are named with the translated remote header followed by a
                    // number, and the highest suffix decides the next index. Example: suffixes 1
                    // and 3 leave _NewRemoteAreaIndex at 4.
                    List<Rack> remoteAreas = Data.IODefinition.Rack.FindAll(p => p.Cabinet.Name.Contains(Translations_EN.AutoConfiguration_COLUMN_HEADER_REMOTE));
                    foreach (Rack oRack in remoteAreas)
                    {
                        string label = oRack.Cabinet.Name.Substring(0, Translations_EN.AutoConfiguration_COLUMN_HEADER_REMOTE.Length);
                        // Spaces are stripped so that a suffix such as " 3" parses. A suffix that
                        // is not a number is ignored.
                        string index =  oRack.Cabinet.Name.Substring(Translations_EN.AutoConfiguration_COLUMN_HEADER_REMOTE.Length).Replace(" ","");
                        int indexRemote=0;
                        if (int.TryParse(index, out indexRemote))
                        {
                            if (indexRemote >= _NewRemoteAreaIndex)
                            {
                                _NewRemoteAreaIndex = indexRemote + 1;
                            }
                        }
                    }
                
                }

            }
            catch (Exception e)
            {
                Common.Utilities.ApplicationContext.Logger.Error(e.Message, new object[0]);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes Data as indented XML. With Data null nothing is written and true is still
        /// returned. A serialization exception is logged and returns false.
        /// </summary>
        public override bool Save(string fileName)
        {
            if (Data != null)
            {
                try
                {
                    // Stamping the version here means a file saved by this class always passes the
                    // version check in Load.
                    Data.Version = "02.00";
                    XmlSerializer serializer = new XmlSerializer(typeof(AutoConfigurationV2));

                    using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings() { Indent = true }))
                    {
                        serializer.Serialize(writer, Data);
                    }
                }
                catch (Exception e)
                {
                    Common.Utilities.ApplicationContext.Logger.Error(e.Message, new object[0]);
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region generate
        /// <summary>
        /// Runs the full generation without a view model or worker, so no progress is reported.
        /// </summary>
        public bool Generate(out string GenerationStatus, out bool bAnalyzeOK, bool UnityGeneration = true)
        {
            return Generate(null, null, null, out GenerationStatus, out bAnalyzeOK, UnityGeneration);
        }

        /// <summary>
        /// Runs the whole generation. It clears earlier errors, deletes the old output file, builds
        /// the device lists, then sizes and fills the racks. When UnityGeneration is set, it also
        /// applies part-number exceptions and saves again. Each later stage runs only while
        /// BlockingIssues finds nothing blocking. Returns Generated, with GenerationStatus holding
        /// the matching message.
        /// </summary>
        public bool Generate(IAutoConfigurationProperties ViewModelProperties, BackgroundWorker bw, DoWorkEventArgs we, out string GenerationStatus, out bool bAnalyzeOK, bool UnityGeneration=true)
        {
            // On commence par reinitialiser les flag
            Generated = false;

            bool retVal = true;
            bAnalyzeOK = true;
            GenerationStatus = "";

            // The file is deleted up front, so a run that stops early leaves no file from an
            // earlier run.
            string sFileLocation = ConfBuilder.CurrentControlUnitFileInfo.UnityEditionFile;
     
            // Sets the progress weights. With the option set, the stages add 10, 10 and 20, and
            // success jumps to 100. Without it they add 40 and 40, plus 20 when UnityGeneration
            // runs.
            bool UnityUsed = ConfBuilder.GetOptions().IsUnityUsed;

            if (ViewModelProperties != null)
                ViewModelProperties.ProgressPercent = 0;

            // error managemen : clean all Error for this function
            this._errorManagement.CleanErrorsFromFunction(this._EventManagerName);
            this._errorManagement.CleanErrorsFromFunction(MELSALIO.PSxBuilder.Utilities.Properties.Resources.GENERIC_FUNCTION);

            // delete file first if exists
            if (System.IO.File.Exists(sFileLocation))
                System.IO.File.Delete(sFileLocation);



            // initialize local list
            UpdateStepProgress(ViewModelProperties, bw, Translations_EN.AutoConfiguration_MSG_GENERATE_STEP_INIT_DEVICE_LIST);
            // Must run first: it fills _CPU_Obj, the device lists and the spare counts that
            // GenerateXAFConfiguration reads.
            retVal = InitializeModulesList();
            if (ViewModelProperties != null)
                ViewModelProperties.ProgressPercent += UnityUsed ? 10 : 40;

            // if blocking issues stop process
            if (!BlockingIssues(retVal))
            {
                UpdateStepProgress(ViewModelProperties, bw, Translations_EN.AutoConfiguration_MSG_GENERATE_STEP_INIT_CONF);
                // GenerateXAFConfiguration saves the tree itself; the save in the next stage
                // overwrites that file after the part-number exceptions.
                retVal &= GenerateXAFConfiguration();
                if (ViewModelProperties != null)
                    ViewModelProperties.ProgressPercent += UnityUsed ? 10 : 40;
            }

            // BlockingIssues returns false whenever retVal is true, so this stage runs on success
            // and also on failures that left only non-blocking errors.
            if (UnityGeneration && !BlockingIssues(retVal))
            {
                UpdateStepProgress(ViewModelProperties, bw, Translations_EN.AutoConfiguration_MSG_GENERATE_STEP_INIT_ACCESSORIES_CONF);
                ParseXAFFileForExceptionalCases();
                _ConfToGenerate.Save(sFileLocation);
                if (ViewModelProperties != null)
                    ViewModelProperties.ProgressPercent += 20;
            }

            // managment generation status
            if (retVal)
            {
                Generated = true;
                // Any entry still held by the error manager, even from another function, switches
                // the message to the with-warnings variant.
                GenerationStatus = _errorManagement.GetErrorList().Count > 0 ? Translations_EN.AutoConfiguration_MSG_GENERATION_DONE_OK_WITH_WARNINGS : Translations_EN.AutoConfiguration_MSG_GENERATION_DONE_OK;

                if (ViewModelProperties != null)
                    ViewModelProperties.ProgressPercent = 100;
            }
            else
            {
                // A failed run still counts as generated when none of this function's errors is
                // blocking or averts a solution; the status then reads as success.
                Generated = !BlockingIssues(retVal); //blocking issues = configuration imposible to build in LPXL
                if(BlockingIssues(retVal))
                {
                    GenerationStatus = Translations_EN.AutoConfiguration_MSG_GENERATION_DONE_KO;
                }
                else
                {
                    GenerationStatus = _errorManagement.GetErrorList().Count > 0 ? Translations_EN.AutoConfiguration_MSG_GENERATION_DONE_OK_WITH_WARNINGS : Translations_EN.AutoConfiguration_MSG_GENERATION_DONE_OK;
                }
                
            }
            return Generated;
        }

        /// <summary>
        /// Appends T to three fixed module references wherever they appear in any rack of any drop
        /// of any bus. Buses with no drop list are skipped.
        /// </summary>
        private void ParseXAFFileForExceptionalCases()
        {
            foreach (IConfBus oBus in _ConfToGenerate.Conf.GlobalNode.Bus)
            {                       
                if (oBus.Drop != null)
                {            
                    foreach (IConfDrop oDrop in oBus.Drop)
                    {
                        foreach (IConfRack oRack in oDrop.Rack)
                        {
                            foreach (IConfModule oModule in oRack.Module)
                            {
                                if (oModule.Ref.Equals("BMXCPS3540"))
                                    oModule.Ref += "T";

                                if (oModule.Ref.Equals("BMXDDI1604"))
                                    oModule.Ref += "T";
                                if (oModule.Ref.Equals("BMXDRA0804"))
                                    oModule.Ref += "T";
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Function branches rack configuration
        /// <summary>
        /// Resets Data to an empty configuration with one local rack and _remoteAreaNumber remote
        /// racks, each with empty analog, digital, expert-module and spare sections. MaxRemoteArea
        /// is read before Data is replaced, so Data must already be set. SizerVersion is fixed to
        /// 2.
        /// </summary>
        internal void InitDefaultObjects()
        {
            int maxArea = Data.MaxRemoteArea;
           
            Data = new AutoConfigurationV2();
            Data.MaxRemoteArea = maxArea;
            Data.SizerVersion = 2;
            //step 1
            Data.Selection = new Selection();
            Data.Selection.Racks = new Racks();
            Data.Selection.Racks.Rack = new List<Rack>();

            //step2
            Data.CPU = new CPU();
            //step3
            Data.IODefinition = new IODefinition();
            Data.IODefinition.Rack = new List<Rack>();
            // Index 0 becomes the local rack and every later index a remote rack. Example:
            // _remoteAreaNumber 2 gives three racks.
            for (int i = 0; i <= _remoteAreaNumber; ++i)
            {
                Rack oRack = new Rack();

                oRack.Type = i == 0 ? AutoConfigurationOldModelV2.LOCAL_RACK : AutoConfigurationOldModelV2.REMOTE_RACK;

                oRack.Analogic = new Analogic();
                oRack.Analogic.Input = new List<Input>();
                oRack.Analogic.Output = new List<Output>();

                oRack.Digital = new Digital();
                oRack.Digital.AlternativeCurrent = new AlternativeCurrent();
                oRack.Digital.AlternativeCurrent.Input = new List<Input>();
                oRack.Digital.AlternativeCurrent.Output = new List<Output>();

                oRack.Digital.DirectCurrent = new DirectCurrent();
                oRack.Digital.DirectCurrent.Input = new List<Input>();
                oRack.Digital.DirectCurrent.Output = new List<Output>();

                oRack.Digital.TimeStamp = new DigitalList();
                oRack.Digital.TimeStamp.Input = new List<Input>();
                oRack.Digital.TimeStamp.Output = new List<Output>();

                oRack.Modules = new Modules();
                oRack.Modules.Counting = new List<Expert>();
                oRack.Modules.Motion = new List<Expert>();
                oRack.Modules.ThirdParty = new List<Expert>();
                oRack.Modules.Ethernet = new List<Expert>();
                oRack.Modules.Communication = new List<Expert>();

                oRack.Spare = new Spare();

                Data.IODefinition.Rack.Add(oRack);
            }
        }

        /// <summary>
        /// Appends the remote rack template from the default XML in the resources folder and names
        /// its cabinet with the next remote index. Returns the new remote-area count, or -1 when
        /// MaxRemoteArea is reached or loading fails; a failure is logged.
        /// </summary>
        internal int AddAndInitRemoteArea()
        {
            // Rack.Count - 1 is the number of remote areas. Example: with MaxRemoteArea 3 and
            // three remote racks, nothing is added.
            if (Data.IODefinition.Rack.Count - 1 < Data.MaxRemoteArea)
            {
                AutoConfigurationV2 defaultAutoConfig = new AutoConfigurationV2();
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(AutoConfigurationV2));
                    string xmlName = _environment.ResourcesPath + "\\" + MELSALIO.PSxBuilder.Resources.Constants.AutoConfiguration_DEFAULT_XML_FILE;
                    using (XmlReader reader = XmlReader.Create(xmlName))
                    {
                        defaultAutoConfig = (AutoConfigurationV2)serializer.Deserialize(reader);
                    }

                    // First throws when the template has no remote rack; the catch logs it and the
                    // method returns -1.
                    Rack rackRemote = defaultAutoConfig.IODefinition.Rack.First<Rack>(p => p.Type.Equals(AutoConfigurationOldModelV2.REMOTE_RACK));
                    Data.IODefinition.Rack.Add(rackRemote);

                    _remoteAreaNumber = Data.IODefinition.Rack.Count - 1;

                    {
                        Cabinet cabinet = rackRemote.Cabinet;
                        // Post-increment: the cabinet gets the current index and the next call
                        // gets the one after. Example: index 4 appends " 4" and leaves 5.
                        cabinet.Name = cabinet.Name + " " + _NewRemoteAreaIndex++.ToString();
                        return _remoteAreaNumber;
                    }
                }
                catch (Exception e)
                {
                    Common.Utilities.ApplicationContext.Logger.Error(e.Message, new object[0]);
                }
            }
            
            return -1;
        }

        /// <summary>
        /// index counts remote areas from 0, so Rack[index + 1] is removed. Returns the new remote
        /// count, or -1 when index is past the last remote area. Example: with two remote areas,
        /// index 1 removes Rack[2] and returns 1.
        /// </summary>
        internal int DelRemoteArea(int index)
        {
            if (index < Data.IODefinition.Rack.Count - 1)
            {
                Data.IODefinition.Rack.RemoveAt(index + 1);
                _remoteAreaNumber--;
                return _remoteAreaNumber;
            }
            return -1;
        }

        private int _NewRemoteAreaIndex = 1;


        /// <summary>
        /// Sets the CPU reference, reloads its catalog entry into _CPU_Obj and refreshes the drop,
        /// discrete, analog and Ethernet limits. For CPU_FAMILY_M580 one slot is taken off the
        /// Ethernet limit, matching the extra Ethernet device that InitializeModulesList counts on
        /// that family's local rack.
        /// </summary>
        internal void ChangeCPU(string CPU_PartNumber)
        {
            Data.CPU.Reference = CPU_PartNumber;
            if (_CPU_Obj == null)
                _CPU_Obj = new Device();
            HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetCPUInfo(Data.CPU.Reference, _CPU_Obj);
            _Max_RemoteDropNumber = _CPU_Obj.NbMaxRIODIODrop;
            int.TryParse(_CPU_Obj.NbMaxDiscreteIO, out _Max_DisDevice_Number);
            int.TryParse(_CPU_Obj.NbMaxAnalogIO, out _Max_AnaDevice_Number);
            int.TryParse(_CPU_Obj.NbMaxModuleEthernet, out _Max_EthDevice_Number);
            if (_CPU_Obj.Family.Equals(AutoConfigurationOldModelV2.CPU_FAMILY_M580))
                _Max_EthDevice_Number--;
            
        }

        /// <summary>
        /// Applies a new CPU choice and keeps the remote areas consistent with it. If the new CPU
        /// supports remote drops and the old one did not, one remote area is added. If the new CPU
        /// supports none, every rack after the local one is removed. The limits are then reloaded,
        /// and here the Ethernet limit is always reduced by one.
        /// </summary>
        internal void OnCPUSelected(string CPU_PartNumber)
        {            
            //save if PLC are rio enabled
            GetCurrentCPUFamily();
            // GetCurrentCPUFamily just refreshed _CPU_Obj for the old reference, so this flag
            // describes the previous CPU.
            bool bWasRIOEnabled = _CPU_Obj.NbMaxRIODIODrop > 0;

            Data.CPU.Reference = CPU_PartNumber;

            // The second refresh reflects the reference set just above.
            GetCurrentCPUFamily();
            bool bIsRIOEnabled = _CPU_Obj.NbMaxRIODIODrop > 0;
            if (bIsRIOEnabled)
            {
                //on plc selection add a remote area if needed
                if (!bWasRIOEnabled)
                    AddAndInitRemoteArea();
            }
            else
            {
                //delete all racks except rack local
                int iNbRack = Data.IODefinition.Rack.Count - 1;
                // Removes from the end down to index 1, so the indexes of the racks still to be
                // removed stay valid.
                for (int i = iNbRack; i > 0; --i)
                    Data.IODefinition.Rack.RemoveAt(i);
                _remoteAreaNumber = 0;
            }

            // The limits are read into a separate Device, so _CPU_Obj keeps the entry loaded by
            // GetCurrentCPUFamily.
            _Max_RemoteDropNumber = _CPU_Obj.NbMaxRIODIODrop;
            Device cpuObject = new Device();
            HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetCPUInfo(Data.CPU.Reference, cpuObject);
            int.TryParse(cpuObject.NbMaxDiscreteIO, out _Max_DisDevice_Number);
            int.TryParse(cpuObject.NbMaxAnalogIO, out _Max_AnaDevice_Number);
            int.TryParse(cpuObject.NbMaxModuleEthernet, out _Max_EthDevice_Number);
            _Max_EthDevice_Number--;
        }

        /// <summary>
        /// Refreshes _CPU_Obj from the current CPU reference as a side effect. Returns its family,
        /// or an empty string when the catalog lookup fails.
        /// </summary>
        public string GetCurrentCPUFamily()
        {
            if (this._CPU_Obj == null)
                this._CPU_Obj = new Device();
            if (HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetCPUInfo(this.Data.CPU.Reference, this._CPU_Obj))
                return this._CPU_Obj.Family;
            return "";
        }
        #endregion

        #region private function

        /// <summary>
        /// Shows the step text only when a view model is given.
        /// </summary>
        private void UpdateStepProgress(IAutoConfigurationProperties ViewModelProperties, BackgroundWorker bw, string sMsgStep)
        {
            if (null != ViewModelProperties)
            {
                ViewModelProperties.StepProgress = sMsgStep;
            }
        }

        /// <summary>
        /// Formats the step text with string.Format before showing it.
        /// </summary>
        private void UpdateStepProgress(IAutoConfigurationProperties ViewModelProperties, BackgroundWorker bw, string sFormat, params object[] arg)
        {
            UpdateStepProgress(ViewModelProperties, bw, string.Format(sFormat, arg));
        }

        /// <summary>
        /// Expands the I/O definition into module lists: local modules go to _LocalDeviceList, and
        /// each remote area gets a RemoteArea with its own list. For each rack it parses the spare
        /// values, adds expert modules, then analog and discrete modules sized by
        /// AddAnaOrDisDeviceModule, and checks them against the CPU's Ethernet, analog, discrete
        /// and drop limits. Any breach is raised and makes the result false. Too many drops from
        /// the minimum rack counts, or too many Ethernet devices, also stop processing early.
        /// </summary>
        private bool InitializeModulesList()
        {
            bool retVal = true, tmpRetVal = true;

            try
            {
                HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                if (_CPU_Obj == null)
                    _CPU_Obj = new Device();

                // Get site info corresponding to selected site type
                retVal &= tmpRetVal = HWCat.GetCPUInfo(this.Data.CPU.Reference, this._CPU_Obj);
                // A missing CPU entry is reported, but processing continues with whatever _CPU_Obj
                // holds.
                if (!tmpRetVal)
                    RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Cannot access Private HWCat");

                _Max_RemoteDropNumber = _CPU_Obj.NbMaxRIODIODrop;
                Device cra = new Device();
                // The CRA channel limits are needed only for remote racks, and remote racks are
                // processed only for this family, so cra is loaded only here.
                if (_CPU_Obj.Family.Equals(CPU_FAMILY_M580))
                    HWCat.GetDeviceInfo(
                            HWCat.GetDeviceFamily(REMOTE_CRA)
                            , REMOTE_CRA
                            , cra);

                // Lists and spare counters from a previous run are reset, so a repeated Generate
                // starts from empty state.
                _LocalDeviceList.Clear();
                _LocalSpareSlotNumberbyRack = 0;
                _localSpareSlotNumber = 0;

                _ListOfRemoteArea.Clear();
                _RemoteSpareSlotNumberbyRack = 0;
                _remoteSpareSlotNumber = 0;

                // Channel totals and drop counters accumulate over all processed racks, local and
                // remote. iRemoteRackNb is the running drop total of all areas; iRemoteNbRack is
                // the drop count of the current area.
                int iLocalNbIO = 0, iLocalNbDis = 0;
                int iCurrentlyPluggedETHDevices = 0;
                int iRemoteRackNb = 0;
                int iRemoteNbRack = 0;

                // For each Rack router on local rack
                foreach (Rack RackNode in Data.IODefinition.Rack)
                {
                    // If device configuration on Remote Rack and PLCM5X then initialize M580 Remote List
                    // or local rack : can use expert module but only Ethernet communication ...
                    if ((RackNode.Type.Equals(AutoConfigurationOldModelV2.REMOTE_RACK) && _CPU_Obj.Family.Equals(CPU_FAMILY_M580))
                        || RackNode.Type.Equals(AutoConfigurationOldModelV2.LOCAL_RACK))
                    {
                        // Only the local rack, and remote racks when the CPU belongs to
                        // CPU_FAMILY_M580, reach here; any other rack is skipped. The alias is
                        // cleared so a local rack never writes into the previous area's list.
                        _RemoteAreaDeviceList = null;
                       
                        if (RackNode.Type.Equals(AutoConfigurationOldModelV2.REMOTE_RACK))
                        {
                            RemoteArea currentRemoteArea = new RemoteArea();
                            currentRemoteArea._bIsRackExtended = RackNode.ExtendedRack;
                            int.TryParse(RackNode.MinNumber,out currentRemoteArea._MinimumNumberOfRack);
                            currentRemoteArea._AreaName = RackNode.Cabinet.Name;
                            // Drops needed for the area's minimum rack count. With extended racks,
                            // two racks share a drop, so MinNumber 5 gives 5/2 + 5%2 = 3 drops;
                            // without them it gives 5.
                            iRemoteNbRack = currentRemoteArea._bIsRackExtended ? currentRemoteArea._MinimumNumberOfRack/2 + currentRemoteArea._MinimumNumberOfRack% 2 : currentRemoteArea._MinimumNumberOfRack;
                            iRemoteRackNb += iRemoteNbRack;
                            // Checked on the running total of all areas so far. Example: areas
                            // needing 3 and 14 drops exceed a 16-drop CPU at the second area, and
                            // the method returns false at once.
                            if (iRemoteRackNb > _CPU_Obj.NbMaxRIODIODrop)
                            {// Cannot generate more than 16 Drop !!!!!!!!!!
                                RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_REMOTE_RACK, "InitializeModulesList");
                                return false;
                            }
                            _ListOfRemoteArea.Add(currentRemoteArea );
                            // Modules of this remote rack reach the area's own list through this
                            // alias.
                            _RemoteAreaDeviceList = currentRemoteArea._RemoteDeviceList;
                        }

                        // Both stay 0 when the rack has no spare section.
                        int iSpareDisIOPercent = 0, iSpareAnaIOPercent = 0;
                        //
                        if (RackNode.Spare != null)
                        {
                            // Spare values may carry a percent sign. Example: "15%" parses to 15.
                            retVal &= tmpRetVal = int.TryParse(RackNode.Spare.Dis_IO.Replace("%", ""), out iSpareDisIOPercent);
                            retVal &= tmpRetVal = int.TryParse(RackNode.Spare.Ana_IO.Replace("%", ""), out iSpareAnaIOPercent);
                            // The slot spare goes into both the per-rack and the total field for
                            // the rack type. Every rack of the same type overwrites them, so they
                            // end up holding the last value parsed.
                            retVal &= tmpRetVal &= (RackNode.Type.Contains(LOCAL_RACK)
                                ? int.TryParse(RackNode.Spare.Slots.Replace("%", ""), out _LocalSpareSlotNumberbyRack)
                                : int.TryParse(RackNode.Spare.Slots.Replace("%", ""), out _RemoteSpareSlotNumberbyRack));
                            retVal &= tmpRetVal &= (RackNode.Type.Contains(LOCAL_RACK)
                                ? int.TryParse(RackNode.Spare.Slots.Replace("%", ""), out _localSpareSlotNumber)
                                : int.TryParse(RackNode.Spare.Slots.Replace("%", ""), out _remoteSpareSlotNumber));
                            if (!tmpRetVal)
                                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Unable to get Spare definitions from data loaded");
                        }

                        Modules oModules = RackNode.Modules;
                        // For each Expert Module
                        {
                            // if Ethernet
                            if (oModules.Ethernet != null)
                            {
                                foreach (Expert oExpert in oModules.Ethernet)
                                {
                                    // Ethernet-capable expert modules increase a counter shared by
                                    // all racks, local and remote.
                                    AddExpertDeviceInList(oExpert, RackNode, ref iCurrentlyPluggedETHDevices);
                                }
                            }
                        
                            int iMaxEthExpertDevice = 0;
                            int.TryParse(_CPU_Obj.NbMaxModuleEthernet, out iMaxEthExpertDevice);
                            // One more Ethernet device is counted on this family's local rack
                            // before the limit check. Example: with limit 4, four Ethernet expert
                            // modules make 5 and fail.
                            if (_CPU_Obj.Family.Equals(CPU_FAMILY_M580) && RackNode.Type.Equals(LOCAL_RACK))
                                iCurrentlyPluggedETHDevices++;//for local syslink.
                            retVal &= tmpRetVal = iCurrentlyPluggedETHDevices <= iMaxEthExpertDevice;
        
                            if (!tmpRetVal)
                            {// Ethernet expert Device max number exceed ...
                                RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_ETHERNET_IO, "InitializeModulesList");
                                // Leaves the rack loop, not only this block: later racks, and the
                                // remaining modules of this rack, are not processed.
                                break;
                            }

                            // if Counting
                            if (oModules.Counting != null)
                            {
                                foreach (Expert oExpert in oModules.Counting)
                                {
                                    AddExpertDeviceInList(oExpert, RackNode);
                                }
                            }

                            // if Motion
                            if (oModules.Motion != null)
                            {
                                foreach (Expert oExpert in oModules.Motion)
                                {
                                    AddExpertDeviceInList(oExpert, RackNode);
                                }
                            }

                            // if ThirdParty
                            if (oModules.ThirdParty != null)
                            {
                                foreach (Expert oExpert in oModules.ThirdParty)
                                {
                                    AddExpertDeviceInList(oExpert, RackNode);
                                }
                            }

                            // if Communication
                            if (oModules.Communication != null)
                            {
                                foreach (Expert oExpert in oModules.Communication)
                                {
                                    AddExpertDeviceInList(oExpert, RackNode);
                                }
                            }
                        }

                        // For each Analogic module
                        {
                            Analogic Analog = RackNode.Analogic;
                            if (Analog != null)
                            {
                                int iModuleAdded = 0;
                                foreach (Input In in Analog.Input)
                                {
                                    int iNbIOAnalogModuleNeeded = 0;
                                    // Text[0] holds the requested channel count. An unparsable or
                                    // zero value adds nothing; an unparsable value is reported but
                                    // does not fail the result.
                                    tmpRetVal = int.TryParse(In.Text[0], out iNbIOAnalogModuleNeeded);
                                    if (tmpRetVal && iNbIOAnalogModuleNeeded > 0)
                                    {
                                        int iNbIOAdded = 0;
                                        retVal &= tmpRetVal = AddAnaOrDisDeviceModule(iNbIOAnalogModuleNeeded, iSpareAnaIOPercent, In.Reference, AutoConfigurationOldModelV2.DEVICE_FAMILY_ANALOG, RackNode.Type, ref iNbIOAdded);
                                        // iNbIOAdded is the channel total of the modules added, so
                                        // iModuleAdded sums channels, not modules.
                                        iModuleAdded += iNbIOAdded;
                                    }

                                    if (!tmpRetVal)
                                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Unable to Add In Analog Module");
                                }

                                foreach (Output Out in Analog.Output) // For each Output
                                {
                                    int iNbIOAnalogModuleNeeded = 0;
                                    tmpRetVal = int.TryParse(Out.Text[0], out iNbIOAnalogModuleNeeded);
                                    
                                    if (tmpRetVal && iNbIOAnalogModuleNeeded > 0) // if nb caculated was superior to 0 -> add to device list
                                    {
                                        int iNbIOAdded = 0;
                                        retVal &= tmpRetVal = AddAnaOrDisDeviceModule(iNbIOAnalogModuleNeeded, iSpareAnaIOPercent, Out.Reference, AutoConfigurationOldModelV2.DEVICE_FAMILY_ANALOG, RackNode.Type, ref iNbIOAdded);
                                        iModuleAdded += iNbIOAdded;
                                    }

                                    if (!tmpRetVal)
                                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Unable to Add Out Analog Module");

                                }

                                if (RackNode.Type.Equals(REMOTE_RACK))
                                {// we want to know remote Device less than remote max channel
                                        int iNbChRemoteCra = 0;
                                        int.TryParse(cra.NbMaxAnalogIO, out iNbChRemoteCra);
                                        // Drops needed to keep each drop within the CRA analog
                                        // channel limit: the ceiling of channels over the limit.
                                        // Example: 300 channels with limit 128 gives 2 + 1 = 3. If
                                        // this exceeds the minimum-based count, the running total
                                        // grows by the difference.
                                        int needRemoteCra = iModuleAdded / iNbChRemoteCra;
                                        needRemoteCra += iModuleAdded % iNbChRemoteCra > 0 ? 1 : 0;
                                        if (needRemoteCra > iRemoteNbRack)
                                        {
                                            iRemoteRackNb += needRemoteCra - iRemoteNbRack;
                                            iRemoteNbRack = needRemoteCra;                                            
                                        }
                                        // Unlike the earlier drop check, this one reports the
                                        // breach without stopping.
                                        retVal &= tmpRetVal = iRemoteRackNb <= _CPU_Obj.NbMaxRIODIODrop;
                                        if (!tmpRetVal)
                                        {
                                            RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_REMOTE_RACK, "InitializeModulesList");
                                        }
                                }
                                iLocalNbIO += iModuleAdded;

                                int iMaxAnalogDevice = 0;
                                int.TryParse(_CPU_Obj.NbMaxAnalogIO, out iMaxAnalogDevice);
                                // Compares the analog channel total of all racks so far with the
                                // CPU's analog limit.
                                retVal &= tmpRetVal = iLocalNbIO <= iMaxAnalogDevice;
                                if (!tmpRetVal)
                                {// Max Available Analog device reached !!!
                                    RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_ANALOGIC_IO, "InitializeModulesList");
                                }
                            }
                        }

                        // For each Digital Module
                        // breaks : digital module can be consummed on local rack, but if Eth module remain without slot -> need to 
                        // analyse remote rack need
                        {
                            // Discrete modules are added in this order: DC inputs, AC inputs,
                            // time-stamp inputs, DC outputs, AC outputs. The device list keeps
                            // that order, and the drop simulation later depends on it.
                            Digital oDigitalRack = RackNode.Digital;
                            if (oDigitalRack != null)
                            {
                                int iModuleAdded = 0;
                                // For each Digital Input -> Direct Current
                                foreach (Input i in oDigitalRack.DirectCurrent.Input)
                                {
                                    int iNbIODirectCurrentInModuleNeeded = 0;
                                    if ((tmpRetVal = int.TryParse(i.Text[0], out iNbIODirectCurrentInModuleNeeded)) && iNbIODirectCurrentInModuleNeeded > 0)
                                    {
                                        int iNbIOAdded = 0;
                                        retVal &= tmpRetVal = AddAnaOrDisDeviceModule(iNbIODirectCurrentInModuleNeeded, iSpareDisIOPercent, i.Reference, AutoConfigurationOldModelV2.DEVICE_FAMILY_DISCRETE, RackNode.Type, ref iNbIOAdded);
                                        iModuleAdded += iNbIOAdded;
                                    }

                                    if (!tmpRetVal)
                                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Unable to Add Direct In Discrete Module");
                                }

                                // For each Digital Input -> Alternative Current
                                foreach (Input i in oDigitalRack.AlternativeCurrent.Input)
                                {
                                    int iNbIOAlternativeCurrentInModuleNeeded = 0;
                                    if ((tmpRetVal = int.TryParse(i.Text[0], out iNbIOAlternativeCurrentInModuleNeeded)) && iNbIOAlternativeCurrentInModuleNeeded > 0)
                                    {
                                        int iNbIOAdded = 0;
                                        retVal &= tmpRetVal = AddAnaOrDisDeviceModule(iNbIOAlternativeCurrentInModuleNeeded, iSpareDisIOPercent, i.Reference, AutoConfigurationOldModelV2.DEVICE_FAMILY_DISCRETE, RackNode.Type, ref iNbIOAdded);
                                        iModuleAdded += iNbIOAdded;
                                    }

                                    if (!tmpRetVal)
                                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Unable to Add Altenative In Discrete Module");
                                }

                                // For each Digital Input -> TimeStamp

                                foreach (Input i in oDigitalRack.TimeStamp.Input)
                                {
                                    int iNbIOTimeStampInModuleNeeded = 0;
                                    if ((tmpRetVal = int.TryParse(i.Text[0], out iNbIOTimeStampInModuleNeeded)) && iNbIOTimeStampInModuleNeeded > 0)
                                    {
                                        int iNbIOAdded = 0;
                                        retVal &= tmpRetVal = AddAnaOrDisDeviceModule(iNbIOTimeStampInModuleNeeded, iSpareDisIOPercent, i.Reference, AutoConfigurationOldModelV2.DEVICE_FAMILY_DISCRETE, RackNode.Type, ref iNbIOAdded);
                                        iModuleAdded += iNbIOAdded;
                                    }

                                    if (!tmpRetVal)
                                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Unable to Add Altenative In Discrete Module");
                                }

                                // For each Digital Module -> Direct Current
                                foreach (Output Out in oDigitalRack.DirectCurrent.Output)
                                {
                                    int iNbIODirectCurrentOutModuleNeeded = 0;
                                    if ((tmpRetVal = int.TryParse(Out.Text[0], out iNbIODirectCurrentOutModuleNeeded)) && iNbIODirectCurrentOutModuleNeeded > 0)
                                    {
                                        int iNbIOAdded = 0;
                                        retVal &= tmpRetVal = AddAnaOrDisDeviceModule(iNbIODirectCurrentOutModuleNeeded, iSpareDisIOPercent, Out.Reference, AutoConfigurationOldModelV2.DEVICE_FAMILY_DISCRETE, RackNode.Type, ref iNbIOAdded);
                                        iModuleAdded += iNbIOAdded;
                                    }

                                    if (!tmpRetVal)
                                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Unable to Add Direct Out Discrete Module");
                                }

                                // For each Digital Module -> Alternative Current
                                foreach (Output Out in oDigitalRack.AlternativeCurrent.Output)
                                {
                                    int iNbIOAlternativeCurrentOutModuleNeeded = 0;
                                    if ((tmpRetVal = int.TryParse(Out.Text[0], out iNbIOAlternativeCurrentOutModuleNeeded)) && iNbIOAlternativeCurrentOutModuleNeeded > 0)
                                    {
                                        int iNbIOAdded = 0;
                                        retVal &= tmpRetVal = AddAnaOrDisDeviceModule(iNbIOAlternativeCurrentOutModuleNeeded, iSpareDisIOPercent, Out.Reference, AutoConfigurationOldModelV2.DEVICE_FAMILY_DISCRETE, RackNode.Type, ref iNbIOAdded);
                                        iModuleAdded += iNbIOAdded;
                                    }

                                    if (!tmpRetVal)
                                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList: Unable to Add Altenative Out Discrete Module");

                                }

                                if (RackNode.Type.Equals(REMOTE_RACK))
                                {// we want to know remote Device less than remote max channel
                                    {
                                        int iNbChRemoteCra = 0;
                                        int.TryParse(cra.NbMaxDiscreteIO, out iNbChRemoteCra);
                                        // Same ceiling as for analog, using the CRA discrete
                                        // channel limit. Example: 600 channels with limit 256
                                        // gives 2 + 1 = 3 drops.
                                        int needRemoteCra = iModuleAdded / iNbChRemoteCra;
                                        needRemoteCra += iModuleAdded % iNbChRemoteCra > 0 ? 1 : 0;
                                        if (needRemoteCra > iRemoteNbRack)
                                        {
                                            iRemoteRackNb += needRemoteCra - iRemoteNbRack;
                                            iRemoteNbRack = needRemoteCra;
                                        }
                                        retVal &= tmpRetVal = iRemoteRackNb <= _CPU_Obj.NbMaxRIODIODrop;
                                        if (!tmpRetVal)
                                        {
                                            RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_REMOTE_RACK, "InitializeModulesList");
                                        }
                                    }
                                }
                                iLocalNbDis += iModuleAdded;
                                int iMaxDiscreteDevice = 0;
                                int.TryParse(_CPU_Obj.NbMaxDiscreteIO, out iMaxDiscreteDevice);
                                retVal &= tmpRetVal = iLocalNbDis <= iMaxDiscreteDevice;
                                if (!tmpRetVal)
                                {// Max Available Discrete device reached !!!
                                    RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DISCRETE_IO, "InitializeModulesList");
                                }
                            }
                        }
                    }
                }

                int nbMaxRemoteIOsSuported = 0;
                int.TryParse(_CPU_Obj.NbMaxModuleDistantIO, out nbMaxRemoteIOsSuported);

                int NbDevicesInRemoteArea = 0;
                // Total number of modules over all remote areas.
                foreach (RemoteArea ra in _ListOfRemoteArea)
                {
                    NbDevicesInRemoteArea += ra._RemoteDeviceList.Count;
                }

                if (nbMaxRemoteIOsSuported == 0)
                {
                    retVal &= tmpRetVal = NbDevicesInRemoteArea <= nbMaxRemoteIOsSuported;
                    if (!tmpRetVal)
                    {
                        if (nbMaxRemoteIOsSuported == 0)
                            RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_FOR_CPU_ON_REMOTE, "InitializeModulesList");
                        else
                            RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_ON_REMOTE, "InitializeModulesList");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, for example from a section missing in the loaded data, is
                // reported and fails the result.
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "InitializeModulesList : Exception catched : " + e.Message);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Adds the spare percentage to the requested channel count, rounded up, and passes the
        /// result to AddDeviceInList with the catalog entry of the part number. NbIOAdded returns
        /// the channels actually added. A failure raises a warning that names the part number.
        /// </summary>
        private bool AddAnaOrDisDeviceModule(int NbIO, int SpareIOPercent, string DevicePartNumber, string DeviceFamily, string RackType, ref int NbIOAdded)
        {
            bool bRetVal = false;

            try
            {
                int initialNbIO = NbIO;
                // Example: 10 channels with 15% spare gives 10 + 150/100 = 11; because 150 % 100
                // is not 0, the result is 12.
                NbIO += NbIO * SpareIOPercent/100;
                if((initialNbIO * SpareIOPercent) % 100 != 0 )//round nb io with spare ios include
                    NbIO++;
                
                NbIOAdded = 0;
                CHWCatalogObject info = new CHWCatalogObject();
                bRetVal = HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetDeviceInfo(DeviceFamily, DevicePartNumber, info);
                bRetVal = AddDeviceInList(NbIO, info, RackType, ref NbIOAdded);
                if (!bRetVal)
                    RaiseErrorInList(ErrorEnum.WARNING_ID_DEVICE_DIS_NOT_ADDED_IN_LIST, "Cannot add the following module: " + DevicePartNumber);
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "AddAnalogModule : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Adds enough copies of Device to cover NbIONeed channels, to the local list or to the
        /// current remote list depending on the rack type. The same object is added each time, so
        /// the FreeChannels value set here applies to every copy. A channel count of 0 throws on
        /// the division and is reported.
        /// </summary>
        private bool AddDeviceInList(int NbIONeed, CHWCatalogObject Device, string RackType, ref int NbIOAdded)
        {
            bool bRetVal = false;

            try
            {
                if (Device == null)
                {
                    RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "AddDeviceInList: Invalid Parameters");
                    return false;
                }

                // Ceiling of channels needed over channels per module. Example: 20 channels on a
                // 16-channel module gives 2 modules and NbIOAdded 32.
                int NbDeviceAdd = NbIONeed / Device.Channels;
                if (NbIONeed % Device.Channels != 0)
                    NbDeviceAdd++;
                NbIOAdded = NbDeviceAdd * Device.Channels;
                
                // Get A new channel for device with ...
                Device.FreeChannels = 0;
                // BMX_DRA_1605 records 8 free channels only when at least 8 are unused. An analog
                // module records all unused channels: 32 added for 20 needed gives 12.
                if (Device.PartNumber.CompareTo(BMX_DRA_1605) == 0 && ( NbIOAdded - NbIONeed) >= 8)
                    Device.FreeChannels = 8;
                else if (Device.Family.CompareTo(AutoConfigurationOldModelV2.DEVICE_FAMILY_ANALOG) == 0 && NbIOAdded > NbIONeed )
                    Device.FreeChannels = NbIOAdded - NbIONeed;

                // Uses Contains rather than Equals, so any rack type containing the remote name
                // goes to the remote list.
                List<CHWCatalogObject> DeviceList = RackType.Contains(REMOTE_RACK) ? _RemoteAreaDeviceList : _LocalDeviceList;

                for (int i = 0; i < NbDeviceAdd; i++)
                    DeviceList.Add(Device);

                bRetVal = true;
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "AddDeviceInList : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Overload for expert module types whose Ethernet count is not tracked.
        /// </summary>
        private bool AddExpertDeviceInList(Expert oExpert, Rack RackNode)
        {
            int NbTotalEThModuleAdded = 0;
            return AddExpertDeviceInList(oExpert, RackNode, ref NbTotalEThModuleAdded);
        }

        /// <summary>
        /// Adds as many copies as oExpert.Value requests, using the catalog Expert entry, and
        /// counts each Ethernet-capable copy into NbTotalEThModuleAdded. A non-numeric or zero
        /// Value adds nothing and returns true.
        /// </summary>
        private bool AddExpertDeviceInList(Expert oExpert, Rack RackNode, ref int NbTotalEThModuleAdded)
        {
            bool bRetVal = true;

            try
            {
                int iNbRequiredCurrentExpertModuleType = 0;
                bool bTmpRetval = int.TryParse(oExpert.Value, out iNbRequiredCurrentExpertModuleType);

                if (bTmpRetval && iNbRequiredCurrentExpertModuleType > 0)                               // If Required nb current device superior to 0
                {
                    // Add current module(s) in list
                    CHWCatalogObject oDevice = new CHWCatalogObject();
                    bRetVal &= bTmpRetval = HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetDeviceInfo("Expert", oExpert.Reference, oDevice);
                    // Modules whose catalog entry forbids this rack type are left out without an
                    // error, and the result is still the catalog lookup result.
                    if ((RackNode.Type.Equals(AutoConfigurationOldModelV2.LOCAL_RACK) && oDevice.IsDeviceAllowedOnLocalRack) || (RackNode.Type.Equals(AutoConfigurationOldModelV2.REMOTE_RACK) && oDevice.IsDeviceAllowedOnRemoteRack))
                    {
                        List<CHWCatalogObject> DeviceList = RackNode.Type.Equals(AutoConfigurationOldModelV2.REMOTE_RACK) ? _RemoteAreaDeviceList : _LocalDeviceList;
                        // For each device needed
                        for (int i = 0; i < iNbRequiredCurrentExpertModuleType; i++)
                        {
                            DeviceList.Add(oDevice);
                            if (oDevice.EthernetCapable)
                                NbTotalEThModuleAdded++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "Function_modele : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }


        /// <summary>
        /// Orders items by ascending Order; the subtraction supplies the sign a Sort comparison
        /// expects.
        /// </summary>
        int CompareDeviceOrder(ItemType oDevice1, ItemType oDevice2)
        {
            return oDevice1.Order - oDevice2.Order;
        }

        /// <summary>
        /// Sizes the local racks, creates the tree with the CPU and fills the local bus. If the CPU
        /// supports distant I/O, it then sizes and fills the drops of each remote area in turn,
        /// adds a power supply to every remote rack and saves the tree. A failed local sizing stops
        /// at once, and too many drops in one area returns false without saving.
        /// </summary>
        private bool GenerateXAFConfiguration()
        {
            bool retVal = true;

            // get local rack
            string LocalRack_PartNumber;
            int LocalRack_SpareSlots;
            string ExtendedRack_PartNumber;
            int ExtendedRack_SpareSlots;
            int ExtendedRack_Number;
            retVal &= CalculationLocalRacksNumber(
                out LocalRack_PartNumber, out LocalRack_SpareSlots
                , out ExtendedRack_PartNumber, out ExtendedRack_SpareSlots, out ExtendedRack_Number);

            // Nothing is created when local sizing fails, so _ConfToGenerate keeps whatever an
            // earlier run left.
            if (!retVal)
                return false;

            // create project
            retVal &= CreateProject(_CPU_Obj.PartNumber, LocalRack_PartNumber, LocalRack_SpareSlots);
            // create local rack
            retVal &= FillUpLocalBus(LocalRack_PartNumber, LocalRack_SpareSlots, ExtendedRack_PartNumber, ExtendedRack_SpareSlots, ExtendedRack_Number);


            // create remote conf
            // if rio enabled in cpu
            if (_CPU_Obj.NbMaxModuleDistantIO != null && !_CPU_Obj.NbMaxModuleDistantIO.Equals("0"))
            {
                ((IConfBusMxx)_ConfToGenerate.Conf.GlobalNode.Bus[1]).Drop = new List<IConfDrop>();
                // Runs only when NbMaxModuleDistantIO is set and not "0". The drop index is shared
                // across areas: FillUpRemoteBus advances it, so each area's drops follow those of
                // the previous area.
                int iIndexDrop = 0;
                foreach (RemoteArea area in _ListOfRemoteArea)
                {
                    // Points the shared fields at this area, so the sizing and fill methods work
                    // on its modules, name and minimum rack count.
                    _RemoteAreaDeviceList = area._RemoteDeviceList;
                    _currentArea = area;
                    // create racks
                    int RemoteETHRack_Number = 0;
                    string RemoteETHRack_PartNumber = "";
                    int RemoteRack_SpareSlot = 0;
                    string RemoteRack_PartNumber = "";
                    int RemoteRack_Number = 0;
                    int ExtendedRack_SpareSlot = 0;
                    string RemoteExtendedRack_PartNumber = "";
                    int RemoteExtendedRack_Number = 0;
                    retVal &= CalculationRemoteRacksNumber(
                        area._bIsRackExtended,
                        out RemoteETHRack_PartNumber, out RemoteRack_SpareSlot
                        , out RemoteETHRack_Number, out RemoteRack_PartNumber, out RemoteRack_Number, out RemoteExtendedRack_PartNumber, out ExtendedRack_SpareSlot, out RemoteExtendedRack_Number);
                   
                    // Checks this area's drops only, not the total across areas.
                    if (RemoteRack_Number + RemoteETHRack_Number > _CPU_Obj.NbMaxRIODIODrop)
                    {// Cannot generate more than 16 Drop !!!!!!!!!!
                        RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_REMOTE_RACK, "GenerateXAFConfiguration");
                        return false;
                    }
                    
                    retVal &= FillUpRemoteBus(area._bIsRackExtended, ref iIndexDrop, RemoteETHRack_PartNumber, RemoteRack_SpareSlot, RemoteETHRack_Number, RemoteRack_PartNumber, RemoteRack_Number, RemoteExtendedRack_PartNumber, ExtendedRack_SpareSlot, RemoteExtendedRack_Number);
                }
                // Bus[1] is the remote bus created by CreateProject. Every rack of every drop,
                // extended racks included, gets a supply sized from the modules it now holds.
                for (int iD = 0; iD < ((IConfBusMxx)_ConfToGenerate.Conf.GlobalNode.Bus[1]).Drop.Count; ++iD)
                {
                    for (int iR = 0; iR < ((IConfBusMxx)_ConfToGenerate.Conf.GlobalNode.Bus[1]).Drop[iD].Rack.Count; ++iR)
                    {
                        AddPowerSupply(1, iD, iR, false);
                    }
                }
            }

            // save configuration
            string sFileLocation = ConfBuilder.CurrentControlUnitFileInfo.UnityEditionFile;
            // Saves even when a step returned false. Generate saves again after the part-number
            // exceptions.
            _ConfToGenerate.Save(sFileLocation);
            return retVal;
        }

        /// <summary>
        /// Spare slots parsed from the rack spare definitions by InitializeModulesList. The total
        /// and per-rack fields of each kind receive the same value.
        /// </summary>
        private int _remoteSpareSlotNumber;
        private int _localSpareSlotNumber;
        private int _LocalSpareSlotNumberbyRack;
        private int _RemoteSpareSlotNumberbyRack;

        /// <summary>
        /// Picks a rack of RackType for RackItem, starting from the user's selection in
        /// Data.Selection. With NbSlots set and the chosen rack smaller, it is replaced by the
        /// first candidate with at least NbSlots slots; if none exists, First throws and the method
        /// returns false. Copies the reference, slot count and Ethernet flag into RackItem.
        /// </summary>
        private bool GetFirstRackCandidate(string RackType, bool Ethernet, ItemType RackItem, int NbSlots = -1)
        {
            if(RackItem == null)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "AddDeviceInList: Unvalid Parameters");
                return false;
            }

            try
            {
                List<Device> Racks = new List<Device>();
                HWPrivateCatalog.GetInstance().currentHWPrivateCat.Initialize_Rack_List(RackType.Equals(EXTENDED_RACK), Racks);
                // With Ethernet set, only Ethernet-capable racks are candidates. The fallback
                // below still searches all racks.
                List<Device> DisplayList = Ethernet ? Racks.FindAll(p => p.EthernetCapable) : Racks;
                List<Rack> oRacks = Data.Selection.Racks.Rack;
                // First throws when the selection has no rack of RackType; the catch reports it
                // and the method returns false.
                string sSelectedRack = oRacks.First(p => p.Type.Equals(RackType)).Selected;
                Device SelectedRack = DisplayList.FirstOrDefault(p => p.PartNumber.Equals(sSelectedRack));
                if (SelectedRack == null)
                {
                    int NbSlotsSelectedRack = 0;
                    // The two characters at offset 6 of the selected part number are read as a
                    // slot count. The first catalog rack with at least that many slots replaces
                    // the selection; an unparsable value gives 0 and so the first rack.
                    int.TryParse(sSelectedRack.Substring(6, 2), out NbSlotsSelectedRack);
                    SelectedRack = Racks.FirstOrDefault<Device>(p => p.SlotsNumber >= NbSlotsSelectedRack);
                    RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_ON_ETHERNET_RACKS, "GetFirstRackCandidate");
                }
                int slotsNumber = SelectedRack != null ?  SelectedRack.SlotsNumber : 0;
                // if the selected rack is ethernet capable, make sure the previously selected is ethernet capable
                if (!Ethernet && !SelectedRack.EthernetCapable)
                    DisplayList = Racks.FindAll(p => !p.EthernetCapable);

                // if it couldn't be found in previously selected or previously selected is less then slots needed
                // search in all the racks list and get the first
                if (NbSlots >= 0)
                {
                    // Either First returns a rack with enough slots, which ends the loop, or it
                    // throws because no candidate is large enough.
                    while (slotsNumber < NbSlots && slotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                    {
                        SelectedRack = DisplayList.First<Device>(p => p.SlotsNumber >= NbSlots);
                        slotsNumber = SelectedRack.SlotsNumber;
                    }
                    if (slotsNumber < NbSlots)
                        return false;
                }
                RackItem.Reference = SelectedRack.PartNumber;
                RackItem.SlotsNumber = SelectedRack.SlotsNumber;
                RackItem.EthernetCapable = SelectedRack.EthernetCapable;
                return true;
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "GetFirstRackCandidate : Exception catched : " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Chooses the local rack so that Ethernet-capable modules fit after the CPU slots and the
        /// configured spare. If they do not fit, it asks recursively for a rack one slot larger, up
        /// to 12 slots. At 12 slots it gives up spare slots with a warning, or fails. SpareSlot
        /// returns the spare finally kept.
        /// </summary>
        private bool GetFirstRackCandidateForLocal(ItemType RackItem, out int SpareSlot, int NbSlots = -1)
        {
            bool bRetVal = true;
            ItemType oRack = new ItemType();
            SpareSlot = 0;

            try
            {
                // All Ethernet-capable modules need room on the rack. Modules with
                // ETHERNET_DEVICE_REF at characters 1-2 also make an Ethernet-capable rack
                // required.
                int nbETHDevice = _LocalDeviceList.Count(D => D.EthernetCapable);
                int nbModuleETHPluggedWithCPU = _LocalDeviceList.Count(D => D.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF));
                bRetVal = GetFirstRackCandidate(AutoConfigurationOldModelV2.LOCAL_RACK, nbModuleETHPluggedWithCPU > 0, oRack, NbSlots);
                SpareSlot = _LocalSpareSlotNumberbyRack;
                // Example: a 12-slot rack with spare 1 and a CPU using 2 slots leaves 9 slots.
                int realNbSlotForLocalDevicesAvailable = oRack.SlotsNumber - SpareSlot - _CPU_Obj.SlotsNumber;
                int RealNbSlotForLocalETHDevicesAvailable = realNbSlotForLocalDevicesAvailable;
                // On a BME_XBP_1200 rack, the four forbidden positions cost the marked modules
                // only what the spare does not already cover. Example: spare 1 removes 3 more,
                // leaving 9 - 3 = 6.
                if (oRack.Reference.Replace("_", " ").Contains(AutoConfigurationOldModelV2.BME_XBP_1200) && BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count() > SpareSlot )
                    RealNbSlotForLocalETHDevicesAvailable -= BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count() - SpareSlot;
                if (realNbSlotForLocalDevicesAvailable - nbETHDevice < 0
                 || RealNbSlotForLocalETHDevicesAvailable - nbModuleETHPluggedWithCPU < 0)
                {// On Local rack : 1 CPU + 1 ETH devices wich consum 2 slots => hardcoded, we need to spare 1 slot. 
                    if (oRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                    {
                        // Passing the current size + 1 asks GetFirstRackCandidate for the next
                        // larger rack; the recursion also recomputes SpareSlot.
                        bRetVal = GetFirstRackCandidateForLocal(oRack, out SpareSlot, oRack.SlotsNumber + 1);
                    }
                    else if (SpareSlot > 0)
                    {
                        if (RealNbSlotForLocalETHDevicesAvailable - nbModuleETHPluggedWithCPU < 0)
                        {
                            // A spare of 4 or less cannot absorb the four forbidden positions, so
                            // the marked modules cannot fit at all.
                            if (SpareSlot <= BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count()
                                || RealNbSlotForLocalETHDevicesAvailable + SpareSlot - nbModuleETHPluggedWithCPU < 0)
                            {
                                RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_BME_ON_LOCAL_RACK, "GetFirstRackCandidateForLocal");
                                return false;
                            }
                            // Leaves a spare equal to the forbidden-position count, 4, so those
                            // positions count as the spare.
                            SpareSlot = SpareSlot - (SpareSlot - BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count());
                            RaiseErrorInList(ErrorEnum.WARNING_ID_SPARESLOT_NOT_POSSIBLE_ON_LOCAL_RACK, "GetFirstRackCandidateForLocal");
                        }
                        if (realNbSlotForLocalDevicesAvailable + SpareSlot - nbETHDevice < 0)
                        {
                            RaiseErrorInList(ErrorEnum.WARNING_ID_TOO_MANY_DEVICE, "GetFirstRackCandidateForLocal");
                            return false;
                        }
                        SpareSlot = nbETHDevice - realNbSlotForLocalDevicesAvailable;
                        RaiseErrorInList(ErrorEnum.WARNING_ID_SPARESLOT_NOT_POSSIBLE_ON_LOCAL_RACK, "GetFirstRackCandidateForLocal");
                    }
                }

                if (bRetVal)
                {
                    RackItem.Order = oRack.Order;
                    RackItem.Reference = oRack.Reference;
                    RackItem.SlotsNumber = oRack.SlotsNumber;
                    RackItem.EthernetCapable = oRack.EthernetCapable;
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "GetFirstRackCandidateForLocal : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Chooses the extended rack, and how many are needed, for NbDeviceToPlug modules that did
        /// not fit on the local rack. If the count exceeds the CPU's extension limit, it retries
        /// with a larger rack, up to 12 slots, and then fails with a warning. RackItem is set only
        /// on success.
        /// </summary>
        private bool GetFirstRackCandidateForLocalExtended(int NbDeviceToPlug, ItemType RackItem, out int SpareSlotByRack, out int ExtendedRackNumber, int NbSlots = -1)
        {
            bool bRetVal = true;
            ItemType oRack = new ItemType();
            SpareSlotByRack = 0;
            ExtendedRackNumber = 0;

            try
            {
                bRetVal = GetFirstRackCandidate(AutoConfigurationOldModelV2.EXTENDED_RACK, false, oRack, NbSlots);
                SpareSlotByRack = _LocalSpareSlotNumberbyRack;
                int realNbSlotAvailableForLocalDevicesInExtendedRack = oRack.SlotsNumber - SpareSlotByRack;
                
                // A spare that fills the whole rack leaves no room for modules and would divide by
                // zero below.
                if (realNbSlotAvailableForLocalDevicesInExtendedRack <= 0)
                {
                    RaiseErrorInList(ErrorEnum.WARNING_ID_SLOT_NOT_FREE_TO_ADD_DEVICE, "GetFirstRackCandidateForLocalExtended");
                    return false;
                }
                    
                // Each extended rack offers its slots minus the spare. Example: 20 modules on
                // 8-slot racks with spare 1 gives 20/7 = 2, plus 1 for the remainder, so 3 racks.
                ExtendedRackNumber = NbDeviceToPlug / realNbSlotAvailableForLocalDevicesInExtendedRack;
                if (NbDeviceToPlug % realNbSlotAvailableForLocalDevicesInExtendedRack != 0)
                    ExtendedRackNumber = ExtendedRackNumber + 1;
                // The extension limit counts the local rack, so one is taken off. Example: a limit
                // of 4 allows 3 extended racks.
                int MaxExtendedRackNumber = _CPU_Obj.NbMaxRackExtension;
                MaxExtendedRackNumber--;//takes in account local rack.

                if (ExtendedRackNumber > MaxExtendedRackNumber)
                {
                    if (oRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                    {
                        bRetVal = GetFirstRackCandidateForLocalExtended(NbDeviceToPlug, oRack, out SpareSlotByRack, out ExtendedRackNumber, oRack.SlotsNumber + 1);
                    }
                    else
                    {
                        RaiseErrorInList(ErrorEnum.WARNING_ID_TOO_MANY_DEVICE, "GetFirstRackCandidateForLocalExtended");
                        bRetVal = false;
                    }
                }

                if (bRetVal)
                {
                    RackItem.Order = oRack.Order;
                    RackItem.Reference = oRack.Reference;
                    RackItem.SlotsNumber = oRack.SlotsNumber;
                    RackItem.EthernetCapable = oRack.EthernetCapable;
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "GetFirstRackCandidateForLocal : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Sizes the Ethernet-capable remote racks that hold the current area's modules marked with
        /// ETHERNET_DEVICE_REF. All allowed drops together must hold those modules; otherwise a
        /// larger rack is tried, and at 12 slots the spare is given up one slot at a time. With no
        /// marked modules, RackItem and RackNumber are left as they were and the method returns
        /// true.
        /// </summary>
        private bool GetFirstRackCandidateOnRemoteForBMEModules(ItemType RackItem, ref int SpareSlots, ref int RackNumber, int NbSlots = -1)
        {
            bool bRetVal = true;

            int nbETHDevices = _RemoteAreaDeviceList != null ? _RemoteAreaDeviceList.Count(D => D.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF)) : 0;
            if (nbETHDevices > 0)
            {
                ItemType oRack = new ItemType();
                bRetVal = GetFirstRackCandidate(AutoConfigurationOldModelV2.REMOTE_RACK, true, oRack, NbSlots);
                // Each drop rack loses one slot to its CRA module, as well as the spare.
                int realNbSlotForDevicesAvailable = oRack.SlotsNumber - SpareSlots - 1;

                if (oRack.Reference.Contains(AutoConfigurationOldModelV2.BME_XBP_1200))
                {// BMEXBP12XX
                    // On a BME_XBP_1200 rack, a spare of 4 or less is replaced by the four
                    // forbidden positions. Example: 12 slots with spare 2 gives 12 - 4 - 1 = 7;
                    // with spare 6 it gives 12 - 6 - 1 = 5.
                    realNbSlotForDevicesAvailable = SpareSlots  <= BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count()
                        ? HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetRack_SlotNumber(oRack.Reference) - BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count() - 1
                        : HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetRack_SlotNumber(oRack.Reference) - SpareSlots - 1;
                }

                // Capacity of all allowed drops together. Example: 16 drops of 7 usable slots hold
                // 112 marked modules.
                if (_Max_RemoteDropNumber * realNbSlotForDevicesAvailable < nbETHDevices)
                {// On remote area : Cra 142 -> consume 1 slot 
                    if (oRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                    {
                        // extended rack is ethernet capable so it finds the biggest one
                        bRetVal = GetFirstRackCandidateOnRemoteForBMEModules(oRack, ref SpareSlots, ref RackNumber, oRack.SlotsNumber + 1);
                    }
                    else
                    {
                        // At the largest size, spare slots are released one at a time. Reaching
                        // spare 0 with modules still left over fails with an error.
                        while ((SpareSlots > 0) && (_Max_RemoteDropNumber * realNbSlotForDevicesAvailable < nbETHDevices))
                        {
                            SpareSlots = SpareSlots - 1;
                            realNbSlotForDevicesAvailable = oRack.SlotsNumber - SpareSlots - 1;
                            if (oRack.Reference.Contains(AutoConfigurationOldModelV2.BME_XBP_1200))
                            {// BMEXBP12XX
                                realNbSlotForDevicesAvailable = realNbSlotForDevicesAvailable - BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count();
                            }
                        }

                        if ((SpareSlots == 0) && (_Max_RemoteDropNumber * realNbSlotForDevicesAvailable < nbETHDevices))
                        {
                            RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_BME_ON_REMOTE_RACK, "GetFirstRackCandidateForRemote");
                            return false;
                        }
                        
                        RaiseErrorInList(ErrorEnum.WARNING_ID_SPARESLOT_NOT_POSSIBLE_ON_REMOTE_RACK, "GetFirstRackCandidateForRemote");
                    }
                }

                if (bRetVal)
                {
                    RackItem.Order = oRack.Order;
                    RackItem.Reference = oRack.Reference;
                    RackItem.SlotsNumber = oRack.SlotsNumber;
                    RackItem.EthernetCapable = oRack.EthernetCapable;

                    // Racks needed is the ceiling of modules over usable slots. Example: 10
                    // modules with 9 usable slots gives 1 + 1 = 2 racks.
                    RackNumber = nbETHDevices / realNbSlotForDevicesAvailable;
                    if (nbETHDevices % realNbSlotForDevicesAvailable != 0)
                        RackNumber = RackNumber + 1;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Adds plain remote drops and extended racks until the area's modules fit alongside the
        /// Ethernet drops already counted. It first gives Ethernet drops extended racks, then adds
        /// extended racks or new drops within the drop limit, then asks recursively for larger
        /// extended and remote racks, and finally trims spare. It fails with a warning if the
        /// modules still do not fit.
        /// </summary>
        private bool GetFirstRackCandidateOnRemoteForAllModules(bool bIsExtendedRackAllow, ItemType RemoteETHRackItem, ref int RemoteSpareSlots, int RemoteETHRackNumber, ItemType RemoteRackItem, ref int RemoteRackNumber, ItemType ExtendedRackItem, ref int ExtendedSpareSlots, ref int ExtendedRackNumber, int NbSlots = -1)
        {
            bool bRetVal = true;

            RemoteRackNumber = 0;
            ItemType oRack = new ItemType();
            // Plain remote and extended racks start from the user's selections, without a size
            // request.
            bRetVal = GetFirstRackCandidate(AutoConfigurationOldModelV2.REMOTE_RACK, false, oRack, -1);
            ItemType oExtRack = new ItemType();
            if (bIsExtendedRackAllow)
            {
                bRetVal = GetFirstRackCandidate(AutoConfigurationOldModelV2.EXTENDED_RACK, false, oExtRack, -1);
            }
            int nbETHDevices = _RemoteAreaDeviceList.Count(D => D.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF));

            int nbModuleInArea = _RemoteAreaDeviceList.Count();
            if (nbModuleInArea > nbETHDevices)
            {
                // Capacity of the Ethernet drops alone: each rack's slots minus the spare and the
                // CRA slot.
                int realNbSlotForDevicesAvailable = RemoteETHRackNumber * (RemoteETHRackItem.SlotsNumber - RemoteSpareSlots - 1);
                if (nbModuleInArea > realNbSlotForDevicesAvailable)
                {
                    if(bIsExtendedRackAllow)
                        ExtendedSpareSlots = _RemoteSpareSlotNumberbyRack;
                    while (nbModuleInArea > realNbSlotForDevicesAvailable
                        && bIsExtendedRackAllow && ExtendedRackNumber < RemoteETHRackNumber)
                    {
                        ExtendedRackNumber += 1;
                        // Extended racks hold no CRA, so only their spare is subtracted.
                        realNbSlotForDevicesAvailable += oExtRack.SlotsNumber - ExtendedSpareSlots;
                    }
                    // we can put a new extended rack, not enough slot in extended rack added
                    while (nbModuleInArea > realNbSlotForDevicesAvailable
                        && RemoteETHRackNumber + RemoteRackNumber < _Max_RemoteDropNumber && ExtendedRackNumber < _Max_RemoteDropNumber)
                    {
                        // An extended rack is preferred while some drop still lacks one; otherwise
                        // a new drop is added, which costs its CRA slot.
                        if (bIsExtendedRackAllow && ExtendedRackNumber < RemoteETHRackNumber + RemoteRackNumber)
                        {
                            ExtendedRackNumber += 1;
                            realNbSlotForDevicesAvailable += oExtRack.SlotsNumber - ExtendedSpareSlots;
                        }
                        else
                        {
                            RemoteRackNumber += 1;
                            realNbSlotForDevicesAvailable += oRack.SlotsNumber - RemoteSpareSlots - 1;
                        }
                    }

                    // we content with current slot available but need the biggest XAR/XBR extended
                    if (bIsExtendedRackAllow)
                    {
                        while (nbModuleInArea > realNbSlotForDevicesAvailable
                            && oExtRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                        {
                            Common.Utilities.ApplicationContext.Logger.Debug("---------|---|---|----------- Get bigger Extended Rack on Remote for All Module", new object[0]);
                            // The recursive call copies the larger rack into oExtRack and updates
                            // the counts and spare through the ref parameters. Capacity is then
                            // recomputed from them.
                            GetFirstRackCandidateOnRemoteForAllModules(bIsExtendedRackAllow, RemoteETHRackItem, ref RemoteSpareSlots, RemoteETHRackNumber, oRack, ref RemoteRackNumber, oExtRack, ref ExtendedSpareSlots, ref ExtendedRackNumber, oExtRack.SlotsNumber + 1);
                            realNbSlotForDevicesAvailable = RemoteETHRackNumber * (RemoteETHRackItem.SlotsNumber - RemoteSpareSlots - 1) + RemoteRackNumber * (oRack.SlotsNumber - RemoteSpareSlots - 1) + ExtendedRackNumber * (oExtRack.SlotsNumber - ExtendedSpareSlots);
                        }
                    }

                    // we content with current slot available but need the biggest XAR/XBR
                    while (nbModuleInArea > realNbSlotForDevicesAvailable
                        && oRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                    {
                        Common.Utilities.ApplicationContext.Logger.Debug("---------|---|---|----------- Get bigger Remote Rack on Remote for All Module", new object[0]);
                        GetFirstRackCandidateOnRemoteForAllModules(bIsExtendedRackAllow, RemoteETHRackItem, ref RemoteSpareSlots, RemoteETHRackNumber, oRack, ref RemoteRackNumber, oExtRack, ref ExtendedSpareSlots, ref ExtendedRackNumber, oRack.SlotsNumber + 1);
                        realNbSlotForDevicesAvailable = RemoteETHRackNumber * (RemoteETHRackItem.SlotsNumber - RemoteSpareSlots - 1) + RemoteRackNumber * (oRack.SlotsNumber - RemoteSpareSlots - 1) + ExtendedRackNumber * (oExtRack.SlotsNumber - ExtendedSpareSlots);
                    }

                    // we reach the XAR/XBR biggest yet not enough slot available => we dont content with spare, we filling up spare
                    while (nbModuleInArea > realNbSlotForDevicesAvailable
                        && RemoteSpareSlots > 1 && ExtendedSpareSlots > 1)
                    {
                        // Takes one spare slot from whichever spare is larger, the extended one on
                        // a tie, then recomputes capacity.
                        if (ExtendedSpareSlots >= RemoteSpareSlots)
                            ExtendedSpareSlots--;
                        else if (RemoteSpareSlots > 0)
                            RemoteSpareSlots--;
                        realNbSlotForDevicesAvailable = RemoteETHRackNumber * (RemoteETHRackItem.SlotsNumber - RemoteSpareSlots - 1) + RemoteRackNumber * (oRack.SlotsNumber - RemoteSpareSlots - 1) + ExtendedRackNumber * (oExtRack.SlotsNumber - ExtendedSpareSlots);
                    }

                    // still not enough slot available => ERROR
                    if (nbModuleInArea > realNbSlotForDevicesAvailable)
                    {
                        RaiseErrorInList(ErrorEnum.WARNING_ID_SLOT_NOT_FREE_TO_ADD_DEVICE, "GetFirstRackCandidateOnRemoteForAllModules");
                        return false;
                    }

                    // Spare fell below the configured per-rack value; the result stands, with a
                    // warning.
                    if (RemoteSpareSlots < _RemoteSpareSlotNumberbyRack
                        || ExtendedSpareSlots < _RemoteSpareSlotNumberbyRack)
                    {
                        RaiseErrorInList(ErrorEnum.WARNING_ID_SPARESLOT_NOT_POSSIBLE_ON_REMOTE_RACK, "GetFirstRackCandidateOnRemoteForAllModules");
                    }
                }
            }

            // assign result
            RemoteRackItem.Order = oRack.Order;
            RemoteRackItem.Reference = oRack.Reference;
            RemoteRackItem.SlotsNumber = oRack.SlotsNumber;
            RemoteRackItem.EthernetCapable = oRack.EthernetCapable;

            if (bIsExtendedRackAllow)
            {
                ExtendedRackItem.Order = oExtRack.Order;
                ExtendedRackItem.Reference = oExtRack.Reference;
                ExtendedRackItem.SlotsNumber = oExtRack.SlotsNumber;
                ExtendedRackItem.EthernetCapable = oExtRack.EthernetCapable;
            }

            return bRetVal;
        }

        /// <summary>
        /// Builds a fresh tree: a global node typed by the CPU family; bus 0 named XBus plus the
        /// family, with one drop holding rack 0 and the CPU at position 0; and the remote bus at
        /// index 1 with no drops yet. Later steps rely on Bus[0] holding the local racks and Bus[1]
        /// the remote drops.
        /// </summary>
        private bool CreateProject(string CPU_PartNumber, string FirstRackRef, int FirstRackSpareSlot)
        {
            bool bRetVal = true;

            try
            {
                if (_ConfToGenerate != null)
                    _ConfToGenerate = null;
                _ConfToGenerate = new ConfigurationBuilder.Model.ConfigurationModelV2();
                _ConfToGenerate.Conf = new ConfigurationV2();
                _ConfToGenerate.Conf.GlobalNode = new MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel.Global();
                _ConfToGenerate.Conf.GlobalNode.Type = _CPU_Obj.Family;
                _ConfToGenerate.Conf.GlobalNode.Bus = new List<IConfBus>();
                IConfBus oBusLocal = new Conf_Bus();
                // For the M580 family this equals LOCAL_M580_BUS_NAME, which
                // CheckFreeSlotsForXBE1000Device matches by name.
                oBusLocal.Name = "XBus" + _ConfToGenerate.Conf.GlobalNode.Type;
                oBusLocal.Num = "0";
                oBusLocal.Drop = new List<IConfDrop>();

                IConfDrop oDropLocal = new Conf_Drop();
                // The local drop takes the cabinet name of the local rack entry,
                // IODefinition.Rack[0].
                oDropLocal.AreaName = Data.IODefinition.Rack[0].Cabinet.Name;
                oDropLocal.Rack = new List<IConfRack>();

                Conf_Rack oRackLocal = new Conf_Rack();
                oRackLocal.Num = "0";
                // References in the tree are stored without spaces; lookups elsewhere insert
                // spaces again at offsets 3 and 6.
                oRackLocal.Ref = FirstRackRef.Replace(" ","");

                Device HWCat_FirstRack = new Device();
                HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                HWCat.GetDeviceInfo(HWCat.GetDeviceFamily(FirstRackRef), FirstRackRef, HWCat_FirstRack);
                oRackLocal.Description = HWCat_FirstRack.SizerDesignation != null ? HWCat_FirstRack.SizerDesignation : HWCat_FirstRack.Designation;
                oRackLocal.Module = new List<IConfModule>();

                {// CPU
                    IConfModule oCPU = new Conf_Module();

                    Device HWCat_CPU = new Device();
                    HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetCPUInfo(CPU_PartNumber, HWCat_CPU);
                    oCPU.Description = HWCat_CPU.FamilyUserName;

                    oCPU.Pos = "0";
                    oCPU.Ref = CPU_PartNumber.Replace(" ", "");
                    oRackLocal.Module.Add(oCPU);
                }

                oDropLocal.Rack.Add(oRackLocal);
                oBusLocal.Drop.Add(oDropLocal);
                _ConfToGenerate.Conf.GlobalNode.Bus.Add(oBusLocal);

                // The remote bus is added even for CPUs without remote I/O. REMOTE_BUS_NUMBER
                // gives its Num, while its list index is 1.
                IConfBus oBusRemote = new Conf_Bus();
                oBusRemote.Name = REMOTE_BUS_NAME;
                oBusRemote.Num = REMOTE_BUS_NUMBER.ToString();
                _ConfToGenerate.Conf.GlobalNode.Bus.Add(oBusRemote);
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "CreateProject : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Checks whether the local modules fit the given local rack after the spare and the CPU
        /// slots. If not, it chooses extended racks for the overflow through
        /// GetFirstRackCandidateForLocalExtended. When everything fits, the outputs stay empty and
        /// 0.
        /// </summary>
        private bool CheckLocalRacksCapacity(string LocalRack_PartNumber, int LocalRack_SpareSlots, out string ExtendedRack_PartNumber, out int ExtendedRack_SpareSlots, out int ExtendedRack_Number)
        {
            bool bRetVal = false;
            ExtendedRack_PartNumber = "";
            ExtendedRack_Number = 0;
            ExtendedRack_SpareSlots = 0;

            try
            {
                CHWCatalogObject HWCat_SelectedRack = new CHWCatalogObject();
                bRetVal = HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetDeviceInfo("Rack", LocalRack_PartNumber, HWCat_SelectedRack);
                if (!bRetVal)
                {
                    RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "CheckLocalRacksCapacity: Cannot access Private HWCat");
                }

                int realNbSlotForLocalDevicesAvailable = HWCat_SelectedRack.SlotsNumber - LocalRack_SpareSlots - _CPU_Obj.SlotsNumber;
                // Example: a 12-slot rack with spare 1 and a 2-slot CPU leaves 9 slots, so 14
                // modules put 5 on extended racks. Zero or less means everything fits.
                int nbModuleForExtendedRacks = _LocalDeviceList.Count - realNbSlotForLocalDevicesAvailable;
                if (nbModuleForExtendedRacks > 0)
                {
                    ItemType oNewExtRack = new ItemType();
                    if (bRetVal = GetFirstRackCandidateForLocalExtended(nbModuleForExtendedRacks, oNewExtRack, out ExtendedRack_SpareSlots, out ExtendedRack_Number))
                    {
                        ExtendedRack_PartNumber = oNewExtRack.Reference;
                    }
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "CheckLocalRacksCapacity : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Chooses the local rack, the extended rack and the number of extended racks, then splits
        /// the free slots into spare. It starts from the user's local rack, adds extended racks up
        /// to the CPU's local extension limit, then tries a larger extended rack and then a larger
        /// local rack until all modules plus the configured spare fit. Returns false with an error
        /// when they never fit.
        /// </summary>
        private bool CalculationLocalRacksNumber(
            out string LocalRack_PartNumber, out int LocalRack_SpareSlots
            , out string ExtendedRack_PartNumber, out int ExtendedRack_SpareSlots, out int ExtendedRack_Number)
        {
            // Initialisation
            LocalRack_PartNumber = "";
            ExtendedRack_PartNumber = "";
            ExtendedRack_Number = 0;
            LocalRack_SpareSlots = 0;
            ExtendedRack_SpareSlots = 0;

            HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
            try
            {
                int iNbSlotsMaxRack;
                int iNbDevicesWithEthernet;
                int iNbDevicesWithoutEthernet;
                int iNbRealSlotNumberMaxRackCapacity;

                {
                    // depends on selected rack or is ethernet capable or not
                    var selectedRack = Data.Selection.Racks.Rack.FirstOrDefault<Rack>(p => p.Type.Equals(LOCAL_RACK));
                    string sSelectedLocalRackPartNumber = selectedRack != null ? selectedRack.Selected : "";
                    Device HWCat_SelectedRack = new Device();
                    // The selected rack's slot count minus the CPU size gives the usable local
                    // slots. Example: a 12-slot rack with CPU size 2 gives 10.
                    HWCat.GetDeviceInfo("Rack", sSelectedLocalRackPartNumber, HWCat_SelectedRack);

                    // get rack size
                    iNbSlotsMaxRack = HWCat.GetRack_SlotNumber(sSelectedLocalRackPartNumber) - HWCat.GetCPUSize(Data.CPU.Reference);
                    int nbSlotsForBMEIOs = iNbSlotsMaxRack;
                    List<Device> Racks = new List<Device>();
                    HWCat.Initialize_Rack_List(false, Racks);
                    // Check if there is more than 1 device in device list which can not be plugged in allowed slots
                    // if yes select the bigger rack
                    iNbDevicesWithEthernet = this._LocalDeviceList != null ? this._LocalDeviceList.Count(D => D.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF)) : 0;
                    // Marked Ethernet modules restrict the local rack to Ethernet-capable ones and
                    // must fit its usable slots, which are 4 fewer on a BME_XBP_1200 rack.
                    if (iNbDevicesWithEthernet > 0)
                    {
                        HWCat.Initialize_Rack_List(false, ref Racks, true);
                        if (!HWCat_SelectedRack.EthernetCapable)
                        {
                            // Takes the first Ethernet-capable rack at least as large as the
                            // selection, and raises an error to signal the change.
                            HWCat_SelectedRack = Racks.FirstOrDefault<Device>(p => p.SlotsNumber >= HWCat.GetRack_SlotNumber(sSelectedLocalRackPartNumber));
                            iNbSlotsMaxRack = HWCat.GetRack_SlotNumber(HWCat_SelectedRack.PartNumber) - HWCat.GetCPUSize(Data.CPU.Reference);
                            RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_ON_ETHERNET_RACKS, "CalculationLocalRacksNumber");
                        }
                        nbSlotsForBMEIOs = iNbSlotsMaxRack;
                        if (HWCat_SelectedRack.PartNumber.Equals(AutoConfigurationOldModelV2.BME_XBP_1200))
                            nbSlotsForBMEIOs -= BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count();
                        // Steps to the next larger Ethernet-capable rack, in list order, until the
                        // marked modules fit or the 12-slot size is reached.
                        while (iNbDevicesWithEthernet > nbSlotsForBMEIOs && HWCat_SelectedRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                        {
                            HWCat_SelectedRack = Racks.FirstOrDefault<Device>(p => p.SlotsNumber > HWCat_SelectedRack.SlotsNumber);
                            iNbSlotsMaxRack = HWCat.GetRack_SlotNumber(HWCat_SelectedRack.PartNumber) - HWCat.GetCPUSize(Data.CPU.Reference);
                            nbSlotsForBMEIOs = iNbSlotsMaxRack;
                            if (HWCat_SelectedRack.PartNumber.Equals(AutoConfigurationOldModelV2.BME_XBP_1200))
                                nbSlotsForBMEIOs -= BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count();
                        }
                        if (iNbDevicesWithEthernet > nbSlotsForBMEIOs)
                        {
                            RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_BME_ON_LOCAL_RACK, "CalculationLocalRacksNumber");
                            return false;
                        }
                    }

                    // Every local module not counted as marked, Ethernet-capable or not.
                    iNbDevicesWithoutEthernet = this._LocalDeviceList != null ? this._LocalDeviceList.Count() - iNbDevicesWithEthernet : 0;

                    // compute real free slot (including spare value)
                    int iNbRealSlotNumber = iNbDevicesWithoutEthernet + iNbDevicesWithEthernet + this._localSpareSlotNumber;
                    // Slots needed are all local modules plus the configured local spare. Example:
                    // 11 modules with spare 2 need 13 slots against 10 usable.
                    iNbRealSlotNumberMaxRackCapacity = iNbSlotsMaxRack;
                    Device HWCat_SelectedExtRack = new Device();
                    if (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity)
                    {
                        var extRack = this.Data.Selection.Racks.Rack.FirstOrDefault<Rack>(p => p.Type.Equals(EXTENDED_RACK));
                        string selectedExtRack = extRack != null ? extRack.Selected : "";
                        HWCat.GetDeviceInfo("Rack", selectedExtRack, HWCat_SelectedExtRack);
                        int extendedRackSlotNumber = HWCat.GetRack_SlotNumber(selectedExtRack);
                        // Adds one extended rack at a time, each contributing its full slot count,
                        // up to the CPU's local extended limit minus the local rack. Example: 13
                        // needed against 10 gets one 8-slot extended rack, for 18.
                        while (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity && ExtendedRack_Number < HWCat.GetCPUMaxLocalExtended(this.Data.CPU.Reference) - 1)
                        {
                            ExtendedRack_Number = ExtendedRack_Number + 1;
                            iNbRealSlotNumberMaxRackCapacity += extendedRackSlotNumber;
                        }
                        if (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity)
                        {
                            // temporary default choice for extended rack
                            List<Device> deviceList = new List<Device>();
                            HWCat.Initialize_Rack_List(true, deviceList);
                            // Still short at the rack-count limit: try larger extended racks, then
                            // larger local racks, recomputing capacity with the same number of
                            // extended racks.
                            while (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity && HWCat_SelectedExtRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                            {
                                HWCat_SelectedExtRack = deviceList.FirstOrDefault<Device>(p => p.SlotsNumber > HWCat_SelectedExtRack.SlotsNumber);
                                iNbRealSlotNumberMaxRackCapacity = iNbSlotsMaxRack + ExtendedRack_Number * HWCat_SelectedExtRack.SlotsNumber;
                            }
                            if (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity)
                            {
                                while (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity && HWCat_SelectedRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                                {
                                    HWCat_SelectedRack = Racks.FirstOrDefault<Device>(p => p.SlotsNumber > HWCat_SelectedRack.SlotsNumber);
                                    iNbSlotsMaxRack = HWCat_SelectedRack.SlotsNumber - HWCat.GetCPUSize(Data.CPU.Reference);
                                    iNbRealSlotNumberMaxRackCapacity = iNbSlotsMaxRack + ExtendedRack_Number * HWCat_SelectedExtRack.SlotsNumber;
                                }
                                if (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity)
                                {
                                    RaiseErrorInList(ErrorEnum.WARNING_ID_TOO_MANY_DEVICE, "CalculationLocalRacksNumber");
                                    return false;
                                }
                            }
                            // Reached only when larger racks made everything fit; the error
                            // signals that the result goes beyond the user's rack choice.
                            RaiseErrorInList(ErrorEnum.ERROR_ID_UPPER_RACK_LIMIT_REACHED, "CalculationLocalRacksNumber");
                        }
                    }
                    LocalRack_PartNumber = HWCat_SelectedRack.PartNumber;
                    ExtendedRack_PartNumber = HWCat_SelectedExtRack.PartNumber;
                }
                // Free slots left after all modules become spare. With no extended rack, both
                // spare outputs stay 0.
                int iNbSlotsToAlocate = iNbRealSlotNumberMaxRackCapacity - iNbDevicesWithEthernet - iNbDevicesWithoutEthernet;

                // Free slots are shared evenly between the local rack and each extended rack.
                // Example: 4 free slots with one extended rack gives 2 each, remainder 0.
                int SpareSlotNumber = iNbSlotsToAlocate / (ExtendedRack_Number + 1);
                if (ExtendedRack_Number > 0)
                {
                    // Distribute missing slot
                    int missingSlot = iNbSlotsToAlocate % (ExtendedRack_Number + 1);
                    // local rack spare slot has to be at least (1 with no extended, 2 with extended)
                    LocalRack_SpareSlots = SpareSlotNumber;
                    int iSpareIOForSlotOnLocalEth = ExtendedRack_Number > 0 ? 1 : 0;
                    // Local spare is lowered, but never below 1, while marked modules plus spare
                    // overflow the local rack; each slot taken moves to the remainder. Example: 10
                    // usable slots, 9 marked modules and spare 2 give spare 1 and remainder 1.
                    while (iNbSlotsMaxRack < iNbDevicesWithEthernet + LocalRack_SpareSlots && LocalRack_SpareSlots > iSpareIOForSlotOnLocalEth)
                    {
                        LocalRack_SpareSlots--;
                        missingSlot++;
                    }
                    // Extended racks share the remainder evenly; any part that does not divide is
                    // dropped by the integer division.
                    ExtendedRack_SpareSlots = SpareSlotNumber + (missingSlot / ExtendedRack_Number);
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "CalculationLocalRacksNumber : Exception catched : " + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sizes the current area: how many Ethernet drops, plain drops and extended racks it
        /// needs, and which racks to use. It fits marked modules into Ethernet drops, adds room for
        /// all modules plus spare, grows rack sizes, and applies the CRA channel limits per drop
        /// and the area's minimum rack count. CheckDropCapacityForAnaAndDiscreteIO then adjusts the
        /// counts and sets spare by simulating placement.
        /// </summary>
        private bool CalculationRemoteRacksNumber(
            bool bIsExtendedRackAllow
            , out string RemoteETHRack_PartNumber, out int RemoteRack_SpareSlot, out int RemoteETHRack_Number
            , out string RemoteRack_PartNumber, out int RemoteRack_Number
            , out string ExtendedRack_PartNumber, out int ExtendedRack_SpareSlot, out int ExtendedRack_Number)
        {
            RemoteRack_SpareSlot = 0;
            ExtendedRack_SpareSlot = 0;
            RemoteETHRack_PartNumber = "";
            RemoteETHRack_Number = 0;
            RemoteRack_PartNumber = "";
            RemoteRack_Number = 0;
            ExtendedRack_PartNumber = "";
            ExtendedRack_Number = 0;


            HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
            try
            {
                Device oCra = new Device();
                // The channel limits of one drop come from REMOTE_CRA; a parse failure gives 0.
                HWCat.GetDeviceInfo(HWCat.GetDeviceFamily(REMOTE_CRA), REMOTE_CRA, oCra);
              
                // get nb Analog device available on remote drop (in the case of BMX CRA 31210 = 128)
                int NbAnaChannelPerRIO = 0;
                int.TryParse(oCra.NbMaxAnalogIO, out NbAnaChannelPerRIO);

                // get nb Discrete device available on remote drop (in the case of BMX CRA 31210 = 256)
                int NbDisChannelPerRIO = 0;
                int.TryParse(oCra.NbMaxDiscreteIO, out NbDisChannelPerRIO);

                int nbSlotForAnalogDevice = 0;
                int nbSlotForDiscreteDevice = 0;

                // gets racks(rack on which eth modules are plugged) and extended racks (ethernet capable)
                var bridgeRackRemote = Data.Selection.Racks.Rack.FirstOrDefault<Rack>(p => p.Type.Equals(REMOTE_RACK));
                var bridgeRackExt = Data.Selection.Racks.Rack.FirstOrDefault<Rack>(p => p.Type.Equals(EXTENDED_RACK));
                // Both the remote and the extended selections are required; without either, the
                // area is not sized.
                if (bridgeRackRemote == null || bridgeRackExt == null)
                {
                    RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "CalculationRemoteRacksNumber : Selected Rack not initialized");
                    return false;
                }
                
                // get racks information
                Device HWCat_SelectedRack = new Device();
                HWCat.GetDeviceInfo("Rack", bridgeRackRemote.Selected, HWCat_SelectedRack);
                Device HWCat_SelectedEthRack = new Device();
                HWCat.GetDeviceInfo("Rack", bridgeRackRemote.Selected, HWCat_SelectedEthRack);
                Device HWCat_SelectedExtRack = new Device();
                HWCat.GetDeviceInfo("Rack", bridgeRackExt.Selected, HWCat_SelectedExtRack);
                // get available slot for remote devices
                int remoteRackSlotNumber = HWCat_SelectedRack.SlotsNumber - 1; // -1 cause CRA/CRE should be plugged in this rack
                int extendedRackSlotNumber = HWCat_SelectedExtRack.SlotsNumber;
                int remoteEthRackSlotNumber = HWCat_SelectedEthRack.SlotsNumber - 1; // -1 cause CRA/CRE should be plugged in this rack

                // get racks lists
                List<Device> rackList = new List<Device>();
                HWCat.Initialize_Rack_List(false, rackList);
                List<Device> ethernetRackList = new List<Device>();
                HWCat.Initialize_Rack_List(false, ref ethernetRackList, true);
                List<Device> extendedRackList = new List<Device>();
                HWCat.Initialize_Rack_List(true, extendedRackList);

                // Check if there is more than 1 device in device list which can not be plugged in allowed slots
                // if yes select the bigger rack
                int iNbDevicesWithEthernet = this._RemoteAreaDeviceList != null 
                    ? this._RemoteAreaDeviceList.Count(D => D.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF)) 
                    : 0;
                if (iNbDevicesWithEthernet > 0)
                {
                    // When the selected remote rack cannot take Ethernet modules, the first
                    // Ethernet-capable rack at least as large replaces it, and an error is raised.
                    if (!HWCat_SelectedEthRack.EthernetCapable)
                    {
                        HWCat_SelectedEthRack = ethernetRackList.FirstOrDefault<Device>(p => p.SlotsNumber >= HWCat_SelectedRack.SlotsNumber);
                        remoteEthRackSlotNumber = HWCat_SelectedEthRack.SlotsNumber - 1;
                        RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_ON_ETHERNET_RACKS, "CalculationRemoteRacksNumber");
                    }
                    // Starts with one Ethernet drop and adds more until the marked modules fit or
                    // the CPU's drop limit is reached. A BME_XBP_1200 rack loses 4 positions per
                    // drop. Example: 12 slots gives 11 - 4 = 7 per drop, so 10 modules need 2
                    // drops.
                    RemoteETHRack_Number = RemoteETHRack_Number + 1;
                    int remainingSlotNumber = RemoteETHRack_Number * remoteEthRackSlotNumber;
                    if (HWCat_SelectedEthRack.PartNumber.Equals(AutoConfigurationOldModelV2.BME_XBP_1200))
                        remainingSlotNumber -= BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count();
                    while (iNbDevicesWithEthernet > remainingSlotNumber && RemoteETHRack_Number < _Max_RemoteDropNumber)
                    {
                        RemoteETHRack_Number = RemoteETHRack_Number + 1;
                        remainingSlotNumber += remoteEthRackSlotNumber;
                        if (HWCat_SelectedEthRack.PartNumber.Equals(AutoConfigurationOldModelV2.BME_XBP_1200))
                            remainingSlotNumber -= BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count();
                    }
                    // Then tries larger Ethernet racks, recomputing capacity for all Ethernet
                    // drops with the new size.
                    while (iNbDevicesWithEthernet > remainingSlotNumber && HWCat_SelectedEthRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                    {                            
                        HWCat_SelectedEthRack = ethernetRackList.FirstOrDefault<Device>(p => p.SlotsNumber > HWCat_SelectedEthRack.SlotsNumber);
                        remoteEthRackSlotNumber = HWCat_SelectedEthRack.SlotsNumber - 1;
                        remainingSlotNumber = RemoteETHRack_Number * remoteEthRackSlotNumber;
                        if (HWCat_SelectedEthRack.PartNumber.Equals(AutoConfigurationOldModelV2.BME_XBP_1200))
                            remainingSlotNumber -= RemoteETHRack_Number * BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count();
                    }
                    if (iNbDevicesWithEthernet > remainingSlotNumber)
                    {
                        RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_BME_ON_REMOTE_RACK, "CalculationRemoteRacksNumber");
                        return false;
                    }

                    List<CHWCatalogObject> devices = _RemoteAreaDeviceList.FindAll(p => p.Family.Equals(AutoConfigurationOldModelV2.DEVICE_FAMILY_ANALOG));
                    foreach (CHWCatalogObject device in devices)
                    {
                        nbSlotForAnalogDevice += device.Channels;
                    }
                    // Ceiling of total analog channels over the CRA analog limit. Example: 300
                    // over 128 gives 3, and the Ethernet drop count is raised to it.
                    int nbRemoteDropForAna = nbSlotForAnalogDevice / NbAnaChannelPerRIO + (nbSlotForAnalogDevice % NbAnaChannelPerRIO > 0 ? 1 : 0);
                    if (nbRemoteDropForAna > RemoteETHRack_Number)
                        RemoteETHRack_Number = nbRemoteDropForAna;
                }
                // compute real free slot on remote racks (not ETH one, but remote list seems on the same list) (including spare value)
                int iNbDevicesWithoutEthernet = this._RemoteAreaDeviceList != null 
                    ? this._RemoteAreaDeviceList.Count() - iNbDevicesWithEthernet 
                    : 0;
                // compute real free slot (including spare value)
                int iNbRealSlotNumber = iNbDevicesWithoutEthernet + iNbDevicesWithEthernet + this._remoteSpareSlotNumber;
                // Capacity of the drops counted so far; each drop's slot count already excludes
                // its CRA.
                int iNbRealSlotNumberMaxRackCapacity = RemoteETHRack_Number * remoteEthRackSlotNumber
                    + RemoteRack_Number * remoteRackSlotNumber;
                bool safeGuardRemoteRackAdded = false;

                // Adds an extended rack while there are fewer extended racks than drops, otherwise
                // a new drop, until everything fits or the drop limit is reached. The flag ends
                // the loop once every drop at the drop limit has an extended rack.
                while ((iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity) 
                    && ((RemoteETHRack_Number + RemoteRack_Number < _Max_RemoteDropNumber) 
                    && (!safeGuardRemoteRackAdded)/*to prevent loop*/))
                {
                    if (bIsExtendedRackAllow && !safeGuardRemoteRackAdded && RemoteETHRack_Number + RemoteRack_Number > ExtendedRack_Number)
                    {
                        ExtendedRack_Number = ExtendedRack_Number + 1;//first add all extended rack
                        iNbRealSlotNumberMaxRackCapacity += extendedRackSlotNumber;
                    }
                    else
                    {
                        RemoteRack_Number = RemoteRack_Number + 1;
                        iNbRealSlotNumberMaxRackCapacity += remoteRackSlotNumber;
                    }

                    safeGuardRemoteRackAdded = ExtendedRack_Number == 
                        RemoteETHRack_Number + RemoteRack_Number ;
                    safeGuardRemoteRackAdded = safeGuardRemoteRackAdded && RemoteETHRack_Number + RemoteRack_Number == _Max_RemoteDropNumber ;
                }
                if (bIsExtendedRackAllow)
                {
                    // Get bigger XAR/XBR
                    while (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity 
                        && HWCat_SelectedExtRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                    {
                        // Steps to the next larger extended rack, in list order, and recomputes
                        // capacity.
                        HWCat_SelectedExtRack = extendedRackList.FirstOrDefault<Device>(p => p.SlotsNumber > HWCat_SelectedExtRack.SlotsNumber);
                        extendedRackSlotNumber = HWCat_SelectedExtRack.SlotsNumber;
                        iNbRealSlotNumberMaxRackCapacity = RemoteETHRack_Number * remoteEthRackSlotNumber + RemoteRack_Number * remoteRackSlotNumber + ExtendedRack_Number * extendedRackSlotNumber;
                    }
                }

                // Get bigger XAR/XBr
                while (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity 
                    && HWCat_SelectedRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                {
                    // Then larger plain remote racks, taken from the general rack list.
                    HWCat_SelectedRack = rackList.FirstOrDefault<Device>(p => p.SlotsNumber > HWCat_SelectedRack.SlotsNumber);
                    remoteRackSlotNumber = HWCat_SelectedRack.SlotsNumber;
                    iNbRealSlotNumberMaxRackCapacity = RemoteETHRack_Number * remoteEthRackSlotNumber + RemoteRack_Number * remoteRackSlotNumber + ExtendedRack_Number * extendedRackSlotNumber;
                }

                // Rio drop without ETH module
                while (iNbRealSlotNumber > iNbRealSlotNumberMaxRackCapacity
                    && HWCat_SelectedEthRack.SlotsNumber < MAX_SLOT_NUMBER_OF_RACK)
                {
                    // Then larger racks for the Ethernet drops, also taken from the general rack
                    // list.
                    HWCat_SelectedEthRack = rackList.FirstOrDefault<Device>(p => p.SlotsNumber > HWCat_SelectedEthRack.SlotsNumber);
                    remoteEthRackSlotNumber = HWCat_SelectedEthRack.SlotsNumber;
                    iNbRealSlotNumberMaxRackCapacity = RemoteETHRack_Number * remoteEthRackSlotNumber 
                        + RemoteRack_Number * remoteRackSlotNumber 
                        + ExtendedRack_Number * extendedRackSlotNumber;
                }

                // get number of analog device
                {
                    List<CHWCatalogObject> devices = _RemoteAreaDeviceList.FindAll(p => p.Family.Equals(AutoConfigurationOldModelV2.DEVICE_FAMILY_ANALOG));
                    nbSlotForAnalogDevice = 0;
                    foreach (CHWCatalogObject device in devices)
                    {
                        nbSlotForAnalogDevice += device.Channels;
                    }
                    int nbRemoteDropForAna = nbSlotForAnalogDevice / NbAnaChannelPerRIO + (nbSlotForAnalogDevice % NbAnaChannelPerRIO > 0 ? 1 : 0);
                    // The drops needed for analog channels include the Ethernet drops, so only the
                    // shortfall becomes plain drops. Example: 3 needed with 1 Ethernet drop gives
                    // 2 plain drops.
                    if (nbRemoteDropForAna > RemoteETHRack_Number + RemoteRack_Number)
                        RemoteRack_Number = nbRemoteDropForAna - RemoteETHRack_Number;
                }
                // get number of discrete device
                List<CHWCatalogObject> discreteDevices = _RemoteAreaDeviceList.FindAll(p => p.Family.Equals(AutoConfigurationOldModelV2.DEVICE_FAMILY_DISCRETE));
                nbSlotForDiscreteDevice = 0;
                foreach (CHWCatalogObject device in discreteDevices)
                {
                    nbSlotForDiscreteDevice += device.Channels;
                }

                // The same for discrete channels, after the analog step, so the larger need wins.
                int nbRemoteDropForDis = nbSlotForDiscreteDevice / NbDisChannelPerRIO + (nbSlotForDiscreteDevice % NbDisChannelPerRIO > 0 ? 1 : 0);
                if (nbRemoteDropForDis > RemoteETHRack_Number + RemoteRack_Number)
                    RemoteRack_Number = nbRemoteDropForDis - RemoteETHRack_Number;

                // verify if there is not too much extended rack : extended only contain discrete device ...
                if (ExtendedRack_Number < RemoteETHRack_Number + RemoteRack_Number)
                {
                    // Runs only when extended racks are allowed and some drop still lacks one.
                    if (bIsExtendedRackAllow)
                    {
                        int nbSlotInRemote = 0, iNumberOfSlotInOneRemote = 0, iNumberOfRemote = 1;

                        // Groups the discrete modules into runs that fit one CRA discrete limit.
                        // Example: with limit 256, modules of 16, 32 and 256 channels put the
                        // third module in a second run. A run beyond the extended-rack count that
                        // holds more modules than a drop rack has slots adds one extended rack.
                        foreach (var device in discreteDevices)
                        {
                            nbSlotInRemote += device.Channels;
                            if (nbSlotInRemote <= NbDisChannelPerRIO)
                                iNumberOfSlotInOneRemote++;
                            else
                            {
                                iNumberOfRemote++;
                                nbSlotInRemote = device.Channels;
                                iNumberOfSlotInOneRemote = 1;
                            }

                            if (iNumberOfRemote > ExtendedRack_Number)
                            {
                                // Slot count of a drop rack: the plain one if any plain drop
                                // exists, else the Ethernet one.
                                int iNbSlotInRack = RemoteRack_Number > 0 ? remoteRackSlotNumber : remoteEthRackSlotNumber;
                                if (iNumberOfSlotInOneRemote > iNbSlotInRack)
                                {
                                    ExtendedRack_Number++;
                                }
                            }
                        }
                    }
                }

                // Just return with all and basic device filled up 
                RemoteETHRack_PartNumber = HWCat_SelectedEthRack.PartNumber;
                RemoteRack_PartNumber = HWCat_SelectedRack.PartNumber;
                ExtendedRack_PartNumber = HWCat_SelectedExtRack.PartNumber;
                // Pads to the area's minimum rack count, adding extended racks first while there
                // are fewer of them than drops.
                while (this._currentArea._MinimumNumberOfRack > RemoteETHRack_Number + RemoteRack_Number + ExtendedRack_Number)
                {
                    if (bIsExtendedRackAllow && ExtendedRack_Number < RemoteETHRack_Number + RemoteRack_Number)
                    {
                        ExtendedRack_Number = ExtendedRack_Number + 1;
                    }
                    else
                    {
                        RemoteRack_Number = RemoteRack_Number + 1;
                    }
                }

                // Adjusts the rack counts in place and sets both spare outputs from the final
                // counts.
                CheckDropCapacityForAnaAndDiscreteIO(
                    _RemoteAreaDeviceList
                    , RemoteETHRack_Number
                    , ref RemoteRack_Number, ref ExtendedRack_Number
                    , remoteEthRackSlotNumber, remoteRackSlotNumber, extendedRackSlotNumber
                    , out RemoteRack_SpareSlot, out ExtendedRack_SpareSlot);
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "CheckLocalRacksCapacity : Exception catched : " + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works out the spare per rack from the free slots, then walks the modules in list order
        /// as if plugging them rack by rack. It checks that no drop carries a run of analog or
        /// discrete channels beyond the CRA limits. When one does, AddSupplementaryRack adds a rack
        /// and the whole check restarts with the new counts. Returns true once a pass finds no
        /// overflow.
        /// </summary>
        private bool CheckDropCapacityForAnaAndDiscreteIO(
            List<CHWCatalogObject> DevicesList
            , int NbETHRemoteRack, ref int NbRemoteRack, ref int NbExtRack
            , int NbETHSlotAvailable, int NbSlotAvailable, int NbExtSlotAvailable        
            , out int RemoteSpareSlot, out int ExtSpareSlot)
        {
            int rest = 0;
            RemoteSpareSlot = 0;
            ExtSpareSlot = 0;
            if (NbETHRemoteRack + NbRemoteRack + NbExtRack > 0)
            {
                int nbIOSlots = NbETHRemoteRack * NbETHSlotAvailable + NbRemoteRack * NbSlotAvailable + NbExtRack * NbExtSlotAvailable;

                // With one extended rack per drop, the free slots of each drop pair are split
                // between the drop rack and its extended rack. Example: 2 drops of 11 and 2
                // extended racks of 8 give 38 slots; 30 modules leave 8, so 4 per pair and 2 spare
                // on each rack.
                if (NbExtRack == NbETHRemoteRack + NbRemoteRack)
                {
                    int nbSlotPerRack = (nbIOSlots - DevicesList.Count) / NbExtRack;
                    RemoteSpareSlot = nbSlotPerRack / 2;
                    ExtSpareSlot = nbSlotPerRack - RemoteSpareSlot;
                    rest = nbIOSlots - DevicesList.Count - NbExtRack * nbSlotPerRack;
                }
                else
                {
                    // Otherwise every rack gets the same spare, and the remainder is spread later.
                    // Example: 5 free slots over 3 racks gives 1 each, rest 2.
                    int nbSlotPerRack = (nbIOSlots - DevicesList.Count) / (NbETHRemoteRack + NbRemoteRack + NbExtRack);
                    RemoteSpareSlot = nbSlotPerRack;
                    ExtSpareSlot = nbSlotPerRack;
                    rest = (nbIOSlots - DevicesList.Count) % (NbETHRemoteRack + NbRemoteRack + NbExtRack);
                }
            }

            bool bAnaLock = false;
            int nbChannelsInRun = 0;
            bool bDisLock = false;
            bool bErr = false;
            int NbLocETH = NbETHRemoteRack;
            int NbLocRemote = NbRemoteRack;
            int NbLocExt = NbExtRack;
            int iDrop = 0;
            // Capacity of the first rack: an Ethernet drop if there is one, else a plain drop,
            // minus the spare. Each of the first rest racks gives up one more slot, so the
            // leftover free slots become extra spare.
            int iSlotStockage = NbLocETH > 0 ? NbETHSlotAvailable : NbSlotAvailable;
            iSlotStockage -= RemoteSpareSlot;
            if (rest > 0)
            {
                iSlotStockage--;
                rest--;
            }
            int currentModuleNumber = 1;

            Device oCra = new Device();
            HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
            HWCat.GetDeviceInfo(HWCat.GetDeviceFamily(REMOTE_CRA), REMOTE_CRA, oCra);

            int nbMaxAnalogChRIO = 0;
            int.TryParse(oCra.NbMaxAnalogIO, out nbMaxAnalogChRIO);
            
            int nbMaxDiscreteChRIO = 0;
            int.TryParse(oCra.NbMaxDiscreteIO, out nbMaxDiscreteChRIO);

            // Placement is simulated by counting modules against rack capacity; no positions are
            // assigned.
            foreach (var device in DevicesList)
            {
                // A change of family starts a new run and resets its channel count; consecutive
                // modules of one family add up.
                if (!bAnaLock && device.Family.Equals(DEVICE_FAMILY_ANALOG))
                {
                    bDisLock = false;
                    bAnaLock = true;
                    nbChannelsInRun = 0;
                }
                else
                {
                    if (!bDisLock && device.Family.Equals(DEVICE_FAMILY_DISCRETE))
                    {
                        bAnaLock = false;
                        bDisLock = true;
                        nbChannelsInRun = 0;
                    }
                }

                if(bAnaLock || bDisLock)
                    nbChannelsInRun += device.Channels;
                
                currentModuleNumber++;
                // The current rack is full. With iDrop at 0, a drop rack just filled: the drop is
                // consumed, and its extended rack comes next if any remain. Otherwise a new drop
                // begins. bErr marks the start of a new drop, where the run is checked.
                if (currentModuleNumber > iSlotStockage)
                {
                    iDrop = ++iDrop;
                    if (iDrop > 1)
                    {
                        if (NbLocExt > 0)
                            NbLocExt--;

                        if (NbLocETH > 0)
                        {
                            iSlotStockage = NbETHSlotAvailable - RemoteSpareSlot;
                            iDrop = 0;
                            bErr = true;
                        }
                        else if (NbLocRemote > 0)
                        {
                            iSlotStockage = NbSlotAvailable - RemoteSpareSlot;
                            iDrop = 0;
                            bErr = true;
                        }
                        else
                            bErr = true;

                        if (rest > 0)
                        {
                            iSlotStockage--;
                            rest--;
                        }
                    }
                    else
                    {
                        if (NbLocETH > 0)
                            NbLocETH--;

                        else if (NbLocRemote > 0)
                            NbLocRemote--;

                        if (NbLocExt > 0)
                        {
                            iSlotStockage = NbExtSlotAvailable- ExtSpareSlot;
                        }
                        else if (NbLocETH > 0)
                        {
                            iSlotStockage = NbETHSlotAvailable - RemoteSpareSlot;
                            iDrop = 0;
                            bErr = true;
                        }
                        else if (NbLocRemote > 0)
                        {
                            iSlotStockage = NbSlotAvailable - RemoteSpareSlot;
                            iDrop = 0;
                            bErr = true;
                        }
                        else
                            bErr = true;

                        if (rest > 0)
                        {
                            iSlotStockage--;
                            rest--;
                        }
                        
                    }
                    currentModuleNumber = 1;

                    // At a drop boundary, the run that just ended is checked against its family's
                    // CRA limit. Too many channels add a rack and restart the check. Clearing the
                    // flag makes the next module start a fresh run.
                    if (bErr)
                    {
                        bErr = false;
                        if (bAnaLock)
                        {
                            bAnaLock = false;
                            if (nbChannelsInRun > nbMaxAnalogChRIO)
                            {
                                AddSupplementaryRack(ref NbETHRemoteRack, ref NbRemoteRack, ref NbExtRack);
                                return CheckDropCapacityForAnaAndDiscreteIO(
                                        DevicesList
                                        , NbETHRemoteRack, ref NbRemoteRack, ref NbExtRack
                                        , NbETHSlotAvailable, NbSlotAvailable, NbExtSlotAvailable
                                        , out RemoteSpareSlot, out ExtSpareSlot);
                                    

                            }
                        }
                        else if (bDisLock)
                        {
                            bDisLock = false;
                            if (nbChannelsInRun > nbMaxDiscreteChRIO)
                            {
                                AddSupplementaryRack(ref NbETHRemoteRack, ref NbRemoteRack, ref NbExtRack);
                                return CheckDropCapacityForAnaAndDiscreteIO(
                                        DevicesList
                                        , NbETHRemoteRack, ref NbRemoteRack, ref NbExtRack
                                        , NbETHSlotAvailable, NbSlotAvailable, NbExtSlotAvailable
                                        , out RemoteSpareSlot, out ExtSpareSlot);
                            }
                        }
                    }
                }
            }

            // The last run is checked the same way after all modules.
            if (bAnaLock)
            {
                bAnaLock = false;
                if (nbChannelsInRun > nbMaxAnalogChRIO)
                {
                    AddSupplementaryRack(ref NbETHRemoteRack, ref NbRemoteRack, ref NbExtRack);
                    bErr = true;
                }
            }
            else
            {
                if (bDisLock)
                {
                    bDisLock = false;
                    if (nbChannelsInRun > nbMaxDiscreteChRIO)
                    {
                        AddSupplementaryRack(ref NbETHRemoteRack, ref NbRemoteRack, ref NbExtRack);
                        bErr = true;
                    }
                }
            }

            if (bErr)
            {
                return CheckDropCapacityForAnaAndDiscreteIO(
                        DevicesList
                        , NbETHRemoteRack, ref NbRemoteRack, ref NbExtRack
                        , NbETHSlotAvailable, NbSlotAvailable, NbExtSlotAvailable
                        , out RemoteSpareSlot, out ExtSpareSlot);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Adds an extended rack while some drop lacks one, otherwise a plain drop. Example: 2
        /// drops with 1 extended rack gives 2 extended racks, and the next call adds a third drop.
        /// The Ethernet drop count is only read.
        /// </summary>
        private void AddSupplementaryRack(ref int NbEthRemoteRack, ref int NbRemoteRack, ref int NbExtRack)
        {
            if (NbExtRack < NbEthRemoteRack + NbRemoteRack)
            {
                NbExtRack = ++NbExtRack;
            }
            else
            {
                NbRemoteRack = ++NbRemoteRack;
            }
        }

        /// <summary>
        /// Sizes an area's racks with the candidate helpers: Ethernet racks first through
        /// GetFirstRackCandidateOnRemoteForBMEModules, then plain and extended racks through
        /// GetFirstRackCandidateOnRemoteForAllModules. Then it pads to the area's minimum rack
        /// count, adding extended racks first while there are fewer of them than drops.
        /// </summary>
        private bool CheckRemoteRacksCapacity(            
            bool bIsExtendedRackAllow
            , out string RemoteETHRack_PartNumber, out int RemoteRack_SpareSlot, out int RemoteETHRack_Number
            , out string RemoteRack_PartNumber, out int RemoteRack_Number
            , out string ExtendedRack_PartNumber, out int ExtendedRack_SpareSlot, out int ExtendedRack_Number)
        {
            bool bRetVal = true;
            RemoteRack_SpareSlot = 0;
            ExtendedRack_SpareSlot = 0;
            RemoteETHRack_PartNumber = "";
            RemoteETHRack_Number = 0;
            RemoteRack_PartNumber = "";
            RemoteRack_Number = 0;
            ExtendedRack_PartNumber = "";
            ExtendedRack_Number = 0;

            try
            {
                // Get numbers (Racks containing ETH module for no local bus grouping)

                // Get Rack with ethernet part signature (8th and 9th char)
                ItemType oNewETHRack = new ItemType();
                // Starts from the configured per-rack spare, which the helpers may lower through
                // the ref parameter.
                RemoteRack_SpareSlot = _RemoteSpareSlotNumberbyRack;
                
                bRetVal &= GetFirstRackCandidateOnRemoteForBMEModules(oNewETHRack, ref RemoteRack_SpareSlot, ref RemoteETHRack_Number);
                RemoteETHRack_PartNumber = oNewETHRack.Reference;

                ItemType oNewRemoteRack = new ItemType();
                ItemType oNewExtRack = new ItemType();
                if (bRetVal)
                {
                    bRetVal &= GetFirstRackCandidateOnRemoteForAllModules(bIsExtendedRackAllow, oNewETHRack, ref RemoteRack_SpareSlot, RemoteETHRack_Number, oNewRemoteRack, ref RemoteRack_Number, oNewExtRack, ref ExtendedRack_SpareSlot, ref ExtendedRack_Number);
                }
                
                RemoteRack_PartNumber = oNewRemoteRack.Reference;
                ExtendedRack_PartNumber = oNewExtRack.Reference;


                // Extended racks are added only while there are fewer of them than drops; beyond
                // that, padding adds drops.
                while (this._currentArea._MinimumNumberOfRack > RemoteETHRack_Number + RemoteRack_Number + ExtendedRack_Number)
                {
                    if (bIsExtendedRackAllow && ExtendedRack_Number < RemoteETHRack_Number + RemoteRack_Number)
                        ExtendedRack_Number = ExtendedRack_Number + 1;
                    else
                        RemoteRack_Number = RemoteRack_Number + 1;
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "CheckLocalRacksCapacity : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Plugs the local modules into bus 0, drop 0, starting after the CPU. Marked modules go
        /// first, so they all land on rack 0. Other Ethernet-capable modules, then the rest, take
        /// any skipped forbidden positions first. The remaining modules overflow into extended
        /// racks, each full rack gets its supply, and the last rack's supply is added with last
        /// set.
        /// </summary>
        private bool FillUpLocalBus(string LocalRack_PartNumber, int LocalRack_SpareSlots, string ExtendedRack_PartNumber, int ExtendedRack_SpareSlots, int ExtendedRack_Number)
        {
            bool bRetVal = true, tmpRetVal = false;

            try
            {
                int currentIBus = 0;
                int currentIDrop = 0;
                int currentIRack = 0;
                // The CPU sits at position 0 and occupies its slot count, so the first free
                // position equals that count.
                int currentPos = _CPU_Obj.SlotsNumber;

                // Only a BME_XBP_1200 local rack triggers the forbidden-position handling.
                bool bIsBMEXBP1200 = LocalRack_PartNumber.Contains(AutoConfigurationOldModelV2.BME_XBP_1200);
                List<int> iTablastForbiddenSlotFilledWithETHDevice = new List<int>();
                // Find slots on firt local rack
                {
                    HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                    // Highest usable position on rack 0: slots minus spare minus one. Example: 12
                    // slots with spare 1 gives 10; a module goes to a new rack once the position
                    // passes it.
                    int NbSlot = HWCat.GetRack_SlotNumber(LocalRack_PartNumber) - LocalRack_SpareSlots - 1;

                    // local ETH modules pre pluging (to respect 360° setting we need to plug them on the biggest rack possible)
                    List<CHWCatalogObject> localList = _LocalDeviceList.FindAll(p => p.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF));
                    foreach (var device in localList)
                    {
                        tmpRetVal = true;// AddDevice will be call
                        if (bIsBMEXBP1200)
                        {// skip the slots where ETH module is not supported by this rack/bus extender
                            tmpRetVal = false;
                            // Repeats until a full pass over the forbidden list finds no match, so
                            // consecutive forbidden positions such as 10 and 11 are both skipped.
                            // Example: with a 2-slot CPU, position 2 is recorded and the module
                            // goes to 3.
                            while (!tmpRetVal)
                            {
                                foreach (int iForbiddenSlot in BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE)
                                {
                                    tmpRetVal = !(iForbiddenSlot == currentPos);
                                    if (!tmpRetVal)
                                    {
                                        // save forbidden
                                        iTablastForbiddenSlotFilledWithETHDevice.Add(currentPos);
                                        currentPos++;
                                        break;
                                    }
                                }
                                // Past 12 positions the rack is exhausted, and an error stops the
                                // fill.
                                if (currentPos > MAX_SLOT_NUMBER_OF_RACK)
                                    break;
                            }
                            if (currentPos > MAX_SLOT_NUMBER_OF_RACK)
                            {
                                RaiseErrorInList(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_BME_ON_LOCAL_RACK, "FillUpLocalBus");
                                return false;
                            }
                        }

                        // just add then device
                        if (tmpRetVal)
                            bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, currentPos++, device);

                    }

                    // other modules
                    List<CHWCatalogObject> localListEth = _LocalDeviceList.FindAll(p => p.EthernetCapable &&!p.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF));
                    // Ethernet-capable modules without the marker come next, so they fill the
                    // skipped positions before other modules.
                    foreach (var device in localListEth)
                    {
                        if (device.EthernetCapable && !device.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF))
                        {
                            if (iTablastForbiddenSlotFilledWithETHDevice.Count > 0)
                            {
                                // use tabForbidden slot QUE
                                int iCurrentPos = iTablastForbiddenSlotFilledWithETHDevice.ElementAt<int>(0);

                                // Takes the oldest skipped position; Remove then drops that value.
                                bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, iCurrentPos, device);
                                // Clean tab
                                iTablastForbiddenSlotFilledWithETHDevice.Remove(iCurrentPos);
                            }
                            else
                            {
                                bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, currentPos++, device);
                            }
                        }
                    }

                    // Modules neither Ethernet-capable nor marked are plugged last, into leftover
                    // skipped positions and then sequentially.
                    List<CHWCatalogObject> localListOthers = _LocalDeviceList.FindAll(p => !p.EthernetCapable && !p.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF));
                    foreach (var device in localListOthers)
                    {
                        if (iTablastForbiddenSlotFilledWithETHDevice.Count > 0)
                        {
                            // use tabForbidden slot QUE
                            int iCurrentPos = iTablastForbiddenSlotFilledWithETHDevice.ElementAt<int>(0);

                            bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, iCurrentPos, device);
                            // Clean tab
                            iTablastForbiddenSlotFilledWithETHDevice.Remove(iCurrentPos);
                        }
                        else
                        {
                            // The full rack gets its supply before moving on, so the supply is
                            // sized from the modules already on it. A new extended rack then takes
                            // the next rack number.
                            if (currentPos > NbSlot)
                            {
                                // first we need to add power supply (after last device added)
                                bRetVal &= tmpRetVal = AddPowerSupply(currentIBus, currentIDrop, currentIRack, false);
                                // add extended rack
                                bRetVal &= tmpRetVal = AddRack(currentIBus, currentIDrop, ++currentIRack, ExtendedRack_PartNumber);
                                // Extended racks have no CPU, so positions restart at 0 and the
                                // usable count comes from the extended rack size and spare.
                                if (tmpRetVal == true)
                                {
                                    currentPos = 0;
                                    NbSlot = HWCat.GetRack_SlotNumber(ExtendedRack_PartNumber) - ExtendedRack_SpareSlots - 1;
                                }
                            }

                            bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, currentPos++, device);
                        }
                    }
                    {
                        // first we need to add power supply (after last device added)
                        bRetVal &= tmpRetVal = AddPowerSupply(currentIBus, currentIDrop, currentIRack, true);
                    }
                }

            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "FillUpLocalBus : Exception catched : " + e.Message);
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Creates the area's drops on bus 1 and plugs its modules. Ethernet drops come first, then
        /// plain drops, numbered from indexFirstDrop, and extended racks are attached as rack 1 to
        /// the first drops. Marked modules are packed into the Ethernet drops first, with skipped
        /// forbidden positions kept for other modules, which are then spread so that each rack
        /// keeps a balanced spare.
        /// </summary>
        private bool FillUpRemoteBus(bool bIsExtendedRackAllow, ref int indexFirstDrop, string RemoteETHRack_PartNumber, int RemoteRack_SpareSlot, int RemoteETHRack_Number, string RemoteRack_PartNumber, int RemoteRack_Number, string ExtendedRack_PartNumber, int ExtendedRack_SpareSlot, int ExtendedRack_Number)
        {
            bool bRetVal = true, tmpRetVal = true;

            // Nothing is created when the area got no drop.
            if (RemoteETHRack_Number + RemoteRack_Number == 0) return true;

            try
            {
                // First drop of this area, kept because both currentIDrop and indexFirstDrop move.
                int indeFrstDrop = indexFirstDrop;
                int currentIBus = 1;
                int currentIDrop = indexFirstDrop;
                int currentIRack = 0;
                int currentPos = 0;

                List<TopologicFreeSlot> lastForbiddenSlotFilledWithETHDevice = new List<TopologicFreeSlot>();
                //remote ETH module pre pluging (to respect 360° setting we need to plug them on the biggest rack possible)
                HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                // Usable slots of a plain drop rack: size minus spare minus the CRA slot.
                int nbSlotSave = HWCat.GetRack_SlotNumber(RemoteRack_PartNumber) - RemoteRack_SpareSlot - 1;
                int NbSlot = nbSlotSave;
                // create drops (and eth rack)
                {
                    // Ethernet drops take the first numbers, so the marked modules fill them
                    // first.
                    for (int i = 0; i < RemoteETHRack_Number; ++i)
                    {
                        AddRemoteDropAndRack(indexFirstDrop + i, RemoteETHRack_PartNumber);
                    }
                }

                // create others drops and racks
                {
                    for (int i = 0; i < RemoteRack_Number; ++i)
                    {
                        AddRemoteDropAndRack(indexFirstDrop + RemoteETHRack_Number + i, RemoteRack_PartNumber);
                    }
                }

                // create remote extended racks
                {
                    // Each extended rack attaches to an existing drop, so the drops must be
                    // created first; AddExtendedRack indexes Bus[1].Drop directly.
                    for (int i = 0; i < ExtendedRack_Number; ++i)
                    {
                        AddExtendedRack(indexFirstDrop + i, ExtendedRack_PartNumber);
                    }
                }

                // The next area's drops start right after these.
                indexFirstDrop += RemoteETHRack_Number + RemoteRack_Number;

                currentIRack = 0;
                // Position 0 of each drop rack holds the CRA, so modules start at 1.
                currentPos = 1;
                // plug devices
                int nbETHDevice = _RemoteAreaDeviceList.Count(D => D.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF));
                // Marked modules are placed in a first pass, only when there are any.
                if (nbETHDevice > 0)
                {
                    // Marked modules per Ethernet drop: slots minus spare minus the CRA. A
                    // BME_XBP_1200 rack replaces a spare of 4 or less with the four forbidden
                    // positions. Example: 12 slots gives 12 - 4 - 1 = 7.
                    nbSlotSave = HWCat.GetRack_SlotNumber(RemoteETHRack_PartNumber) - RemoteRack_SpareSlot - 1;
                    if (RemoteETHRack_PartNumber.Contains(AutoConfigurationOldModelV2.BME_XBP_1200))
                    {// BMEXBP12XX
                        nbSlotSave = RemoteRack_SpareSlot  <= BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count()
                            ? HWCat.GetRack_SlotNumber(RemoteETHRack_PartNumber) - BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE.Count() - 1
                            : HWCat.GetRack_SlotNumber(RemoteETHRack_PartNumber) - RemoteRack_SpareSlot - 1;
                    }
                    NbSlot = nbSlotSave;

                    // This pass places only marked modules; the others wait for the second pass.
                    foreach (var device in _RemoteAreaDeviceList)
                    {
                        if (device.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF))
                        {
                            // if rack full change of drop
                            if (NbSlot <= 0)
                            {
                                // The drop is full, so placement continues on rack 0 of the next
                                // drop, after its CRA.
                                currentIDrop++;
                                currentIRack = 0;
                                currentPos = 1;
                                NbSlot = nbSlotSave;
                            }

                            {// before adding currentPos need to change if BMEXBP because of Slot #2 #8 #10 #11 of local substation will not support ETH module (only syslink)
                                bool bSlotAllowed = true;// AddDevice will be call
                                if (RemoteETHRack_PartNumber.Contains(AutoConfigurationOldModelV2.BME_XBP_1200))
                                {// skip the slots where ETH module is not supported by this rack/bus extender
                                    bSlotAllowed = false;
                                    // Skips forbidden positions as FillUpLocalBus does, but
                                    // records bus, drop, rack and position, so a non-Ethernet
                                    // module can fill each one later.
                                    while (!bSlotAllowed && currentIDrop <= _Max_RemoteDropNumber)
                                    {
                                        foreach (int iForbiddenSlot in BME_XBP_1200_FORBIDDEN_SLOT_FOR_XME_DEVICE)
                                        {
                                            bSlotAllowed = !(iForbiddenSlot == currentPos);
                                            if (!bSlotAllowed)
                                            {
                                                // save forbidden
                                                TopologicFreeSlot topFreeSlot = new TopologicFreeSlot();
                                                topFreeSlot.iBus = currentIBus;
                                                topFreeSlot.iDrop = currentIDrop;
                                                topFreeSlot.iRack = currentIRack;
                                                topFreeSlot.iPos = currentPos;

                                                lastForbiddenSlotFilledWithETHDevice.Add(topFreeSlot);
                                                currentPos++;
                                                break;
                                            }
                                        }

                                        // if rack full change of drop
                                        if (NbSlot <= 0)
                                        {
                                            currentIDrop++;
                                            currentIRack = 0;
                                            currentPos = 1;
                                            NbSlot = nbSlotSave;
                                        }

                                    }
                                }

                                // just add then device
                                if (bSlotAllowed)
                                {
                                    // NbSlot counts down the remaining room for marked modules in
                                    // the current drop.
                                    NbSlot--;
                                    bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, currentPos++, device);
                                }
                            }
                        }
                    }
                }
                // is there anythings else to plug recalculate !
                {int iNbOtherModule = _RemoteAreaDeviceList.Count - nbETHDevice;
                    // Still some device to plug (Other Racks : Racks with No ETH module)
                    if (iNbOtherModule > 0)
                    {
                        // Calcul averadge available slot by racks (to respect 360° setting)
                        int remainingSlotNumber = RemoteETHRack_Number * (HWCat.GetRack_SlotNumber(RemoteETHRack_PartNumber) - 1) 
                            + RemoteRack_Number * (HWCat.GetRack_SlotNumber(RemoteRack_PartNumber) - 1) 
                            + ExtendedRack_Number * HWCat.GetRack_SlotNumber(ExtendedRack_PartNumber);
                        // Total usable slots of all racks, minus every module, shared evenly as
                        // spare per rack. Example: 2 drops of 12 and 1 extended rack of 8 give 22
                        // + 8 = 30 slots; 24 modules leave 6, so 2 spare per rack.
                        int iBalancedRackSlotNumber = (remainingSlotNumber - _RemoteAreaDeviceList.Count)
                            / (RemoteETHRack_Number + RemoteRack_Number + ExtendedRack_Number);
                        // Slots left after the even split: 30 - 24 - 3 * 2 = 0 in that example.
                        // While positive, a rack keeps one more spare slot.
                        int iModulelefttoFill = remainingSlotNumber - _RemoteAreaDeviceList.Count  - (RemoteETHRack_Number + RemoteRack_Number + ExtendedRack_Number) * iBalancedRackSlotNumber;
                        bool bOnExtRack = false;
                        int currentDrop = currentIDrop;
                        int currentExtendedDrop = indeFrstDrop - 1;
                        // Non-Ethernet modules restart from the area's first drop and fill around
                        // the marked ones.
                        currentIDrop = indeFrstDrop;
                        currentIRack = 0;
                        currentPos = 1;
                        // Bus 1, whose drops and racks are reached by list index.
                        IConfBus remoteBus = _ConfToGenerate.Conf.GlobalNode.Bus[currentIBus];
                        foreach (var device in _RemoteAreaDeviceList)
                        {
                            if (!device.PartNumber.Substring(1, 2).Contains(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF))
                            {
                                // initialize real number of free slot for this rack
                                int iNbFreeSlot = currentIRack == 1
                                    ? HWCat.GetRack_SlotNumber(ExtendedRack_PartNumber) - remoteBus.Drop[currentIDrop].Rack[currentIRack].Module.Count
                                    : (currentIDrop < RemoteETHRack_Number
                                    ? HWCat.GetRack_SlotNumber(RemoteETHRack_PartNumber) - remoteBus.Drop[currentIDrop].Rack[currentIRack].Module.Count
                                    : HWCat.GetRack_SlotNumber(RemoteRack_PartNumber) - remoteBus.Drop[currentIDrop].Rack[currentIRack].Module.Count);

                                // Spare to keep on this rack: the balanced value, plus one while
                                // iModulelefttoFill is positive and bOnExtRack is false.
                                int iNumberOfslotAllocated = iBalancedRackSlotNumber;

                                if (iModulelefttoFill > 0 && !bOnExtRack)
                                    iNumberOfslotAllocated++;

                                // Moves to the next rack while this one has no room beyond its
                                // spare: from a drop rack to its extended rack when allowed,
                                // otherwise to the next drop. Forbidden positions recorded for a
                                // drop rack being left are discarded.
                                while (iNbFreeSlot <= iNumberOfslotAllocated && currentIDrop - indeFrstDrop < RemoteETHRack_Number + RemoteRack_Number)
                                {
                                    if (lastForbiddenSlotFilledWithETHDevice.Count > 0  && currentIRack == 0)
                                    {
                                        //delete all forbidden where drop is the same (is full !!)
                                        for (int i = lastForbiddenSlotFilledWithETHDevice.Count - 1; i >= 0; --i)
                                        {
                                            TopologicFreeSlot forbidden = lastForbiddenSlotFilledWithETHDevice.ElementAt<TopologicFreeSlot>(i);
                                            if (forbidden.iDrop == currentIDrop && forbidden.iRack == currentIRack)
                                            {
                                                lastForbiddenSlotFilledWithETHDevice.Remove(forbidden);
                                            }
                                        }
                                    }

                                    currentIRack++;
                                    currentPos = 0;

                                    // Without extended racks, or after leaving an extended rack,
                                    // the next drop's rack 0 follows, with modules starting after
                                    // its CRA.
                                    if (currentIRack > 1 || !bIsExtendedRackAllow) // change drop because apply only on remote drop
                                    {
                                        currentIDrop++;
                                        currentIRack = 0;
                                        currentPos = 1;
                                    }
                                    iNbFreeSlot = currentIRack == 1
                                        ? HWCat.GetRack_SlotNumber(ExtendedRack_PartNumber) - remoteBus.Drop[currentIDrop].Rack[currentIRack].Module.Count
                                        : (currentIDrop < RemoteETHRack_Number
                                        ? HWCat.GetRack_SlotNumber(RemoteETHRack_PartNumber) - remoteBus.Drop[currentIDrop].Rack[currentIRack].Module.Count
                                        : HWCat.GetRack_SlotNumber(RemoteRack_PartNumber) - remoteBus.Drop[currentIDrop].Rack[currentIRack].Module.Count);

                                    iModulelefttoFill--;

                                    iNumberOfslotAllocated = iBalancedRackSlotNumber;
                                    if (iModulelefttoFill > 0 && !bOnExtRack)
                                    {
                                        iNumberOfslotAllocated++;
                                    }
                                }

                                // Room left for modules on this rack after keeping its spare.
                                NbSlot = iNbFreeSlot - iNumberOfslotAllocated;
                                // A recorded forbidden position on this rack is filled before any
                                // new position.
                                if (lastForbiddenSlotFilledWithETHDevice.Count > 0 
                                    && lastForbiddenSlotFilledWithETHDevice.ElementAt<TopologicFreeSlot>(0).iDrop == currentIDrop
                                    && lastForbiddenSlotFilledWithETHDevice.ElementAt<TopologicFreeSlot>(0).iRack == currentIRack)
                                {
                                    TopologicFreeSlot topFreeSlot = lastForbiddenSlotFilledWithETHDevice.ElementAt<TopologicFreeSlot>(0);
                                    bRetVal &= tmpRetVal &= AddDevice(topFreeSlot.iBus, topFreeSlot.iDrop, topFreeSlot.iRack, topFreeSlot.iPos, device);

                                    lastForbiddenSlotFilledWithETHDevice.Remove(topFreeSlot);
                                }
                                else
                                {
                                    // Modules are packed from 0, so the module count gives the
                                    // next position; the CRA at 0 makes a drop rack's count point
                                    // past it.
                                    currentPos = remoteBus.Drop[currentIDrop].Rack[currentIRack].Module.Count;
                                    if (NbSlot > 0)
                                    {
                                        NbSlot--;
                                        bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, currentPos++, device);
                                    }
                                    else if (bIsExtendedRackAllow && currentExtendedDrop < currentDrop)
                                    {// we will use n+1 ext rack
                                        // No room left here: move to the next extended rack. Its
                                        // room is its size minus the balanced spare, minus one for
                                        // the module placed now.
                                        iModulelefttoFill--;
                                        currentExtendedDrop++;
                                        currentPos = 0;
                                        currentIRack = 1;
                                        currentIDrop = currentExtendedDrop;
                                        NbSlot = HWCat.GetRack_SlotNumber(ExtendedRack_PartNumber) - iBalancedRackSlotNumber;
                                        NbSlot--;
                                        bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, currentPos++, device);
                                    }
                                    else
                                    {//we will use n+1 normal rack
                                        iModulelefttoFill--;
                                        currentDrop++;
                                        currentPos = 1;
                                        currentIRack = 0;
                                        // With extended racks allowed, drops are tracked through
                                        // currentDrop; otherwise the drop after the current one is
                                        // used.
                                        currentIDrop = bIsExtendedRackAllow ? currentDrop : currentIDrop + 1;
                                        // Room on the new drop: size minus balanced spare minus
                                        // the CRA, minus one for this module.
                                        NbSlot = HWCat.GetRack_SlotNumber(RemoteRack_PartNumber) - iBalancedRackSlotNumber - 1;
                                        NbSlot--;
                                        bRetVal &= tmpRetVal = AddDevice(currentIBus, currentIDrop, currentIRack, currentPos++, device);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "FillUpRemoteBus : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Appends a rack numbered iRack to an existing drop, described from the catalog, with an
        /// empty module list. A missing bus or drop throws and is reported as false.
        /// </summary>
        private bool AddRack(int iBus, int iDrop, int iRack, string RackPartNumber)
        {
            bool bRetVal = true;

            try
            {
                IConfRack oRack = new Conf_Rack();
                oRack.Num = iRack.ToString();
                oRack.Ref = RackPartNumber.Replace(" ", "");
                Device HWCat_Rack = new Device();
                HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                HWCat.GetDeviceInfo(HWCat.GetDeviceFamily(RackPartNumber), RackPartNumber, HWCat_Rack);
                oRack.Description = HWCat_Rack.SizerDesignation != null ? HWCat_Rack.SizerDesignation : HWCat_Rack.Designation;
                oRack.Module = new List<IConfModule>();
                _ConfToGenerate.Conf.GlobalNode.Bus[iBus].Drop[iDrop].Rack.Add(oRack);
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "Function_modele : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Appends a drop to the remote bus, tagged with the current area's name, holding rack 0
        /// with a CRA module at position 0. Later code reaches drops by list index, so drops must
        /// be added in index order.
        /// </summary>
        private bool AddRemoteDropAndRack(int iDrop, string RackPartNumber)
        {
            bool bRetVal = true;

            try
            {
                IConfBus oBus = _ConfToGenerate.Conf.GlobalNode.Bus[1];

                IConfDrop oDrop = new Conf_Drop();
                // Drop numbers are 1-based, while iDrop is the list index.
                oDrop.Num = (iDrop + 1).ToString();
                oDrop.Type = "Drop";
                oDrop.AreaName = _currentArea._AreaName;
                _ListOfRemoteArea.FindIndex(p => p._AreaName.Equals(oDrop.AreaName));
                oBus.Drop.Add(oDrop);

                oDrop.Rack = new List<IConfRack>();

                IConfRack oRack = new Conf_Rack();
                oRack.Num = "0";
                oRack.Ref = RackPartNumber.Replace(" ", "");
                Device HWCat_Rack = new Device();
                HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                HWCat.GetDeviceInfo(HWCat.GetDeviceFamily(RackPartNumber), RackPartNumber, HWCat_Rack);
                oRack.Description = HWCat_Rack.SizerDesignation != null ? HWCat_Rack.SizerDesignation : HWCat_Rack.Designation;
                oDrop.Rack.Add(oRack);


                oRack.Module = new List<IConfModule>();
                IConfModule oCra = new Conf_Module();
                oCra.Pos = "0";
                // Racks whose part number has ETHERNET_DEVICE_REF at characters 1-2 get
                // REMOTE_CRA_ETH; all others get REMOTE_CRA.
                oCra.Ref = RackPartNumber.Substring(1, 2).Equals(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF) ? AutoConfigurationOldModelV2.REMOTE_CRA_ETH.Replace(" ", "") : AutoConfigurationOldModelV2.REMOTE_CRA.Replace(" ", "");
                Device HWCatCra = new Device();
                string RackCraPartNumber = RackPartNumber.Substring(1, 2).Equals(AutoConfigurationOldModelV2.ETHERNET_DEVICE_REF) ? AutoConfigurationOldModelV2.REMOTE_CRA_ETH : AutoConfigurationOldModelV2.REMOTE_CRA;
                // The catalog family of REMOTE_CRA_ETH is used to look up either CRA.
                HWCat.GetDeviceInfo(HWCat.GetDeviceFamily(AutoConfigurationOldModelV2.REMOTE_CRA_ETH), RackCraPartNumber, HWCatCra);
                oCra.Description = HWCatCra.FamilyUserName;

                oRack.Module.Add(oCra);
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "Function_modele : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Adds rack 1 to drop iDrop of the remote bus; the drop must already exist, otherwise the
        /// exception is reported and false is returned.
        /// </summary>
        private bool AddExtendedRack(int iDrop, string PartNumber)
        {
            bool bRetVal = true;

            try
            {
                IConfDrop oDrop = _ConfToGenerate.Conf.GlobalNode.Bus[1].Drop[iDrop];
                IConfRack oExtendedRack = new Conf_Rack();
                oExtendedRack.Num = "1";
                oExtendedRack.Ref = PartNumber.Replace(" ", "");

                Device HWCat_ExtendedRack = new Device();
                HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                HWCat.GetDeviceInfo(HWCat.GetDeviceFamily(PartNumber), PartNumber, HWCat_ExtendedRack);
                oExtendedRack.Description = HWCat_ExtendedRack.SizerDesignation != null ? HWCat_ExtendedRack.SizerDesignation : HWCat_ExtendedRack.Designation;
                oDrop.Rack.Add(oExtendedRack);

                oExtendedRack.Module = new List<IConfModule>();
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "Function_modele : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Adds a module at iPos of the addressed rack, unless a module already has that position.
        /// On success, a warning attached to the catalog entry is raised with the address
        /// \bus.drop\rack.pos. An occupied position raises a slot-not-free warning with that
        /// address and returns false.
        /// </summary>
        private bool AddDevice(int iBus, int iDrop, int iRack, int iPos, CHWCatalogObject DeviceInfo)
        {
            bool bRetVal = true;

            try
            {
                IConfModule oDevice = new Conf_Module();
                oDevice.Ref = DeviceInfo.PartNumber.Replace(" ", "");

                Device HWCat_Device = new Device();
                HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                HWCat.GetDeviceInfo(HWCat.GetDeviceFamily(DeviceInfo.PartNumber), DeviceInfo.PartNumber, HWCat_Device);
                oDevice.Description = HWCat_Device.SizerDesignation != null ? HWCat_Device.SizerDesignation : HWCat_Device.Designation;
                oDevice.Pos = iPos.ToString();

                IConfBus topolobus = _ConfToGenerate.Conf.GlobalNode.Bus[iBus];
                IConfRack topolorack = topolobus.Drop[iDrop].Rack[iRack];
                // Positions are compared as text, so only an identical string counts as occupied.
                int iDeviceAlreadyAtDestinationPos = topolorack.Module.Count(p => 0 == p.Pos.CompareTo(oDevice.Pos));

                if (iDeviceAlreadyAtDestinationPos == 0)
                {
                    _ConfToGenerate.Conf.GlobalNode.Bus[iBus].Drop[iDrop].Rack[iRack].Module.Add(oDevice);

                    // The catalog warning of a module type is raised once for each placed copy.
                    if (DeviceInfo.Warning != ErrorEnum.ERROR_ID_NO_ERR)
                    {
                        string strErrorMessage = _errorManagement.GetErrorFromId(DeviceInfo.Warning).Message +
                            " (" + Translations_EN.AutoConfiguration_TOPOLOGIC_DEVICE_ADDRESS +
                            " \\" + iBus + "." + iDrop + "\\" + iRack + "." + iPos + ")";
                        RaiseErrorInList(DeviceInfo.Warning, "AutoConfigurationOldModel::AddDevice", strErrorMessage);
                    }
                }
                else
                {
                    string strMessage = _errorManagement.GetErrorFromId(ErrorEnum.WARNING_ID_SLOT_NOT_FREE_TO_ADD_DEVICE).Message +
                       " (" + Translations_EN.AutoConfiguration_TOPOLOGIC_DEVICE_ADDRESS +
                       " \\" + iBus + "." + iDrop + "\\" + iRack + "." + iPos + ")";
                    RaiseErrorInList(ErrorEnum.WARNING_ID_SLOT_NOT_FREE_TO_ADD_DEVICE, "AutoConfigurationOldModel::AddDevice", strMessage);
                    bRetVal = false;
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "Function_modele : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Sums the power draw of the addressed rack and every module on it for three supply lines,
        /// asks the catalog for a supply matching the user's supply choice, and inserts it at the
        /// front of the rack with position -1. A module missing from the catalog fails the call. A
        /// rack that already has a -1 module gets a slot-not-free warning and returns false.
        /// </summary>
        private bool AddPowerSupply(int iBus, int iDrop, int iRack, bool last = false)
        {
            bool bRetVal = true;

            try
            {
                HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;

                // Get total power need
                float Need3300WPower = 0, Need24DCVoltPower = 0, Need120VACPower = 0;
                

                // add rack power needed
                // search rack model in private catalog rack list
                Device Rack = new Device();
                IConfRack oPluggedRack = _ConfToGenerate.Conf.GlobalNode.Bus[iBus].Drop[iDrop].Rack[iRack];
                // Stored references have no spaces; inserting a space at 6 and then at 3 restores
                // the catalog form. Example: ABCDEFGH becomes ABC DEF GH.
                HWCat.GetDeviceInfo("Rack"
                    , oPluggedRack.Ref.Insert(6, " ").Insert(3, " ")
                    , Rack);
                    
                Need3300WPower += Rack.Power3300;
                Need24DCVoltPower += Rack.Power24000;
                Need120VACPower += Rack.Power24000V;

                int irackNum = 0;
                int.TryParse(oPluggedRack.Num, out irackNum);
                // Extender draw is skipped only when last is set on rack 0, that is a local rack
                // with no extension. Remote calls pass false, so their racks always include it.
                if (!last || irackNum != 0)//not the case on first rack and last rack.
                {
                    Need3300WPower += Rack.Power3300Extender;
                    Need24DCVoltPower += Rack.Power24000Extender;
                }


                // add items power needed
                 // search item model in private catalog rack list
                 foreach (IConfModule device in _ConfToGenerate.Conf.GlobalNode.Bus[iBus].Drop[iDrop].Rack[iRack].Module)
                 {
                     string sPartNumber = device.Ref.Insert(6, " ").Insert(3, " ");
                    string sFamily = HWCat.GetDeviceFamily(sPartNumber);
                    // An empty family means the reference, with spaces restored, is not in the
                    // catalog; the supply is then not added.
                    if (sFamily == "")
                    {
                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "AddPowerSupply : Device not found in Private HWCatalog");
                        return false;
                    }

                     Device oDevice = new Device();
                    HWCat.GetDeviceInfo(sFamily, sPartNumber, oDevice);

                    Need3300WPower += oDevice.Power3300;
                    Need24DCVoltPower += oDevice.Power24000;
                    Need120VACPower += oDevice.Power24000V;
                }

                Device oPSWModel = new Device();

                ErrorEnum error = ErrorEnum.ERROR_ID_NO_ERR;
                // A supply problem is reported with bus, drop and rack formatted into the message,
                // but the returned model is still inserted.
                HWCat.GetSupply(Need3300WPower, Need24DCVoltPower, Need120VACPower, Data.Selection.PowerSupply.Selected, ref oPSWModel, out error);

                if (error != ErrorEnum.ERROR_ID_NO_ERR)
                    RaiseErrorInList(error, "AddPowerSupply", string.Format(_errorManagement.GetErrorFromId(error).Message, iBus, iDrop, iRack));
                try
                {
                    //Ajout carte d'alim
                    IConfModule oSupplyToAdd = new Conf_Module();
                    oSupplyToAdd.Description = oPSWModel.SizerDesignation != null ? oPSWModel.SizerDesignation : oPSWModel.Designation;
                    // Position -1 places the supply before slot 0, and insertion at index 0 lists
                    // it first.
                    oSupplyToAdd.Pos = "-1";
                    oSupplyToAdd.Ref = oPSWModel.PartNumber.Replace(" ", "");

                    int iDeviceAlreadyAtDestinationPos = 0;
                    if (_ConfToGenerate.Conf.GlobalNode.Bus[iBus].Drop[iDrop].Rack[iRack].Module.Count > 0)
                    {
                        iDeviceAlreadyAtDestinationPos = _ConfToGenerate.Conf.GlobalNode.Bus[iBus].Drop[iDrop].Rack[iRack].Module.Count(
                            p => 0 == p.Pos.CompareTo(oSupplyToAdd.Pos));
                    }

                    if (iDeviceAlreadyAtDestinationPos == 0)
                    {
                        _ConfToGenerate.Conf.GlobalNode.Bus[iBus].Drop[iDrop].Rack[iRack].Module.Insert(0, oSupplyToAdd);
                    }
                    else
                    {
                        string strMessage = _errorManagement.GetErrorFromId(ErrorEnum.WARNING_ID_SLOT_NOT_FREE_TO_ADD_DEVICE).Message +
                           " (" + Translations_EN.AutoConfiguration_TOPOLOGIC_DEVICE_ADDRESS +
                           " \\" + iBus + "." + iDrop + "\\" + iRack + "." + oSupplyToAdd.Pos + ")";
                        RaiseErrorInList(ErrorEnum.WARNING_ID_SLOT_NOT_FREE_TO_ADD_DEVICE, "AutoConfigurationOldModel::AddDevice", strMessage);
                        bRetVal = false;
                    }
                    
                }
                catch (Exception e)
                {
                    RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "AddPowerSupply : Exception catched : " + e.Message);
                    bRetVal = false;
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "AddPowerSupply : Exception catched : " + e.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /////////////////////////////////////////////////////////////////////
        // step 2 configuration
        /////////////////////////////////////////////////////////////////////
        private bool CheckFreeSlotsForXBE1000Device()
        {
            // Raises an error for each rack with no slot left, on the local buses and, for this
            // CPU family, on the remote bus. Only drops with more than one rack are checked.
            // Returns false only on an exception.
            try
            {
                {// get M580 CPU own 2 slots on drop 0, needs 2 bis slots (array index start at 0)
                    HardwareCatalogModel HWCat = HWPrivateCatalog.GetInstance().currentHWPrivateCat;
                    Device CPU = new Device();
                    HWCat.GetDeviceInfo("PLC", Data.CPU.Reference, CPU);
                    bool isM580 = CPU.Family.Equals(CPU_FAMILY_M580);

                    //hard coded exception for XBE10000
                    String sMessage = "";
                    foreach (IConfBus oBus in _ConfToGenerate.Conf.GlobalNode.Bus)
                    {
                        // Buses other than the local ones, and the remote bus for non-M580 CPUs,
                        // are skipped.
                        if (!oBus.Name.Equals(AutoConfigurationOldModelV2.LOCAL_M580_BUS_NAME)
                            && !oBus.Name.Equals(AutoConfigurationOldModelV2.LOCAL_M340_BUS_NAME)
                            && !(oBus.Name.Equals(AutoConfigurationOldModelV2.REMOTE_BUS_NAME) && isM580))
                            continue;
                        if (oBus.Drop != null)
                        {
                            foreach (IConfDrop oDrop in oBus.Drop)
                            {
                                //Drop is mandatory to exist to add RACK/Module
                                if (oDrop.Rack == null || oDrop.Rack.Count <= 1)
                                    continue;

                                foreach (IConfRack oRack in oDrop.Rack)
                                {                  
                                    // Supply modules are not counted; they are recognised by the
                                    // reference prefix DEVICE_REF_SUPPLY.
                                    int nbModule = oRack.Module.Count(p => !p.Ref.Contains(DEVICE_REF_SUPPLY));

                                    // On the local main rack the CPU takes more than its single
                                    // position. Example: a 2-slot CPU adds 1.
                                    if (oBus.Num == "0" && oRack.Num == "0")
                                    {
                                        nbModule = nbModule + (_CPU_Obj.SlotsNumber - 1);//already at least one module is already plugged (array index start at 0)
                                    }
                                    int NbSlot = HWPrivateCatalog.GetInstance().currentHWPrivateCat.GetRack_SlotNumber(oRack.Ref.Insert(6, " ").Insert(3, " "));
                                    // A rack whose counted modules reach its slot count has no
                                    // free slot left.
                                    if (nbModule >= NbSlot)
                                    {
                                        sMessage = _errorManagement.GetErrorFromId(ErrorEnum.ERROR_ID_GENERIC_NO_FREE_SLOT_FOR_XBE1000_MODULE).Message +
                                            " (" + oBus.Name + " \\ Rack : " + oRack.Num + ")";
                                        RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC_NO_FREE_SLOT_FOR_XBE1000_MODULE, "CheckFreeSlotsForXBE1000Device", sMessage);
                                    }
                                }
                            }
                        }
                    }
                        
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "CheckFreeSlotsForXBE1000Device : Exception catched : " + e.Message);
                return false;
            }

            return true;
        }

        private bool Function_modele()
        {
            bool bRetVal = false;
            return bRetVal;
        }

        /// <summary>
        /// Records ID in the shared error manager, except ERROR_ID_GENERIC, which is only logged
        /// and so never appears in ErrorList or BlockingIssues. The catalogue message of ID is
        /// logged as an error or a warning according to its category; other categories and unknown
        /// IDs are not logged.
        /// </summary>
        private void RaiseErrorInList(ErrorEnum ID, string CodeInformation, string CustomMessage = null)
        {
            if (ID != ErrorEnum.ERROR_ID_GENERIC)
            {
                _errorManagement.AddErrorFromId(ID, CustomMessage);
            }

            // The log level comes from the category of the matching entry in the static error
            // catalogue.
            foreach (IError error in MELSALIO.PSxBuilder.Utilities.ErrorManagement.ERROR_LIST)
            {
                if (error.Id == ID)
                {
                    if (error.Category == ErrorLevelEnum.ERROR)
                    {
                        _log.Error(error.Message, new object[0]);
                        break;
                    }
                    if (error.Category != ErrorLevelEnum.WARNING)
                        break;
                    _log.Warning(error.Message, new object[0]);
                    break;
                }
            }
        }

        /// <summary>
        /// Consulted only when InputResult is false. Returns true when the error manager holds an
        /// entry located in the auto-configuration function with blocking or solution-averting
        /// severity; a successful result never blocks.
        /// </summary>
        private bool BlockingIssues(bool InputResult)
        {
            bool bBlocking = false;

            try
            {
                if (!InputResult)
                {
                    // Only entries of the auto-configuration function count; warnings and errors
                    // of other functions never block.
                    int nbBlockingErrors = _errorManagement.GetErrorList().Count(p => (string)p.Location == MELSALIO.PSxBuilder.Utilities.Properties.Resources.AUTO_CONFIGURATION_FUNCTION && p.Severity == ErrorSeverityEnum.ERROR_BLOCKING);
                    int nbErrors = _errorManagement.GetErrorList().Count(p => (string)p.Location == MELSALIO.PSxBuilder.Utilities.Properties.Resources.AUTO_CONFIGURATION_FUNCTION && p.Severity == ErrorSeverityEnum.ERROR_AVERTING_SOLUTION);
                    bBlocking = nbBlockingErrors + nbErrors > 0;
                }
            }
            catch (Exception e)
            {
                RaiseErrorInList(ErrorEnum.ERROR_ID_GENERIC, "BlockingIssues : Exception catched : " + e.Message);
                bBlocking = false;
            }

            return bBlocking;
        }

        /// <summary>
        /// Address of a position skipped for a marked module on a BME_XBP_1200 rack, queued by
        /// FillUpRemoteBus so a non-Ethernet module can fill it later.
        /// </summary>
        private class TopologicFreeSlot
        {
            public int iBus;
            public int iDrop;
            public int iRack;
            public int iPos;
        }
		#endregion
	}
}
