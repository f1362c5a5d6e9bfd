/*
 * Reads, writes and generates auto-configuration files in their legacy formats by handing the work
 * to separate V2 and V3 models. The constructor registers the input, schema, resource and default
 * file paths under the event-manager name. Init deserializes the rules file into Settings and
 * checks its version. Load tries a direct V3 load first, then falls back to version detection,
 * converting V2 content through the V3 model. Save always writes through the V3 model. Generate
 * converts Data back to V2 using Settings and runs the V2 generator, so the Settings loaded by
 * Init feed into generation.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxControllerSizer.Interface.ToBeRemoved;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    #region Old V2 model
    /// <summary>
    /// Model for ConfigurationFile V2
    /// </summary>
    public class AutoConfigurationOldModel : LegacyOldModelBase
    {
        /// <summary>
        /// Name under which the legacy file paths are registered; it is passed to every V2 and V3
        /// helper model this class creates.
        /// </summary>
        protected string _EventManagerName;
        /// <summary>
        /// Read from the application context and cast when the instance is created; the cast throws
        /// if the environment is not a BuilderEnvironment.
        /// </summary>
        protected BuilderEnvironment _environment = (BuilderEnvironment)ApplicationContext.Environment;

        public AutoConfigurationOldModel(string EventManagerName)
        {
            _EventManagerName = EventManagerName;

            // These Store calls run in the constructor, so each new instance registers the four
            // paths again; the default input file is stored under the derived default name.
            _environment.Store(EventManagerName, BuilderEnvironment.LegacyFileCategory.INPUT, Constants.AutoConfiguration_XML_FILE);
            _environment.Store(EventManagerName, BuilderEnvironment.LegacyFileCategory.EXE_XSD, Constants.AutoConfiguration_XSD_FILE);
            _environment.Store(EventManagerName, BuilderEnvironment.LegacyFileCategory.RESSOURCE, Constants.AutoConfiguration_RESSOURCE_XML);
            _environment.Store(_environment.DefaultName(EventManagerName), BuilderEnvironment.LegacyFileCategory.INPUT, Constants.AutoConfiguration_DEFAULT_XML_FILE);
        }

        #region Internal Properties
        /// <summary>
        /// Data Definition
        /// </summary>
        public virtual IDataModel Data { get; set; }


        /// <summary>
        /// Settings
        /// </summary>
        public AutoConfigurationSettings Settings { get; set; }




        #endregion




        /// <summary>
        /// Returns true, with Settings left null, when the file name is null or the file does not
        /// exist. Returns false when deserialization throws or the version is missing or differs
        /// from "03.00". For example, a file at "02.00" logs an error and returns false, but
        /// Settings keeps the rejected content.
        /// </summary>
        public override bool Init(string configurationFileName)
        {
            // Deserialize the init rules file  
            if (Settings != null)
                Settings = null;
            try
            {
                if (configurationFileName != null && File.Exists(configurationFileName))
                {
                    var xs = new XmlSerializer(typeof(AutoConfigurationSettings));

                    // Create an XmlReader for reading from a file.
                    using (XmlReader reader = XmlReader.Create(configurationFileName))
                    {
                        Settings = (AutoConfigurationSettings)xs.Deserialize(reader);
                    }
                    if (Settings != null)
                    {
                        if (Settings.Version == null)
                        {
                            ApplicationContext.Logger.Error(string.Format("Wrong Init Auto configuration version cannot read file : {0}", configurationFileName));
                            return false;
                        }
                        if (Settings.Version != "03.00")
                        {
                            ApplicationContext.Logger.Error(string.Format("Wrong Init Auto configuration  version cannot read file : {0} at version {1}", configurationFileName, Settings.Version));
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Error(ex.Message);
                return false;
            }

            return true;
        }


        #region Load

        /// <summary>
        /// Load an existing configuration file
        /// </summary>
        /// <param name="fileName">the configuration file name</param>
        /// <returns></returns>
        public override bool Load(string fileName)
        {
            // try standard deserialization
            if (Data != null)
                Data = null;
      
            // Because Data was cleared just above, every failing path leaves Data null rather than
            // keeping the previous configuration.
            AutoConfigurationOldModelV3 modelv3;

            try
            {
                AutoConfiguration xmlLoadedFile = null;

                // The direct V3 load is tried first; the file is inspected for a legacy format
                // only when it fails.
                var directModelv3 = new AutoConfigurationOldModelV3(_EventManagerName);
                if (directModelv3.Load(fileName))
                {
                    Data = directModelv3.Data;
                    return true;
                }

                // Files that are not XML skip deserialization, so xmlLoadedFile stays null.
                if (CompareTools.IsXmlFile(fileName))
                {
                    var xs = new XmlSerializer(typeof(AutoConfiguration));

                    // Create an XmlReader for reading from a file.
                    using (XmlReader reader = XmlReader.Create(fileName))
                    {
                        xmlLoadedFile = (AutoConfiguration)xs.Deserialize(reader);
                    }
                }
                // An XML file supplies the version from its root, an .xlsx file is taken as
                // "03.00", and any other file keeps the empty string, which falls to the default
                // branch and fails.
                string version = "";

                if (xmlLoadedFile != null)
                {
                    #region Version 2 File
                    version = xmlLoadedFile.Version;
                }
                else if (CompareTools.IsXlsxFile(fileName))
                {
                    version = "03.00";
                }
                #endregion

                // A null version can only come from an XML root with no version; it skips the
                // switch and returns false without logging.
                if (version != null)
                {
                    switch (version)
                    {
                        #region Version 2 File
                        // The V2 file is loaded by the V2 model, and its data is converted to the
                        // V3 layout through the V3 model's Convert_V2ToV3.
                        case "02.00":
                            AutoConfigurationOldModelV2 modelv2;
                            modelv2 = new AutoConfigurationOldModelV2(_EventManagerName);
                            if (modelv2.Load(fileName) == false)
                                return false;
                            modelv3 = new AutoConfigurationOldModelV3(_EventManagerName);
                            Data = modelv3.Convert_V2ToV3(modelv2.Data);
                            break;
                        #endregion

                        #region Version 3 File
                        // An .xlsx file also lands here and gets a second V3 load with a fresh
                        // model after the direct attempt at the top failed.
                        case "03.00":
                            modelv3 = new AutoConfigurationOldModelV3(_EventManagerName);
                            if (modelv3.Load(fileName) == false)
                                return false;
                            Data = modelv3.Data;
                            break;
                        #endregion

                        #region Error
                        default:
                            ApplicationContext.Logger.Error(string.Format("Wrong Auto configuration  version cannot read file : {0} at version {1}", fileName, version));
                            return false;

                            #endregion
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the loaders, the file-type checks or the XML parsing is
                // logged by message only, and the method then returns false.
                ApplicationContext.Logger.Error(ex.Message);
            }
            return false;
        }

        #endregion

        #region Save

        /// <summary>
        /// Save the current Control unit definition
        /// </summary>
        /// <param name="fileName">the file name of the Control unit definition</param>
        /// <returns></returns>
        public override bool Save(string fileName)
        {
            // If Data is not a ControlUnitConfigurationModel, the as-cast passes null to the V3
            // model.
            AutoConfigurationOldModelV3 modelv3 = new AutoConfigurationOldModelV3(_EventManagerName, Data as ControlUnitConfigurationModel);
            return modelv3.Save(fileName);
        }
        #endregion





        #region Generate

        /// <summary>
        /// generate Generic configuration File and EPLAN Files
        /// </summary>
        /// <returns></returns>
        public bool Generate(out string GenerationStatus, out bool bAnalyzeOK, bool UnityGeneration = true)
        {
            // bFinalResult starts false and goes by ref to the converter, but the V2 generator's
            // result then overwrites it.
            bool bFinalResult = false;
            string strGenerationStatus = "";
            bool bAnalyzeValid = false;

            // A null version, or one that matches neither case, skips generation, so the method
            // returns false with an empty status; a null Data throws here.
            if (Data.Version != null)
            {
                switch (Data.Version)
                {
                    // Data.Version reads back through System.Version, so "02.00" and "03.00" are
                    // "2.0" and "3.0" here.
                    case "2.0":
                    // Both versions are converted from V3 to V2 using the current Settings, so
                    // what Init loaded shapes the generated output.
                    case "3.0":
                        // Generate
                        var model = new AutoConfigurationOldModelV2(_EventManagerName);
                        model.Data = ControlUnitConfigurationConverters.Convert_AutoConfigurationLoadedFile_V3ToV2(Data as ControlUnitConfigurationModel, Settings, ref bFinalResult);
                        // The V2 generator's returned flag becomes this method's result, and
                        // UnityGeneration passes through with its default of true.
                        bFinalResult = model.Generate(null,null,null,out strGenerationStatus, out bAnalyzeValid, UnityGeneration);
                        break;
                    default:
                        // Other versions only wrap Data in a V3 model and read it back, so
                        // bFinalResult stays false and the method reports failure.
                        AutoConfigurationOldModelV3 modelv3 = new AutoConfigurationOldModelV3(_EventManagerName, Data as ControlUnitConfigurationModel);
                        Data = modelv3.Data;
                        break;
                }
            }
            GenerationStatus = strGenerationStatus;
            bAnalyzeOK = bAnalyzeValid;
            // A failed generation forces bAnalyzeOK to false; for example, if the generator
            // returns false while bAnalyzeValid is true, the caller still sees false for both.
            if (bFinalResult == false)
            {
                bAnalyzeOK = false;
            }
            return bFinalResult;
        }


        #endregion
    }
    #endregion
}
