/*
 * Reads and writes configuration files in the version 2 format, keeping the result in its own
 * ConfigurationV2 Conf property, which hides the IDataModel property of the base class. Load
 * accepts a file only when its Version is "02.00", and Save stamps that version before writing.
 */
using System;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using System.Xml.Serialization;
using System.Xml;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
    public class ConfigurationModelV2 : ConfigurationModel
    {
      
        #region Properties
        public ConfigurationV2 Conf { get; set; }
        #endregion

      
        #region IPlcBuilderModel Members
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
                XmlSerializer serializer = null;

                // A failure to build the serializer is ignored here; the Deserialize call below
                // then throws, and the outer catch logs it and returns false.
                try
                {
                    serializer = new XmlSerializer(typeof(ConfigurationV2));
                }
                catch { }

                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
                {
                    Conf = (ConfigurationV2)serializer.Deserialize(reader);
                }

                // A null result skips the version checks and still returns true.
                if (Conf != null)
                {
                    // A missing Version is logged as version 1 and rejected, so files without a
                    // version have to be handled by the caller.
                    if (Conf.Version == null)
                    {
                        ApplicationContext.Logger.Error(
                            String.Format("Wrong Configuration editor version cannot read file : {0} at version {1}",
                                          path,
                                          1),false);
                        return false;
                    }
                    else if (Conf.Version != "02.00")
                    {
                        ApplicationContext.Logger.Error(
                            String.Format("Wrong Configuration editor version cannot read file : {0} at version {1}",
                                          path,
                                          Conf.Version));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                ApplicationContext.Logger.Error(exc.Message);
            }

            return false;
        }
        public override bool Save(string path)
        {
            if (Conf == null)
                return false;

            try
            {
                // Overwrites any version on the object so the written file reads back through this
                // class's Load.
                Conf.Version = "02.00";
                
                XmlSerializer serializerxml = new XmlSerializer(typeof(ConfigurationV2));
                // Indent makes the output readable; XmlWriter.Create replaces an existing file at
                // path.
                using (XmlWriter w = XmlTextWriter.Create(path, new XmlWriterSettings { Indent = true }))
                {
                    serializerxml.Serialize(w, Conf);
                };

                return true;
            }
            catch (Exception exc)
            {
                ApplicationContext.Logger.Error(exc.Message);
            }
            return false;
        }

        #endregion

    }
}
