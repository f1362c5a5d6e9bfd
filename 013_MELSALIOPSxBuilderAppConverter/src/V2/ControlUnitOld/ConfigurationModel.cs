/*
 * Loads a legacy configuration XAF and holds it as an IDataModel, converted to the V3 model
 * wherever a V2 file is recognised. ConfigurationModel.Load first probes the file's Version by
 * deserializing it as the V1 Configuration type and then as ConfigurationV2. It then hands the
 * path to ConfigurationModelV2 or ConfigurationModelV3 for the real load, and converts V2 results
 * through Convert_V2ToV3. Each subclass hides Conf with its own typed field, so a subclass's Conf
 * and the base Conf are separate values. ConfigurationModel's own saves go through
 * ConfigurationModelV3, which writes version "03.00".
 */
#region Using

using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
#endregion Using

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
	/// <summary>
	/// First implementation version of a file converter
	/// Dummy converter between old (v1.0 and lower files) to new file format
	/// </summary>
	public class ConfigurationModel : LegacyOldModelBase
	{
		#region Public attributes
		/// <summary>
		/// Output path for the Save overload that takes a model; being static, it is shared by
		/// every instance.
		/// </summary>
		public static string UNITPRO_XAF = Constants.UNITY_PRO_OUTPUT_XAF;

		/// <summary>
		/// Load methods compare these strings exactly, and Save methods write them into the file.
		/// </summary>
		public const string SIZER_VERSION_3 = "03.00";
		public const string SIZER_VERSION_2 = "02.00";
		#endregion Public attributes

        #region Private data

        /// <summary>
        /// After Load this is a ConfigurationV3, or the raw ConfigurationV2 probe object in the
        /// default branch's null-version case.
        /// </summary>
        private IDataModel _conf;
        #endregion Private data

        #region Properties
        public IDataModel Conf
        {
            get { return _conf; }
            set { _conf = value; }
        }
        #endregion Properties
		#region Base implementation
		/// <summary>
		/// Reset the loaded configuration
		/// </summary>
		/// <param name="path">Configuration file full path</param>
		/// <returns>Always true in the reference implementation</returns>
		public override bool Init(string path)
		{
			// The path is ignored; only the held model is dropped.
			if (Conf != null)
			{
				Conf = null;
			}
			return true;
		}

		public override bool Load(string path)
		{
            bool loadStatus = true;
			if (Conf != null)
			{
				Conf = null;
			}
			try
			{
                ConfigurationV2 configurationModelV2 = null;
                Configuration configurationModelV1 = null;
                XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                using (XmlReader reader = XmlReader.Create(path))
                {
                    // Parse errors are swallowed, so a file that fits neither probe type still
                    // reaches the switch, with an empty version.
                    try
                    {
                        configurationModelV1 = (Configuration)serializer.Deserialize(reader);
                    }
                    catch
                    { }
                }
                // The V2 probe runs only when the V1 probe fails, so a V1 parse with a null
                // Version never tries V2.
                if (configurationModelV1 == null)
                {
                    serializer = new XmlSerializer(typeof(ConfigurationV2));
                    using (XmlReader reader = XmlReader.Create(path))
                    {
                        try
                        {
                            configurationModelV2 = (ConfigurationV2)serializer.Deserialize(reader);
                        }
                        catch
                        { }
                    }
                }
				// Yields "" when both probes failed, which falls to the default branch.
				string version = (configurationModelV1 != null ? configurationModelV1.Version : (configurationModelV2 != null ? configurationModelV2.Version : ""));
                switch (version)
                {
                    // For "02.00" the file is reloaded as ConfigurationV2 and converted to V3; a
                    // failed reload returns false with Conf left null.
                    case (SIZER_VERSION_2):
                        ConfigurationModelV2 oldModel2 = new ConfigurationModelV2();
                        loadStatus = oldModel2.Load(path);
                        if (!loadStatus)
                            return false;
                        ConfigurationModelV3 MyConfModelV2Tov3 = new ConfigurationModelV3(null);
                        _conf = MyConfModelV2Tov3.Convert_V2ToV3(oldModel2.Conf);
                        break;
                    // For "03.00" the V3 model both loads the file and resolves catalog modules,
                    // and its Conf is taken as is.
                    case (SIZER_VERSION_3):
                        ConfigurationModelV3 modelV3 = new ConfigurationModelV3(null);
                        loadStatus = modelV3.Load(path);
                        if (!loadStatus)
                            return false;
                        _conf = modelV3.Conf;
                        break;
                    default:
                        // Only a V2 probe with a null Version gets here, because a V1 success
                        // skips the V2 probe; the probe object is kept without conversion.
                        if (version == null && configurationModelV2!=null)
                        {
                           
                            _conf = configurationModelV2; // for level to level convert 
                            return true;
                            
                        }
                        else
                        {
                            // Any other version, including "" and a V1 null Version, is retried as
                            // V2. ConfigurationModelV2.Load rejects the file unless it reads as V2
                            // with version "02.00".
                            ConfigurationModelV2 oldModel = new ConfigurationModelV2();
                            loadStatus = oldModel.Load(path);
                            if (!loadStatus)
                                return false;
                            ConfigurationModelV3 MyConfModelV2Tov3b = new ConfigurationModelV3(null);
                            _conf = MyConfModelV2Tov3b.Convert_V2ToV3(oldModel.Conf);
                        }
                     break;
                }
				return true;
			}
			catch (Exception e)
			{
                // Catches failures the inner catches do not cover, such as those from
                // XmlReader.Create; the inner exception text is appended when present.
                string msg = "Unable to deserialize the XAF '" + path + "'" + " - " + e.Message;
                if (e.InnerException != null) msg += " - " + e.InnerException.Message;
                ApplicationContext.Logger.Error(msg);
				return false;
			}
		}

		public override bool Save(string path)
		{
			// Conf is cast with as, so a ConfigurationV2 kept by Load's default branch becomes
			// null and the V3 Save returns false.
			ConfigurationModelV3 configModelV3 = new ConfigurationModelV3(Conf as ConfigurationV3);
			return configModelV3.Save(path);
		}
        public bool Save(ConfigurationV3 model)
        {
            ConfigurationModelV3 configModelV3 = new ConfigurationModelV3(model);
            // Writes to the shared UNITPRO_XAF path, not to a path from the caller.
            return configModelV3.Save(UNITPRO_XAF);
        }
        
        #endregion Base implementation
    }

    #region Old toV2 model
    /// <summary>
	/// First implementation version of a file converter
	/// Dummy converter between old (v1.0 and lower files) to new file format
	/// </summary>
	public class ConfigurationModelV2 : ConfigurationModel
	{
        #region Private data

        /// <summary>
        /// Hides the base _conf; this class never sets the base Conf.
        /// </summary>
        private ConfigurationV2 _conf;
        #endregion Private data

        #region Properties
        public new ConfigurationV2 Conf
        {
            get { return _conf; }
            set { _conf = value; }
        }
        #endregion Properties

		#region Public methods
		#region Base implementation
		/// <summary>
		/// Reset the loaded configuration
		/// </summary>
		/// <param name="path">Configuration file full path</param>
		/// <returns>Always true in the reference implementation</returns>
		public override bool Init(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			return true;
		}

		public override bool Load(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			try
			{
				XmlSerializer serializer = null;
				try
				{
					// If construction fails, serializer stays null and the Deserialize call below
					// throws, which the outer catch logs before returning false.
					serializer = new XmlSerializer(typeof (ConfigurationV2));
				}
				catch
				{
				}
				using (XmlReader reader = XmlReader.Create(path))
				{
					Conf = (ConfigurationV2)serializer.Deserialize(reader);
				}
                // A null deserialize result is treated as success, with Conf left null.
                if (Conf != null)
                {
                    // A missing version is logged as version 1 and rejected; only "02.00" is
                    // accepted.
                    if (Conf.Version == null)
                    {
                        ApplicationContext.Logger.Error(string.Format("Wrong Configuration editor version cannot read file : {0} at version {1}", path, 1), false);
                        return false;
                    }
                    else if (Conf.Version != SIZER_VERSION_2)
                    {
                        ApplicationContext.Logger.Error(string.Format("Wrong Configuration editor version cannot read file : {0} at version {1}", path, Conf.Version));
                        return false;
                    }
                }
				return true;
			}
			catch (Exception ex)
			{
				ApplicationContext.Logger.Error(ex.Message);
				return false;
			}
		}

		public override bool Save(string path)
		{
			if (Conf == null)
				return false;

			try
			{
				// Stamps the version before writing, so the saved file reloads through the "02.00"
				// path.
				Conf.Version = SIZER_VERSION_2;
				XmlSerializer serializer = new XmlSerializer(typeof (ConfigurationV2));
				using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings {Indent = true}))
				{
					serializer.Serialize(writer, Conf);
				}
				return true;
			}
			catch (Exception ex)
			{
				ApplicationContext.Logger.Error(ex.Message);
				return false;
			}
		}
		#endregion Base implementation
		#endregion Public methods
	}
	#endregion Old toV2 model

	#region Old toV3 model
	/// <summary>
	/// First implementation version of a file converter
	/// Dummy converter between old (v1.0 and lower files) to new file format
	/// </summary>
	public class ConfigurationModelV3 : ConfigurationModel
	{
        #region Private data

        private ConfigurationV3 _conf;
        #endregion Private data

        #region Properties
        public new ConfigurationV3 Conf
        {
            get { return _conf; }
            set { _conf = value; }
        }
        #endregion Properties
		#region Public methods

		#region Constructors
		/// <summary>
		/// Passing null gives an empty model, as ConfigurationModel.Load does before calling Load
		/// or Convert_V2ToV3.
		/// </summary>
		public ConfigurationModelV3(ConfigurationV3 confV3)
		{
			Conf = confV3;
		}
		#endregion Constructors

		#region Base implementation
		/// <summary>
		/// Reset the loaded configuration
		/// </summary>
		/// <param name="path">Configuration file full path</param>
		/// <returns>Always true in the reference implementation</returns>
		public override bool Init(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			return true;
		}

		public override bool Load(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			try
			{
				XmlSerializer serializer = null;
				try
				{
					serializer = new XmlSerializer(typeof (ConfigurationV3));
				}
				catch
				{
				}
				using (XmlReader reader = XmlReader.Create(path))
				{
					Conf = (ConfigurationV3)serializer.Deserialize(reader);
				}
                if (Conf != null)
                {
                    if (Conf.Version == null)
                    {
                        ApplicationContext.Logger.Error(string.Format("Wrong Configuration editor version cannot read file : {0} at version {1}", path, 1));
                        return false;
                    }
                    else if (Conf.Version != SIZER_VERSION_3)
                    {
                        ApplicationContext.Logger.Error(string.Format("Wrong Configuration editor version cannot read file : {0} at version {1}", path, Conf.Version));
                        return false;
                    }
                }
                // Catalog modules are resolved only after the version has been accepted.
                UpdateModulesAfterLoad();
				return true;
			}
			catch (Exception ex)
			{
				ApplicationContext.Logger.Error(ex.Message);
				return false;
			}
		}

		public override bool Save(string path)
		{
            if (Conf == null)
                return false;

            try
            {
                // Stamps "03.00", so the file reloads through ConfigurationModel.Load's V3 branch.
                Conf.Version = SIZER_VERSION_3;
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationV3));
                using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
                {
                    serializer.Serialize(writer, Conf);
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Error(ex.Message);
                return false;
            }
		}
        #endregion Base implementation

		/// <summary>
		/// Ignores this instance's Conf, and the converter's unmanaged flag is discarded.
		/// </summary>
		public ConfigurationV3 Convert_V2ToV3(ConfigurationV2 confV2)
		{
			bool wasUnmanaged = false;
			return ConfigurationConverterV3.Convert_AutoConfigurationLoadedFile_V2ToV3(confV2, ref wasUnmanaged);
		}

		#endregion Public methods

		#region Private methods
		private void UpdateModulesAfterLoad()
		{
            // Only the first bus named BusDistributed is walked, so modules on other buses keep a
            // null Module; null island, segment and module collections are skipped.
            IConfBus distributedBus = Conf.Bus.FirstOrDefault(b => b.Name.Equals(DISTRIBUTED_BUS_NAME));
            if (distributedBus != null && distributedBus.Island != null)
            {
                foreach (IConfIsland island in distributedBus.Island)
                {
                    if (island.Segment != null)
                    {
                        foreach (IConfSegment segment in island.Segment)
                        {
                            if (segment.Module != null)
                            {
                                foreach (IConfSTBModule module in segment.Module)
                                {
                                    // Modules that already carry a Module keep it; the others are
                                    // looked up by Ref in the PAC catalog.
                                    if (module.Module == null)
                                    {
                                        module.Module = MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation.GenericCatalog.GetProductFromReference<MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module.ISTBModule>(module.Ref, typeof(MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation.PACCatalog));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
		}

        /// <summary>
        /// Matched exactly and case-sensitively by UpdateModulesAfterLoad.
        /// </summary>
        private const string DISTRIBUTED_BUS_NAME = "BusDistributed";
        
		#endregion Private methods
	}
	#endregion Old toV3 model
}
