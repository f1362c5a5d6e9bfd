/*
 * Reads and writes configuration XML files in two formats, "02.00" and "03.00".
 * ConfigurationModel.Load first probes the file as Configuration and then as ConfigurationV2 to
 * learn its Version. It hands "03.00" files to ConfigurationModelV3, and every other version to
 * ConfigurationModelV2 followed by a V2-to-V3 conversion. Each subclass declares its own typed
 * Conf that hides the base one, so base and subclass properties hold separate values and a caller
 * sees the one matching the variable's static type. Saving goes through ConfigurationModelV3,
 * which stamps the current version onto the model before writing.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	using MELSALIO.PSxBuilder.AppConverter.V1.Resources;
	using System;
	using System.Linq;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
	using V1.Interface.Plant.Legacy;
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
	using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses;
	using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
	using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

	public class ConfigurationModel : LegacyModelBase
	{
		/// <summary>
		/// File path that Save(ConfigurationV3) writes to.
		/// </summary>
		public static string UNITPRO_XAF = Constants.UNITY_PRO_OUTPUT_XAF;

		/// <summary>
		/// SIZER_CURRENT_VERSION and SIZER_VERSION_3 are both "03.00". ConfigurationModelV3 checks
		/// and writes SIZER_CURRENT_VERSION, while the switch in Load matches SIZER_VERSION_3, so
		/// the two must be kept in step.
		/// </summary>
		public const string SIZER_CURRENT_VERSION = "03.00";
		public const string SIZER_VERSION_3 = "03.00";
		public const string SIZER_VERSION_2 = "02.00";


		private IDataModel _AutoConfigurationLoadedFile;
		public IDataModel Conf { get { return _AutoConfigurationLoadedFile; } set { _AutoConfigurationLoadedFile = value; } }
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ConfigurationModel()
		{
		}

		/// <summary>
		/// Only drops the loaded model; path is not used.
		/// </summary>
		public override bool Init(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			return true;
		}

		/// <summary>
		/// Load and convert a configuration file from V2 to Current
		/// </summary>
		/// <param name="path">path of the file to convert</param>
		/// <returns>False if the convertion failed</returns>
		public override bool Load(string path)
		{
			bool result = true;
			// Cleared first so that a failed load leaves Conf null rather than still holding the
			// previous file's model.
			if (Conf != null)
			{
				Conf = null;
			}
			try
			{
				// Each probe swallows its own deserialization error, so a file that matches
				// neither type leaves both variables null and Version empty.
				Configuration confV3 = null;
				ConfigurationV2 confV2 = null;
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(Configuration));
				using (XmlReader xmlReader = XmlReader.Create(path))
				{
					try
					{
						confV3 = (Configuration)xmlSerializer.Deserialize(xmlReader);
					}
					catch
					{

					}
				}
				if (confV3 == null)
				{
					xmlSerializer = new XmlSerializer(typeof(ConfigurationV2));
					using (XmlReader xmlReader = XmlReader.Create(path))
					{
						try
						{
							confV2 = (ConfigurationV2)xmlSerializer.Deserialize(xmlReader);
						}
						catch
						{
						}
					}
				}


				// Example: a "03.00" file read as Configuration gives "03.00"; a file readable
				// only as ConfigurationV2 gives that file's Version; an unreadable file gives "",
				// which falls to the default branch.
				string Version = confV3 != null ? confV3.Version : (confV2 != null ? confV2.Version : "");
				// A V2-shaped file with no Version attribute is used as is, with no conversion, so
				// Conf then holds a ConfigurationV2. This path also bypasses
				// ConfigurationModelV2.Load, which would reject the missing version.
				if (Version == null && confV2 != null)
				{
					Conf = confV2;
					return true;
				}

				switch (Version)
				{
					// Any version other than "03.00", including "", is treated as version 2. The
					// file is read again through ConfigurationModelV2, which rejects anything that
					// is not "02.00", and the result is then converted.
					case SIZER_VERSION_2:
					default:
						{
							ConfigurationModelV2 configurationModel = new ConfigurationModelV2();
							if (!(result = configurationModel.Load(path)))
								return false;
							// Built without a model; it is used only for its conversion method.
							ConfigurationModelV3 lCMV3 = new ConfigurationModelV3(null);
							Conf = lCMV3.Convert_V2ToV3(configurationModel.Conf);
							if (Conf == null)
								return false;
							break;
						}
					case SIZER_VERSION_3:
						{
							// The file is read a second time as ConfigurationV3, and that load
							// also resolves catalog modules.
							ConfigurationModelV3 configurationModel = new ConfigurationModelV3(null);
							if (!(result = configurationModel.Load(path)))
								return false;

							Conf = configurationModel.Conf;
							break;
						}
				}

				return true;
			}

			catch (Exception ex)
			{
				// Reached for exceptions outside the nested loads' own handling, for example
				// XmlReader.Create on a missing file or a failure inside the conversion; the inner
				// exception message is appended when there is one.
				string msg = "Unable to deserialize the XAF '" + path + "' - " + ex.Message;
				if (ex.InnerException != null) msg += " - " + ex.InnerException.Message;
				ApplicationContext.Logger.Error(msg);
			}
			return false;
		}

		public override bool Save(string path)
		{
			// Conf as ConfigurationV3 yields null when Conf holds a ConfigurationV2 or nothing,
			// and ConfigurationModelV3.Save then returns false without writing.
			ConfigurationModelV3 configurationModel = new ConfigurationModelV3(Conf as ConfigurationV3);
			return configurationModel.Save(path);
		}

		/// <summary>
		/// Save the Configuration model
		/// </summary>
		/// <param name="model">configuration to save</param>
		/// <returns></returns>
		public bool Save(ConfigurationV3 model)
		{
			// Ignores Conf and writes the given model to UNITPRO_XAF.
			ConfigurationModelV3 configurationModel = new ConfigurationModelV3(model);
			return configurationModel.Save(UNITPRO_XAF);
		}
	}

	/// <summary>
	/// Configuration the version 2 of the configuration.
	/// </summary>
	public class ConfigurationModelV2 : ConfigurationModel
	{
		/// <summary>
		/// Hides ConfigurationModel.Conf; code that holds this object typed as ConfigurationModel
		/// sees the base property, which this class never sets.
		/// </summary>
		private ConfigurationV2 _AutoConfigurationLoadedFile;
		public ConfigurationV2 Conf { get { return _AutoConfigurationLoadedFile; } set { _AutoConfigurationLoadedFile = value; } }

		public override bool Init(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			return true;
		}

		/// <summary>
		/// Load the configuration from file path
		/// </summary>
		/// <param name="path">path of the file to load</param>
		/// <returns>Configuration</returns>
		public override bool Load(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			try
			{
				XmlSerializer xmlSerializer = null;
				try
				{
					xmlSerializer = new XmlSerializer(typeof(ConfigurationV2));
				}
				catch
				{

				}
				using (XmlReader xmlReader = XmlReader.Create(path))
				{
					Conf = (ConfigurationV2)xmlSerializer.Deserialize(xmlReader);
				}
				// Only "02.00" is accepted. A missing Version is logged as version 1, and any
				// other value is logged as that value; either way the load fails with Conf still
				// set to the rejected model.
				if (Conf != null)
				{
					if (Conf.Version == null)
					{
						ApplicationContext.Logger.Error("Wrong Configuration editor version cannot read file : " + path + " at version " + 1, false);
						return false;
					}
					if (Conf.Version != SIZER_VERSION_2)
					{
						ApplicationContext.Logger.Error("Wrong Configuration editor version cannot read file : " + path + " at version " + Conf.Version);
						return false;
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				ApplicationContext.Logger.Error(ex.Message);
			}
			return false;
		}

		/// <summary>
		/// Save Configuraion to path
		/// </summary>
		/// <param name="path">path of the file to save</param>
		/// <returns></returns>
		public override bool Save(string path)
		{
			if (Conf != null)
			{
				try
				{
					// The version is stamped onto the model itself, so the in-memory Conf also
					// reads "02.00" afterwards.
					Conf.Version = SIZER_VERSION_2;
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConfigurationV2));
					using (XmlWriter xmlWriter = XmlWriter.Create(path, new XmlWriterSettings() { Indent = true }))
					{
						xmlSerializer.Serialize(xmlWriter, Conf);
					}
					return true;
				}
				catch (Exception ex)
				{
					ApplicationContext.Logger.Error(ex.Message);
				}
			}
			return false;
		}
	}

	/// <summary>
	///	Configuration the version 3 of the configuration.
	/// </summary>
	public class ConfigurationModelV3 : ConfigurationModel
	{
		/// <summary>
		/// Name of the one bus whose modules UpdateModulesAfterLoad resolves against the catalog.
		/// </summary>
		private const string DISTRIBUTED_BUS_NAME = "BusDistributed";
		public ConfigurationV3 Conf { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="confV3">Configuration to Load into it</param>
		public ConfigurationModelV3(ConfigurationV3 confV3)
		{
			// Accepts null, as the calls in ConfigurationModel pass; Save then returns false.
			Conf = confV3;
		}

		public override bool Init(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			return true;
		}

		/// <summary>
		/// Load the configuration from file path
		/// </summary>
		/// <param name="path">path of the file to load</param>
		/// <returns>Configuration</returns>
		public override bool Load(string path)
		{
			if (Conf != null)
			{
				Conf = null;
			}
			try
			{
				XmlSerializer xmlSerializer = null;
				try
				{
					xmlSerializer = new XmlSerializer(typeof(ConfigurationV3));
				}
				catch
				{

				}

				using (XmlReader xmlReader = XmlReader.Create(path))
				{
					Conf = (ConfigurationV3)xmlSerializer.Deserialize(xmlReader);
				}
				if (Conf != null)
				{
					if (Conf.Version == null)
					{
						ApplicationContext.Logger.Error("Wrong Configuration editor version cannot read file : " + path + " at version " + 1);
						return false;
					}
					// Only "03.00" passes. A rejected file still leaves Conf set, and module
					// resolution below is skipped.
					if (Conf.Version != SIZER_CURRENT_VERSION)
					{
						ApplicationContext.Logger.Error("Wrong Configuration editor version cannot read file : " + path + " at version " + Conf.Version);
						return false;
					}
				}

				// Needed because Conf_STB_Module.Module is XmlIgnore and arrives null, so it has
				// to be rebuilt from each module's Ref.
				UpdateModulesAfterLoad();

				return true;
			}
			catch (Exception ex)
			{
				ApplicationContext.Logger.Error(ex.Message);
			}
			return false;
		}

		/// <summary>
		/// Save Configuraion to path
		/// </summary>
		/// <param name="path">path of the file to save</param>
		/// <returns></returns>
		public override bool Save(string path)
		{
			if (Conf != null)
			{
				try
				{
					// Stamped onto the model itself, so the caller's object reads "03.00" after a
					// successful save.
					Conf.Version = SIZER_CURRENT_VERSION;
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConfigurationV3));
					using (XmlWriter xmlWriter = XmlWriter.Create(path, new XmlWriterSettings() { Indent = true }))
					{
						xmlSerializer.Serialize(xmlWriter, Conf);
					}
					return true;
				}
				catch (Exception ex)
				{
					ApplicationContext.Logger.Error(ex.Message);
				}
			}
			return false;
		}

		/// <summary>
		/// Convert a Configuration from V2 to Current
		/// </summary>
		/// <param name="confV2">configuration to Convert</param>
		/// <returns></returns>
		public ConfigurationV3 Convert_V2ToV3(ConfigurationV2 confV2)
		{
			// The change flag filled in by the converter is not passed back to callers.
			bool bCfgHasChanged = false;
			return ConfigurationConverterV3.Convert_AutoConfigurationLoadedFile_V2ToV3(confV2, ref bCfgHasChanged);
		}

		private void UpdateModulesAfterLoad()
		{
			// Only the first bus named BusDistributed is walked, so modules on any other bus keep
			// a null Module. Conf.Bus must be non-null here.
			IConfBus Bus = Conf.Bus.FirstOrDefault(b => b.Name.Equals(DISTRIBUTED_BUS_NAME));
			if (Bus != null && Bus.Island != null)
			{
				foreach (IConfIsland confIsland in Bus.Island)
				{
					if (confIsland.Segment != null)
					{
						foreach (IConfSegment confSegment in confIsland.Segment)
						{
							if (confSegment.Module != null)
							{
								foreach (IConfSTBModule module in confSegment.Module)
								{
									// Modules that already have a product are left untouched; the
									// rest are looked up by Ref in the "PACCatalog" catalog.
									if (module.Module == null)
									{
										module.Module = CatalogHelper.GetProductFromReference<ISTBModule>(module.Ref, "PACCatalog", false);

									}
								}
							}
						}
					}
				}
			}
		}
	}
}
