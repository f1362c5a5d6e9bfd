/*
 * Loads a device catalog from an XML file into a PLCFamily graph, answers queries on it by family
 * and part number, and writes it back to the same path with Save. All queries read the lists under
 * Data. GetDeviceFamily maps a part number to a family tag, and GetDeviceInfo uses that tag to
 * pick a list and copies the match into a caller's object. GetAlternativePartNumber chains the
 * two, then picks a reference by the current UnityDriver version. The list builders hand out the
 * catalog's own Device objects, so changes made through them reach Data and any later Save.
 */
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    /// <summary>
    /// Each instance is bound to one file path, used for both loading and saving; separate
    /// instances share no catalog state.
    /// </summary>
    public class HardwareCatalogModel
    {
        #region ...
        /// <summary>
        /// Family tag that the supply selection passes to GetDeviceInfo; it must equal the 'Supply'
        /// case there exactly, since that switch compares strings case-sensitively.
        /// </summary>
        private const string FAMILY_SUPPLY = "Supply";
        private const string FAMILY_CRA = "CRA";

        /// <summary>
        /// Replaced wholesale through Data; it stays null only when the constructor's try block
        /// throws before assigning it.
        /// </summary>
        PLCFamily _database;
        /// <summary>
        /// Path and file name
        /// </summary>
        string _pathFileName;
        #endregion
        /// <summary>
        /// A missing file yields an empty PLCFamily. A file that exists but fails to open or
        /// deserialize is only logged at Debug level and leaves _database null. The constructor
        /// returns normally in both cases, so callers cannot tell them apart from here.
        /// </summary>
        public HardwareCatalogModel(string FileName)
        {
            try
            {
                // Stored before anything can throw, so Save still targets this path after a failed
                // load.
                _pathFileName = FileName;
                // The XML must have PLCFamily's serialized shape; otherwise Deserialize raises
                // InvalidOperationException, which lands in the catch below.
                XmlSerializer serializer = new XmlSerializer(typeof(PLCFamily));

                if (File.Exists(_pathFileName))
                {
                    using (XmlReader reader = XmlReader.Create(_pathFileName))
                    {
                        _database = (PLCFamily)serializer.Deserialize(reader);
                    }
                }
                else
                {
                    _database = new PLCFamily();
                    ApplicationContext.Logger.Debug($"File {_pathFileName} not found");
                }
            }
            catch (Exception exception)
            {
                ApplicationContext.Logger.Debug(exception.Message); // File not proccessed due to an exception.
                            // You can see details in log.
            }
        }
        /// <summary>
        /// All darabase access
        /// </summary>
        public PLCFamily Data
        {
            // Every query in this class reads the catalog through this property, so the object it
            // returns is what they all search.
            get
            {
                return _database;
            }
            // Assigning a new PLCFamily redirects every later query, and it is what the next Save
            // writes.
            set
            {
                _database = value;
            }
        }
        /// <summary>
        /// Save all database in XML file
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // Any IO or serialization exception is logged at Error level and turned into false;
            // true means the whole Data graph was serialized and the writer closed.
            try
            {
                // Remove the file if it already exist
                if (File.Exists(_pathFileName))
                {
                    // The old file is removed before the writer opens the path, so the saved file
                    // holds only this serialization.
                    File.Delete(_pathFileName);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(PLCFamily));
                // Indent = true puts one element per line with indentation, which makes the file
                // readable by hand without changing its content.
                using (XmlWriter writer = XmlWriter.Create(_pathFileName, new XmlWriterSettings { Indent = true }))
                {
                    // Serializes through Data rather than _database, so an object assigned via the
                    // setter is what gets written.
                    serializer.Serialize(writer, Data);
                }
            }
            catch (Exception exception)
            {
                ApplicationContext.Logger.Error(exception.Message); // File not proccessed due to an exception.
                // You can see details in log.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Get all TStamp module
        /// </summary>
        public List<Device> TStampDeviceList
        {
            get
            {
                // Matches the text 'BMX ERT' anywhere in the part number, so spacing must match
                // the catalog exactly. Each call builds a new list, but its Device objects are the
                // catalog's own.
                return new List<Device>(Data.Discrete.List.Where(ert => ert.PartNumber.Contains("BMX ERT")).ToList());
            }
        }
        /// <summary>
        /// Get all Ethernet module
        /// </summary>
        public List<Device> EthernetModulesList
        {
            get
            {
                // Communication devices are split by the EthernetFamily flag: true here, false in
                // CommunicationModulesList. Together the two lists cover every Communication entry
                // of the Expert list exactly once.
                return new List<Device>(Data.Expert.List.Where(expert => expert.Family.Equals("Communication") && expert.EthernetFamily).ToList());
            }
        }
        /// <summary>
        /// Get all CommunicationModules list
        /// </summary>
        public List<Device> CommunicationModulesList
        {
            get
            {
                return new List<Device>(Data.Expert.List.Where(expert => expert.Family.Equals("Communication") && !expert.EthernetFamily).ToList());
            }
        }
        /// <summary>
        /// Get all CountingModules list
        /// </summary>
        public List<Device> CountingModulesList
        {
            get
            {
                // String.Equals is ordinal and case-sensitive, so a catalog family written
                // 'counting' would not be listed here.
                return new List<Device>(Data.Expert.List.Where(expert => expert.Family.Equals("Counting")).ToList());
            }
        }
        /// <summary>
        /// Get all MotionModules list
        /// </summary>
        public List<Device> MotionModulesList
        {
            get
            {
                return new List<Device>(Data.Expert.List.Where(expert => expert.Family.Equals("Motion")).ToList());
            }
        }
        /// <summary>
        /// Get all ThirdParty modules list
        /// </summary>
        public List<Device> ThirdPartyModulesList
        {
            get
            {
                // Selection uses the full family text, so any change of wording or case in the
                // catalog XML drops the device from this list.
                return new List<Device>(Data.Expert.List.Where(expert => expert.Family.Equals("CANopen Third Party Products")).ToList());
            }
        }
        /// <summary>
        /// Return an object with all Selected Device information
        /// </summary>
        /// <param name="sFamilyTag">PLC, Discrete, Rack, CRA, Supply</param>
        /// <param name="PartNumber">Part Number</param>
        /// <param name="DeviceObj">Results</param>
        /// <returns> false if not found </returns>
        public bool GetDeviceInfo(string sFamilyTag, string PartNumber, CHWCatalogObject DeviceObj)
        {
            // bRes is assigned inside the if, so this overload returns exactly what the Device
            // overload returned, and DeviceObj is written only when that was true.
            bool bRes = true;
            // A fresh Device collects the lookup. Fields that the family switch in the other
            // overload does not set keep a new Device's values, and those values are then copied
            // on into DeviceObj.
            Device DeviceInfo = new Device();
            if (bRes = GetDeviceInfo(sFamilyTag, PartNumber, DeviceInfo))
            {
                int result = 0;
                DeviceObj.PartNumber = DeviceInfo.PartNumber;
                DeviceObj.Family = DeviceInfo.Family;
                // A null FamilyUserName keeps whatever DeviceObj already held instead of clearing
                // it.
                if (null != DeviceInfo.FamilyUserName) DeviceObj.FamilyUserName = DeviceInfo.FamilyUserName;
                DeviceObj.Designation = DeviceInfo.Designation;
                DeviceObj.Version = DeviceInfo.Version;
                DeviceObj.EthernetCapable = DeviceInfo.EthernetCapable;
                DeviceObj.EthernetFamily = DeviceInfo.EthernetFamily;
                DeviceObj.NbMaxRackExtenstion = DeviceInfo.NbMaxRackExtension;
                DeviceObj.NbMaxRIODIODrop = DeviceInfo.NbMaxRIODIODrop;
                // These counts are text in Device and int here. TryParse stores '32' as 32, while
                // a failure on null or '12a' leaves the DeviceObj value unchanged. Reusing result
                // is harmless because each value is read only on success.
                if (Int32.TryParse(DeviceInfo.NbMaxDiscreteIO, out result)) DeviceObj.NbMaxDiscreteIO = result;
                if (Int32.TryParse(DeviceInfo.NbMaxAnalogIO, out result)) DeviceObj.NbMaxAnalogIO = result;
                if (Int32.TryParse(DeviceInfo.NbMaxModuleEthernet, out result)) DeviceObj.NbMaxModuleEthernet = result;
                if (Int32.TryParse(DeviceInfo.NbMaxModuleDistantIO, out result)) DeviceObj.NbMaxModuleDistantIO = result;
                DeviceObj.SlotsNumber = DeviceInfo.SlotsNumber;
                DeviceObj.Power3300 = DeviceInfo.Power3300;
                // The catalog's flags are read as booleans already (see Device).
                DeviceObj.Vac = DeviceInfo.Vac;
                DeviceObj.V_24 = DeviceInfo.V_24;
                DeviceObj.V_48 = DeviceInfo.V_48;
                DeviceObj.V_110 = DeviceInfo.V_110;
                DeviceObj.V_125 = DeviceInfo.V_125;
                DeviceObj.V_220 = DeviceInfo.V_220;
                DeviceObj.Vcc_24 = DeviceInfo.Vcc_24;
                // Only 'True' or 'true' give true, so 'TRUE' or '1' give false, and a null string
                // leaves DeviceObj's previous value.
                if (null != DeviceInfo.V_Exception) DeviceObj.V_Exception = DeviceInfo.V_Exception.Equals("True") || DeviceInfo.V_Exception.Equals("true");
                if (null != DeviceInfo.NeedTerminalBlockForVac) DeviceObj.NeedTerminalBlockForVac = DeviceInfo.NeedTerminalBlockForVac.Equals("True") || DeviceInfo.NeedTerminalBlockForVac.Equals("true");
                DeviceObj.Channels = DeviceInfo.Channels;
                DeviceObj.MeasureVoltage = DeviceInfo.MeasureVoltage;
                DeviceObj.MeasureCurrent = DeviceInfo.MeasureCurrent;
                DeviceObj.HasThermocouple = DeviceInfo.HasThermocouple;
                DeviceObj.IsIsolated = DeviceInfo.IsIsolated;
                // The rack flags are text in Device, and the lookup fills them only for the Expert
                // family. For other families they come from a new Device, so a null value leaves
                // DeviceObj's previous setting.
                if (null != DeviceInfo.IsDeviceAllowedOnLocalRack) DeviceObj.IsDeviceAllowedOnLocalRack = DeviceInfo.IsDeviceAllowedOnLocalRack.Equals("True") || DeviceInfo.IsDeviceAllowedOnLocalRack.Equals("true");
                if (null != DeviceInfo.IsDeviceAllowedOnRemoteRack) DeviceObj.IsDeviceAllowedOnRemoteRack = DeviceInfo.IsDeviceAllowedOnRemoteRack.Equals("True") || DeviceInfo.IsDeviceAllowedOnRemoteRack.Equals("true");
            }
            return bRes;
        }
        /// <summary>
        /// Return an object with all Selected Device information
        /// </summary>
        /// <param name="sFamilyTag">PLC, Discrete, Rack, CRA, Supply</param>
        /// <param name="PartNumber">Part Number</param>
        /// <param name="DeviceObj">Results</param>
        /// <returns> false if not found </returns>
        public bool GetDeviceInfo(string sFamilyTag, string PartNumber, Device DeviceObj)
        {
            DeviceList devicesList;
            // A null result object is rejected before any lookup: it is logged, and false is
            // returned.
            if (null == DeviceObj)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::GetDeviceInfo : 'DeviceObj' result parameter not initialized");
                return false;
            }

            try
            {
                // Tags are matched case-sensitively. 'Consumption', which GetDeviceFamily can
                // return, has no case here and so falls to default.
                switch (sFamilyTag)
                {
                    case "PLC":
                        devicesList = Data.PLC;
                        break;
                    case "CRA":
                        devicesList = Data.CRA;
                        break;
                    case "Rack":
                        devicesList = Data.Rack;
                        break;
                    case "Supply":
                        devicesList = Data.Supply;
                        break;
                    case "Analog":
                        devicesList = Data.Analog;
                        break;
                    case "Discrete":
                        devicesList = Data.Discrete;
                        break;
                    case "Expert":
                        devicesList = Data.Expert;
                        break;
                    default:
                        devicesList = null;
                        break;
                }
                // An unrecognised family tag leaves devicesList null, and the method then returns
                // false with DeviceObj untouched.
                if (null != devicesList)
                {
                    List<Device> devices = devicesList.List;
                    // An exact, case-sensitive part number match is tried first; if the catalog
                    // holds duplicates, the first device in list order wins.
                    Device oDevice = devices.Find(p => p.PartNumber.Equals(PartNumber));
                    AlternativeRef AltRef = null;
                    if (null == oDevice)
                    {
                        // Part Number could be an Alternative Ref
                        for (int i = 0; i < devicesList.List.Count; i++)
                        {
                            // The scan stops at the first device whose alternative references
                            // include the part number, and that device becomes the result.
                            // DeviceObj.PartNumber below is therefore the main device's number:
                            // asking for alternative X of device Y yields Y.
                            Device DeviceTmp = devicesList.List.ElementAt(i);
                            if(null != DeviceTmp.ListOfAlternativeRef && 0 < DeviceTmp.ListOfAlternativeRef.Count)
                            {
                                AltRef = DeviceTmp.ListOfAlternativeRef.Find(p => p.PartNumber.Equals(PartNumber));
                                if (null != AltRef)
                                {
                                    oDevice = devicesList.List.ElementAt(i);
                                    break;
                                }
                            }
                        }
                    }

                    // If neither search found anything, oDevice is still null and this read
                    // throws. The catch below then logs the part number and returns false, which
                    // is how an unknown part number reports failure.
                    DeviceObj.Designation = oDevice.Designation;
                    DeviceObj.PartNumber = oDevice.PartNumber;
                    DeviceObj.Family = oDevice.Family;
                    DeviceObj.Version = oDevice.Version;
                    DeviceObj.SlotsNumber = oDevice.SlotsNumber;
                    DeviceObj.CPUCompatibilityMin = oDevice.CPUCompatibilityMin;
                    DeviceObj.CPUCompatibilityMax = oDevice.CPUCompatibilityMax;
                    DeviceObj.Power3300 = oDevice.Power3300;
                    DeviceObj.Power24000 = oDevice.Power24000;
                    DeviceObj.Power24000V = oDevice.Power24000V;
                    DeviceObj.Power3300Extender = oDevice.Power3300Extender;
                    DeviceObj.Power24000Extender = oDevice.Power24000Extender;
                    //обновить AlternativeRef
                    if (oDevice.ListOfAlternativeRef != null && oDevice.ListOfAlternativeRef.Count > 0)
                    {
                        // Entries with a null part number are dropped. FindAll returns a new list,
                        // but its entries are the catalog's AlternativeRef objects. A device
                        // without alternatives leaves DeviceObj's earlier list in place.
                        DeviceObj.ListOfAlternativeRef = oDevice.ListOfAlternativeRef.FindAll(p => !(p.PartNumber == null));
                    }
                    // Parameters specific to Family
                    switch (sFamilyTag)
                    {
                        // PLC and CRA share this branch. Fields a family does not list keep their
                        // prior values, so a DeviceObj reused across calls carries values from the
                        // earlier device in those fields.
                        case "PLC":
                        case "CRA":
                            DeviceObj.NbMaxDiscreteIO = oDevice.NbMaxDiscreteIO;
                            DeviceObj.NbMaxAnalogIO = oDevice.NbMaxAnalogIO;
                            DeviceObj.NbMaxModuleDistantIO = oDevice.NbMaxModuleDistantIO;
                            DeviceObj.NbMaxModuleEthernet = oDevice.NbMaxModuleEthernet;
                            DeviceObj.NbMaxRackExtension = oDevice.NbMaxRackExtension;
                            DeviceObj.NbMaxRIODIODrop = oDevice.NbMaxRIODIODrop;
                            DeviceObj.CPUCompatibility = oDevice.CPUCompatibility;
                            DeviceObj.FamilyUserName = oDevice.FamilyUserName;
                            DeviceObj.UnityLRestricted = oDevice.UnityLRestricted;
                            break;
                        // TotalPower copied here is the value the single-argument GetSupply
                        // compares against demand.
                        case "Supply":
                            DeviceObj.Vac = oDevice.Vac;
                            DeviceObj.V_24 = oDevice.V_24;
                            DeviceObj.V_48 = oDevice.V_48;
                            DeviceObj.V_110 = oDevice.V_110;
                            DeviceObj.V_125 = oDevice.V_125;
                            DeviceObj.V_220 = oDevice.V_220;
                            DeviceObj.TotalPower = oDevice.TotalPower;
                            break;
                        case "Discrete":
                            DeviceObj.Channels = oDevice.Channels;
                            DeviceObj.Vac = oDevice.Vac;
                            DeviceObj.V_24 = oDevice.V_24;
                            DeviceObj.V_48 = oDevice.V_48;
                            DeviceObj.V_110 = oDevice.V_110;
                            DeviceObj.V_125 = oDevice.V_125;
                            DeviceObj.V_220 = oDevice.V_220;
                            DeviceObj.V_Exception = oDevice.V_Exception;
                            DeviceObj.Vcc_24 = oDevice.Vcc_24;
                            DeviceObj.NeedTerminalBlockForVac = oDevice.NeedTerminalBlockForVac;
                            break;
                        case "Analog":
                            DeviceObj.Channels = oDevice.Channels;
                            DeviceObj.MeasureVoltage = oDevice.MeasureVoltage;
                            DeviceObj.MeasureCurrent = oDevice.MeasureCurrent;
                            DeviceObj.HasThermocouple = oDevice.HasThermocouple;
                            DeviceObj.IsIsolated = oDevice.IsIsolated;
                            DeviceObj.EthernetCapable = oDevice.EthernetCapable;
                            break;
                        case "Expert":
                            DeviceObj.EthernetCapable = oDevice.EthernetCapable;
                            DeviceObj.EthernetFamily = oDevice.EthernetFamily;
                            DeviceObj.IsDeviceAllowedOnLocalRack = oDevice.IsDeviceAllowedOnLocalRack;
                            DeviceObj.IsDeviceAllowedOnRemoteRack = oDevice.IsDeviceAllowedOnRemoteRack;
                            break;
                        // Only EthernetCapable is family-specific for racks, and it is the flag
                        // Initialize_Rack_List filters on.
                        case "Rack":
                            DeviceObj.EthernetCapable = oDevice.EthernetCapable;
                            break;
                    }
                }
            }
            catch
            {
                // Every exception, including the no-match case above, is reported with this
                // message and false; the exception text itself is not logged.
                ApplicationContext.Logger.Error("The following module could not be generated: " + PartNumber);
                return false;
            }

            // True for a recognised tag whose lookup completed, false for an unknown tag because
            // devicesList stays null.
            return null != devicesList;
        }
        /// <summary>
        /// Function which allows to get the family from a Partnumber
        /// </summary>
        /// <param name="PartNumber">Device PartNumber</param>
        /// <returns>The Family of each device</returns>
        public string GetDeviceFamily(string PartNumber)
        {
            // The empty string is the not-found result, and callers such as
            // GetAlternativePartNumber pass it straight on as a family tag.
            string typeFamily = "";
            Device device = null;
            //Search in PLC List
            if (null != Data.PLC)
            {
                // Lists are tried in a fixed order and the first hit returns, so a part number
                // present in two lists reports the earlier one. PLC and Rack match only main part
                // numbers; the later lists also accept alternative references.
                device = Data.PLC.List.Find(p => p.PartNumber.Equals(PartNumber));
                if (null != device)
                {
                    return "PLC";
                }
            }
            //Search in CRA List
            if (null != Data.CRA)
            {
                device = Data.CRA.List.Find(p => p.PartNumber.Equals(PartNumber));
                if (null != device || CheckAlternativeRef(Data.CRA.List, PartNumber))
                {
                    return "CRA";
                }
            }
            //Search in Rack List
            if (null != Data.Rack)
            {
                device = Data.Rack.List.Find(p => p.PartNumber.Equals(PartNumber));
                if (null != device)
                {
                    return "Rack";
                }
            }
            //Search in Supply List
            if (null != Data.Supply)
            {
                device = Data.Supply.List.Find(p => p.PartNumber.Equals(PartNumber));
                if (null != device || CheckAlternativeRef(Data.Supply.List, PartNumber))
                {
                    return "Supply";
                }
            }
            //Search in Analog List
            if (null != Data.Analog)
            {
                device = Data.Analog.List.Find(p => p.PartNumber.Equals(PartNumber));
                if (null != device || CheckAlternativeRef(Data.Analog.List, PartNumber))
                {
                    return "Analog";
                }
            }
            //Search in Discrete List
            if (null != Data.Discrete)
            {
                device = Data.Discrete.List.Find(p => p.PartNumber.Equals(PartNumber));
                if (null != device || CheckAlternativeRef(Data.Discrete.List, PartNumber))
                {
                    return "Discrete";
                }
            }
            //Search in Consumption List
            if (null != Data.Consumption)
            {
                // 'Consumption' is returned here, but GetDeviceInfo has no case for it, so a part
                // number found only in this list cannot be looked up through that method.
                device = Data.Consumption.List.Find(p => p.PartNumber.Equals(PartNumber));
                if (null != device || CheckAlternativeRef(Data.Consumption.List, PartNumber))
                {
                    return "Consumption";
                }
            }
            //Search in Expert (Connection, Counting, Motion) List
            if (null != Data.Expert)
            {
                device = Data.Expert.List.Find(p => p.PartNumber.Equals(PartNumber));
                if (null != device || CheckAlternativeRef(Data.Expert.List, PartNumber))
                {
                    return "Expert";
                }
            }
            return typeFamily;
        }
        /// <summary>
        /// Returns true at the first device whose alternative references hold the exact part
        /// number. Any exception during the scan is logged and reported as false, the same as no
        /// match.
        /// </summary>
        private bool CheckAlternativeRef(List<Device> List, string PartNumber)
        {
            try
            {
                foreach (Device device in List)
                {
                    if (device.ListOfAlternativeRef != null && device.ListOfAlternativeRef.Count > 0)
                    {
                        AlternativeRef AltRef = device.ListOfAlternativeRef.Find(p => p.PartNumber.Equals(PartNumber));
                        if (null != AltRef)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::CheckAlternativeRef : Error Catched : " + e.Message);
                return false;
            }

            return false;
        }
        /// <summary>
        /// Function that will return if an Expert module is Ethernet capable or not
        /// </summary>
        /// <param name="PartNumber">PartNumber of the module</param>
        /// <returns>true if Ethernet Capable</returns>
        public bool IsEthCapable(string PartNumber)
        {
            // Only the Expert list is searched. The first device whose part number compares equal
            // decides the answer, and an absent part number gives false. CompareTo is
            // culture-sensitive, unlike the ordinal Equals used in GetDeviceInfo.
            foreach (Device device in Data.Expert.List)
            {
                if (device.PartNumber.CompareTo(PartNumber) == 0)
                {
                    return device.EthernetCapable;
                }
            }
            return false;
        }
        #region PLC
        /// <summary>
        /// List 
        /// </summary>
        /// <param name="CPUList">The List to initialize</param>
        /// <returns>
        /// False if error occured.
        /// </returns>
        public bool InitializeCPUList(ref List<Device> CPUList)
        {
            // The ref parameter is never reassigned; the caller's list is filled in place with the
            // catalog's own Device objects.
            bool bres = true;

            if (null == CPUList)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::InitializeCPUList : 'DisList' result parameter not initialized");
                return false;
            }
            // The list is cleared before copying, so after an exception it holds the devices added
            // so far while false is returned.
            CPUList.Clear();

            try
            {
                foreach (Device device in Data.PLC.List)
                {
                    CPUList.Add(device);
                }
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::InitializeCPUList : Error on Initialize_DiscreteInModule_List : " + e.Message);
                bres = false;
            }

            // The outcome is logged at Debug level on both paths.
            ApplicationContext.Logger.Debug("----//------M580XmlHardwareCatalog::InitializeCPUList result = " + bres.ToString());

            return bres;
        }
        public bool GetCPUInfo(string PartNumber, Device DeviceObj)
        {
            // Fixes the tag to 'PLC', so CRA and the other families are not searched.
            return GetDeviceInfo("PLC", PartNumber, DeviceObj);
        }
        /// <summary>
        /// Return CPU Size : Number of slot needed
        /// </summary>
        /// <param name="PartNumber">CPU Part Number</param>
        /// <returns></returns>
        public int GetCPUSize(string PartNumber)
        {
            // An unknown part number makes GetCPUInfo return false, which is ignored here, so the
            // result is the SlotsNumber of a newly constructed Device.
            Device DeviceInfo = new Device();

            this.GetCPUInfo(PartNumber, DeviceInfo);
            return DeviceInfo.SlotsNumber;
        }
        /// <summary>
        /// Return CPU Max Local Rack extended
        /// </summary>
        /// <param name="PartNumber">CPU Part Number</param>
        /// <returns></returns>
        public int GetCPUMaxLocalExtended(string PartNumber)
        {
            // Works the same way as GetCPUSize: a failed lookup is ignored and a new Device's
            // NbMaxRackExtension is returned.
            Device DeviceInfo = new Device();

            this.GetCPUInfo(PartNumber, DeviceInfo);
            return DeviceInfo.NbMaxRackExtension;
        }
        #endregion

        #region Rack
        /// <summary>
        /// Return SlotsNumber
        /// </summary>
        /// <param name="PartNumber"></param>
        /// <returns></returns>
        public int GetRack_SlotNumber(string PartNumber)
        {
            // 0 is the result when no rack matches; otherwise the first matching rack in list
            // order decides.
            int slotsNumber = 0;

            foreach (Device rack in Data.Rack.List)
            {
                if (rack.PartNumber.CompareTo(PartNumber) == 0)
                {
                    slotsNumber = rack.SlotsNumber;
                    break;
                }
            }
            return slotsNumber;
        }
        /// <summary>
        /// Check if Device is a rack
        /// </summary>
        /// <param name="PartNumber"></param>
        /// <returns></returns>
        public bool IsRack(string PartNumber)
        {
            // Spaces are removed only from the catalog part number, so the caller must pass it
            // without spaces: catalog 'AB 12' matches 'AB12' but not 'AB 12'.
            var count = Data.Rack.List.Where(rack => rack.PartNumber.Replace(" ", "").Equals(PartNumber)).Count();
            return 0 != count;
        }
        /// <summary>
        /// List racks
        /// </summary>
        /// <param name="bExtended"></param>
        /// <param name="RackList"></param>
        /// <returns></returns>
        public bool Initialize_Rack_List(bool bExtended, List<Device> RackList)
        {
            bool bres;

            if (null == RackList)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_Rack_List : 'RackList' result parameter not initialized");
                return false;
            }

            // Cleared first, so after an exception the caller sees only the racks added before it.
            RackList.Clear();

            try
            {
                foreach (Device device in Data.Rack.List)
                {
                    // With bExtended false every rack passes; with bExtended true only racks whose
                    // EthernetCapable is false pass. For racks A (Ethernet) and B (not), false
                    // gives [A, B] and true gives [B].
                    bres = (false == bExtended) || (bExtended && false == device.EthernetCapable);

                    if (bres)
                    {
                        RackList.Add(device);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_Rack_List : Error catched : " + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// List racks
        /// </summary>
        /// <param name="bExtended"></param>
        /// <param name="RackList"></param>
        /// <param name="EthCapable"></param>
        /// <returns></returns>
        public bool Initialize_Rack_List(bool bExtended, ref List<Device> RackList, bool EthCapable)
        {
            if (null == RackList)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_Rack_List : 'RackList' result parameter not initialized");
                return false;
            }

            // Clear empties the caller's original list object before the ref is pointed at the new
            // list from FindAll, so any other reference to the old list sees it empty.
            RackList.Clear();
            try
            {
                // Unlike the other overload, EthCapable selects racks on either side of the flag.
                // FindAll keeps catalog order and returns the catalog's own Device objects.
                RackList = Data.Rack.List.FindAll(p => p.EthernetCapable == EthCapable);
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_Rack_List : Error catched : " + e.Message);
                return false;
            }
            return true;
        }
        #endregion 

        #region Suplly
        /// <summary>
        /// All supply.
        /// </summary>
        /// <param name="SupplyList">Container</param>
        /// <returns>True if succeed</returns>
        public bool Initialize_SupplyModule_List(List<Device> SupplyList)
        {
            if (null == SupplyList)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_SupplyModule_List : 'SupplyList' result parameter not initialized");
                return false;
            }

            // Cleared before the loop, so an exception leaves the supplies added so far while
            // false is returned.
            SupplyList.Clear();
            try
            {
                foreach (Device device in Data.Supply.List)
                {
                    // The list receives the catalog's own instance, so it shares objects with
                    // Data. Overwriting Designation below therefore changes the catalog, and a
                    // later Save writes it.
                    if (null != device.SizerDesignation)
                    {
                        // A null SizerDesignation leaves Designation as loaded from the file.
                        device.Designation = device.SizerDesignation;
                    }
                    SupplyList.Add(device);
                }
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_SupplyModule_List : Error catched : " + e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Get configured to 24 Volts Power supply with good power to support the total power needed for one station
        /// </summary>
        /// <param name="TotalPowerNeeded">Value of Total Power Needed</param>
        /// <param name="oSupply">out parameter : Selected Supply</param>
        /// <returns>True : supply found</returns>
        public bool GetSupply(float TotalPowerNeeded, ref Device oSupply)
        {
            bool bRes = true;
            // TotalPowerNeeded is added to each TotalPower, so demand is passed as a negative
            // number. TotalPower 60 with -45 gives 15 and is chosen, while -70 gives -10 and is
            // skipped. The first sufficient supply in list order wins.
            oSupply = Data.Supply.List.Find(p => (p.TotalPower + TotalPowerNeeded) >= 0);
            if (null == oSupply)
            {
                // When none suffices, the last supply in the list is still handed out, and false
                // signals that it is too small.
                oSupply = Data.Supply.List.Last();
                bRes = false;
            }

            return bRes;
        }
        /// <summary>
        /// Return the supply part number to use according to input values
        /// </summary>
        /// <param name="Power3300">Power required for 3.3V</param>
        /// <param name="Power24000">Power required for 24V</param>
        /// <param name="PartNumber">Part of the supply device to instantiate on diagrams</param>
        public void GetSupply(float Power3300, float Power24000, float Power24000V, string PartNumber, ref Device oSupply, out ErrorEnum Err_ID)
        {
            // oSupply must be a non-null object on entry, because GetDeviceInfo fills it and its
            // powers are read right after. If that lookup fails, its fields keep their prior
            // values.
            Err_ID = ErrorEnum.ERROR_ID_NO_ERR;
            this.GetDeviceInfo(FAMILY_SUPPLY, PartNumber, oSupply);
            // Requirements also arrive negative here: a Power3300 of 1.5 with an argument of -2.0
            // gives -0.5 and triggers the search below, while -1.0 gives 0.5 and keeps the
            // requested part.
            float AvailablePower3300 = oSupply.Power3300 + Power3300;
            float AvailablePower24000 = oSupply.Power24000 + Power24000;
            if (AvailablePower3300 < 0 || AvailablePower24000 < 0)
            {
                // La puissance disponible du module type n'est pas suffisante on va devoir rechercher dans la liste une alimentation respectant les passances souhaitées
                List<Device> listSupply = new List<Device>();
                // This call overwrites Designation with SizerDesignation on the catalog's
                // supplies, as noted in Initialize_SupplyModule_List.
                this.Initialize_SupplyModule_List(listSupply);
                bool AlternativeVoltage = oSupply.Vac;
                // The voltage family comes from the first set flag on the requested supply, in the
                // order V_24, V_48, V_110, V_220, with V_125 as the fallback. Candidates must also
                // share its Vac value. A supply flagged both V_24 and V_110 is therefore compared
                // only with V_24 supplies.
                List<Device> SupplyVoltageFamilyList = (oSupply.V_24) ? listSupply.FindAll(p => p.V_24 && (p.Vac == AlternativeVoltage)) : (oSupply.V_48) ? listSupply.FindAll(p => p.V_48 && (p.Vac == AlternativeVoltage)) : (oSupply.V_110) ? listSupply.FindAll(p => p.V_110 && (p.Vac == AlternativeVoltage)) : (oSupply.V_220) ? listSupply.FindAll(p => p.V_220 && (p.Vac == AlternativeVoltage)) : listSupply.FindAll(p => p.V_125 && (p.Vac == AlternativeVoltage));

                // The first candidate in catalog order that covers both rails is chosen, and
                // oSupply then refers to the catalog's own Device rather than the caller's object.
                oSupply = SupplyVoltageFamilyList.Find(p => p.Power3300 + Power3300 >= 0 && p.Power24000 + Power24000 >= 0);
                if (null != oSupply)
                {
                    // Demander à basculer sur un module sans Terminal block
                    Err_ID = ErrorEnum.WARNING_ID_HIGHER_POWERSUPPLY_SELECTED;
                }
                else
                {
                    // The failed Find set oSupply to null, so a new Device is built and refilled
                    // from the requested part number. The caller thus gets the original supply
                    // together with the error code.
                    oSupply = new Device();
                    GetDeviceInfo(FAMILY_SUPPLY, PartNumber, oSupply);
                    Err_ID = ErrorEnum.ERROR_ID_NO_POWER_SUPPLY_ENOUGH;
                }
            }
        }
        #endregion 

        #region Discrete
        /// <summary>
        /// Return list of discrete input or output modules without ERT modules
        /// </summary>
        /// <param name="DisList">Value returned</param>
        /// <returns> False if error</returns>
        public bool Initialize_DiscreteModule_List_Without_ERT(string GroupType, List<Device> DisList)
        {
            if (null == DisList)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_DiscreteModule_List_Without_ERT : 'DisList' result parameter not initialized");
                return false;
            }

            DisList.Clear();
            try
            {
                string KeySearch;
                bool bres;

                foreach (Device device in Data.Discrete.List)
                {
                    // Characters 4 to 6 of the part number form the key: 'ABC DDI 16' gives 'DDI',
                    // an input. A part number shorter than seven characters makes Substring throw,
                    // and the catch returns false with the list partly filled.
                    KeySearch = device.PartNumber.Substring(4, 3);
                    // A GroupType containing both 'Input' and 'Output' selects both kinds. Keys
                    // outside the five listed, ERT included, are never added.
                    bres = GroupType.Contains("Input") && (KeySearch.Contains("DAI") || KeySearch.Contains("DDI"));
                    bres |= GroupType.Contains("Output") && (KeySearch.Contains("DAO") || KeySearch.Contains("DDO") || KeySearch.Contains("DRA"));
                    if (bres)
                    {
                        DisList.Add(device);
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_DiscreteModule_List_Without_ERT : Error on Initialize_DiscreteInModule_List : " + e.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// ERT Diag: return list of ERT module
        /// </summary>
        /// <param name="DisList">Value returned</param>
        /// <returns> False if error</returns>
        public bool Initialize_DiscreteModule_ERT_List(List<Device> DisList)
        {
            if (null == DisList)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_DiscreteModule_ERT_List : 'DisList' result parameter not initialized");
                return false;
            }

            DisList.Clear();

            try
            {
                string KeySearch;

                foreach (Device device in Data.Discrete.List)
                {
                    // Uses the same three-character slice as above. TStampDeviceList instead looks
                    // for 'BMX ERT' anywhere, whereas this only requires 'ERT' at positions 4 to
                    // 6.
                    KeySearch = device.PartNumber.Substring(4, 3);
                    if (KeySearch.Contains("ERT"))
                    {
                        DisList.Add(device);
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_DiscreteModule_ERT_List : Error on Initialize_DiscreteInModule_List : " + e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Check if Modele is Vac capable
        /// </summary>
        /// <param name="PartNumber">Module to check</param>
        /// <returns>True if OK</returns>
        public bool IsDigital_Vac(string PartNumber)
        {
            bool result = false;
            // Each IsDigital_ method scans only the Discrete list and returns one flag of the
            // first device whose part number compares equal. An unknown part number, or one held
            // on another list, gives false.
            foreach (Device device in Data.Discrete.List)
            {
                if (device.PartNumber.CompareTo(PartNumber) == 0)
                {
                    result = device.Vac;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Check if Modele is V24 capable
        /// </summary>
        /// <param name="PartNumber">Module to check</param>
        /// <returns>True if OK</returns>
        public bool IsDigital_V24(string PartNumber)
        {
            bool result = false;
            foreach (Device device in Data.Discrete.List)
            {
                if (device.PartNumber.CompareTo(PartNumber) == 0)
                {
                    result = device.V_24;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Check if Modele is V48 capable
        /// </summary>
        /// <param name="PartNumber">Module to check</param>
        /// <returns>True if OK</returns>
        public bool IsDigital_V48(string PartNumber)
        {
            bool result = false;
            foreach (Device device in Data.Discrete.List)
            {
                if (device.PartNumber.CompareTo(PartNumber) == 0)
                {
                    result = device.V_48;
                    break;
                }
            }
            return result;

        }
        /// <summary>
        /// Check if Modele is V110 capable
        /// </summary>
        /// <param name="PartNumber">Module to check</param>
        /// <returns>True if OK</returns>
        public bool IsDigital_V110(string PartNumber)
        {
            bool result = false;
            foreach (Device device in Data.Discrete.List)
            {
                if (device.PartNumber.CompareTo(PartNumber) == 0)
                {
                    result = device.V_110;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Check if Modele is V220 capable
        /// </summary>
        /// <param name="PartNumber">Module to check</param>
        /// <returns>True if OK</returns>
        public bool IsDigital_V220(string PartNumber)
        {
            bool result = false;
            foreach (Device device in Data.Discrete.List)
            {
                if (device.PartNumber.CompareTo(PartNumber) == 0)
                {
                    result = device.V_220;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Check if Modele is V125 capable
        /// </summary>
        /// <param name="PartNumber">Module to check</param>
        /// <returns>True if OK</returns>
        public bool IsDigital_V125(string PartNumber)
        {
            bool result = false;
            foreach (Device device in Data.Discrete.List)
            {
                if (device.PartNumber.CompareTo(PartNumber) == 0)
                {
                    result = device.V_125;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Check if Modele is Vcc24 capable
        /// </summary>
        /// <param name="PartNumber">Module to check</param>
        /// <returns>True if OK</returns>
        public bool IsDigital_Vcc24(string PartNumber)
        {
            bool result = false;
            // Vcc_24 is read from its own field, independently of the V_24 flag that IsDigital_V24
            // returns.
            foreach (Device device in Data.Discrete.List)
            {
                if (device.PartNumber.CompareTo(PartNumber) == 0)
                {
                    result = device.Vcc_24;
                    break;
                }
            }
            return result;
        }
        #endregion

        #region Analog
        /// <summary>
        /// Initialize a list with analog input or output modules
        /// </summary>
        /// <param name="GroupType"></param>
        /// <param name="AnaList"> : The List to initialize</param>
        /// <returns>
        /// False if error occured.
        /// </returns>
        public bool Initialize_AnalogicModule_List(string GroupType, List<Device> AnaList)
        {
            if (null == AnaList)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_AnalogicModule_List : 'AnaList' result parameter not initialized");
                return false;
            }

            AnaList.Clear();

            try
            {
                string KeySearch;
                bool bres;

                foreach (Device device in Data.Analog.List)
                {
                    // Only the character at index 6 is tested: 'ABC AMI 08' gives 'I', an input.
                    // 'T' also counts as input and 'O' as output. A part number of six characters
                    // or fewer throws, and the catch returns false with the list partly filled.
                    KeySearch = device.PartNumber.Substring(6, 1);
                    bres = GroupType.Contains("Input") && (KeySearch.Equals("I") || KeySearch.Equals("T"));
                    bres |= GroupType.Contains("Output") && KeySearch.Equals("O");
                    if (bres)
                    {
                        AnaList.Add(device);
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::Initialize_AnalogicModule_List : Error catched : " + e.Message);
                return false;
            }
            return true;
        }
        #endregion

        #region Alternative
        /// <summary>
        /// Get alternative PartNumber for ONLY out of date Unity Version
        /// Return true if we create new DeviceObj
        /// </summary>
        /// <param name="PartNumber">PartNumber</param>
        /// <param name="CatalogObject">Catalog object</param>
        /// <returns>1- If an Alterbative part number has been found, 0-If alternative is not found 
        /// and outdated device has been found, -1 - if AltRef is not found, if alternative is not found and unfortunately outdated device is not found, -2 - if error has occurred.</returns>
        public int GetAlternativePartNumber(string PartNumber, bool bIsLocalRack, ref CHWCatalogObject DeviceObj)
        {
            // retRes starts at -1. Any exception in the steps below is logged, and the value
            // reached so far is returned.
            int retRes = -1;
            try
            {
                // When the lookup fails, DeviceInfo keeps a new Device's ListOfAlternativeRef, and
                // the alternative step below is decided on that.
                Device DeviceInfo = new Device();
                // GetDeviceFamily returns "" for an unknown part number. That tag matches no list,
                // and GetDeviceInfo then returns false without filling DeviceInfo.
                if (true == GetDeviceInfo(GetDeviceFamily(PartNumber), PartNumber, DeviceInfo))
                {
                    // Here 1 means the part was found. It remains the result when an exact version
                    // match is found below, or when the device has no alternative references; in
                    // that case DeviceObj is left untouched.
                    retRes = 1;
                }

                // AlternativeRef has to be used
                if (DeviceInfo.ListOfAlternativeRef != null && DeviceInfo.ListOfAlternativeRef.Count > 0)
                {
                    UnityDriver unity = UnityDriver.GetInstance(false);
                    // Both parts are zero-padded to two digits, so major 13 and minor 1 give
                    // '13.01'. This matches each reference's UnityVersion exactly and has the
                    // five-character form IsV1UpperV2 requires.
                    string CurrentUnityVersion = unity.UnityMajorVersion.ToString("00") + "." + unity.UnityMinorVersion.ToString("00");
                    AlternativeRef AltRef = null;
                    // A reference is eligible only when its rack flag fits the target:
                    // IsDeviceAllowedOnLocalRack for a local rack, IsDeviceAllowedOnRemoteRack
                    // otherwise. The Count check and FirstOrDefault share one predicate, yielding
                    // the first eligible reference for the exact version.
                    if (DeviceInfo.ListOfAlternativeRef.Count(p => p.UnityVersion.Equals(CurrentUnityVersion) && ((bIsLocalRack && p.IsDeviceAllowedOnLocalRack) || (!bIsLocalRack && p.IsDeviceAllowedOnRemoteRack))) > 0)
                    {
                        AltRef = DeviceInfo.ListOfAlternativeRef.FirstOrDefault(p => p.UnityVersion.Equals(CurrentUnityVersion) && ((bIsLocalRack && p.IsDeviceAllowedOnLocalRack) || (!bIsLocalRack && p.IsDeviceAllowedOnRemoteRack)));
                    }
                    if (null == AltRef)
                    {
                        // Without an exact match the result drops to -1, even if the device itself
                        // was found. It becomes 0 only when an older eligible reference exists.
                        retRes = -1;
                        // No reference to the good Unity Version, search for the most recent older reference and return '0' value
                        foreach (AlternativeRef refDevice in DeviceInfo.ListOfAlternativeRef.FindAll(p => (bIsLocalRack && p.IsDeviceAllowedOnLocalRack) || (!bIsLocalRack && p.IsDeviceAllowedOnRemoteRack)))
                        {
                            // Only references strictly older than the current version are kept,
                            // and the newest of them wins. With current '14.00' and references
                            // '12.00', '13.01' and '15.00', '15.00' is skipped, '12.00' is taken
                            // first and then replaced by '13.01'. On equal versions the earlier
                            // one stays.
                            if (true == IsV1UpperV2(CurrentUnityVersion, refDevice.UnityVersion))
                            {
                                if (null == AltRef)
                                {
                                    // A new object is filled so that the later overwrites by newer
                                    // references do not change the catalog's own AlternativeRef.
                                    AltRef = new AlternativeRef();
                                    AltRef.UnityVersion = refDevice.UnityVersion;
                                    AltRef.PartNumber = refDevice.PartNumber;
                                    AltRef.Version = refDevice.Version;
                                    retRes = 0;
                                }
                                else if (true == IsV1UpperV2(refDevice.UnityVersion, AltRef.UnityVersion))
                                {
                                    AltRef.UnityVersion = refDevice.UnityVersion;
                                    AltRef.PartNumber = refDevice.PartNumber;
                                    AltRef.Version = refDevice.Version;
                                }
                            }
                        }
                    }

                    if (null != AltRef)
                    {
                        // Only part number and version are replaced on DeviceObj; every other
                        // field stays as the caller set it.
                        DeviceObj.PartNumber = AltRef.PartNumber;
                        DeviceObj.Version = AltRef.Version;
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::GetAlternativePartNumber : Error Catched : " + e.Message);
            }

            return retRes;
        }
        /// <summary>
        /// Check if the first version is greater than the second Sample : 'XX.YY'
        /// Only Major/Minor
        /// </summary>
        /// <param name="V1">Unity Version 1</param>
        /// <param name="V2">Unity Version 2</param>
        /// <returns>true if V1 greater than V2</returns>
        private bool IsV1UpperV2(string V1, string V2)
        {
            // Check sample : 'XX.YY'
            if (V1.Length != 5 || V2.Length != 5)
            {
                // Strings that are not exactly five characters long, such as '9.1' or '13.1', are
                // never reported as greater.
                return false;
            }
            try
            {
                int MajorV1 = 0;
                // A part that fails to parse counts as 0, so 'ab.01' is treated as major 0.
                Int32.TryParse(V1.Substring(0, 2), out MajorV1);
                int MajorV2 = 0;
                Int32.TryParse(V2.Substring(0, 2), out MajorV2);
                int MinorV1 = 0;
                Int32.TryParse(V1.Substring(3, 2), out MinorV1);
                int MinorV2 = 0;
                Int32.TryParse(V2.Substring(3, 2), out MinorV2);

                // Major decides first and minor only on a tie; the comparison is strict, so equal
                // versions give false. '13.01' against '12.05' gives true on major, and '13.01'
                // against '13.05' gives false on minor.
                if (MajorV1 != MajorV2)
                {
                    return MajorV1 > MajorV2;
                }
                else
                {
                    return (MinorV1 > MinorV2);
                }
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("HardwareCatalogModel::IsV1UpperV2 : Error Catched : " + e.Message);
            }
            return false;
        }
        #endregion
    }
}
