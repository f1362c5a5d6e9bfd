/*
 * Loads a configuration file whose format version is not known in advance, turning it into a
 * version 3 model, and saves that model back out. Load first deserializes the file as
 * Configuration and, if that fails, as ConfigurationV2, only to read its Version string. It then
 * reads the file again through ConfigurationModelV2 or ConfigurationModelV3 and converts V2
 * results with the V3 model's converter. The result is left in Conf, which Save hands to a
 * ConfigurationModelV3 for writing.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
	public class ConfigurationModel : MELSALIO.Common.Utilities.LegacyOldModelBase
	{
		/// <summary>
		/// Fixed output path used by the Save overload that takes a model directly.
		/// </summary>
		public static string UNITPRO_XAF = Constants.UNITY_PRO_OUTPUT_XAF;

        #region Properties
        public IDataModel Conf { get; set; }
        #endregion

		#region Constructors

		public ConfigurationModel()
		{
		}

        #endregion

        #region IPlcBuilderModel Members
        /// <summary>
        /// Only clears Conf; path is ignored and the result is always true.
        /// </summary>
        public override bool Init(string path)
        {
            if (Conf != null)
                Conf = null;

            return true;
        }

        public override bool Load(string path)
        {
            if (Conf != null)
                Conf = null;

            try
            {
                ConfigurationV2 confv2 = null;            
                Configuration confv3 = null;


                XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
                {
                    try
                    {
                        // Errors are swallowed so a file not matching the Configuration schema
                        // leaves confv3 null and falls through to the V2 attempt.
                        confv3 = (DataModel.Configuration)serializer.Deserialize(reader);
                    }
                    catch
                    { }
                }

                if (confv3 == null)
                {

                    serializer = new XmlSerializer(typeof(ConfigurationV2));
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
                    {
                        try
                        {
                            confv2 = (DataModel.ConfigurationV2)serializer.Deserialize(reader);
                        }
                        catch
                        { }
                    }
                }


                // Stays empty when neither attempt succeeds, so the switch takes the default
                // branch and the V2 model's Load reports the failure.
                string version = "";
                if (confv3 != null)
                    version = confv3.Version;
                else if (confv2 != null)
                    version = confv2.Version;

				// A V2 document with no Version is kept unconverted, because
				// ConfigurationModelV2.Load rejects a null version.
				if (version == null && confv2 != null)
				{
					//old hand written xml
					Conf = confv2;
					return true;
				}

                switch(version)
                {
                    // Any version other than "03.00", including "", is read again as V2 and
                    // converted; a null conversion result fails the load.
                    default:
                    case "02.00":
                        {
                            ConfigurationModelV2 modelV2 = new ConfigurationModelV2();
                            if (!modelV2.Load(path))
                                return false;

							ConfigurationModelV3 modelV3 = new ConfigurationModelV3(null);
							Conf = modelV3.Convert_V2ToV3(modelV2.Conf);
							if (Conf == null)
								return false;
                        }
                        break;
                    case "03.00":
                        {
                            ConfigurationModelV3 modelV3 = new ConfigurationModelV3(null);
                            if (!modelV3.Load(path))
                                return false;

                            Conf = modelV3.Conf;
                        }
                        break;
                }
                return true;
            }
            catch (Exception exc)
            {
				// Reached for failures outside the two attempts, such as the reader failing to
				// open path.
				string loggerMsg = String.Format("Unable to deserialize the XAF '{0}' - {1}", path, exc.Message);
				if (exc.InnerException != null)
					loggerMsg += " - " + exc.InnerException.Message;

				ApplicationContext.Logger.Error(loggerMsg);
            }

            return false;
        }
        public override bool Save(string path)
        {
            // If Conf holds a raw ConfigurationV2 from the no-version branch, the as-cast gives
            // null and the V3 save returns false without writing.
            ConfigurationModelV3 modelV3 = new ConfigurationModelV3(Conf as ConfigurationV3);
            return modelV3.Save(path);
        }
      
        public bool Save(ConfigurationV3 model)
        {
           
            ConfigurationModelV3 modelV3 = new ConfigurationModelV3(model);
            return modelV3.Save(UNITPRO_XAF);
        }
        #endregion


    }
}
