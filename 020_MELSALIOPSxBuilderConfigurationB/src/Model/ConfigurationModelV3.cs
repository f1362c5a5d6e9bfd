/*
 * Reads and writes configuration files in the version 3 format, holding them in a ConfigurationV3
 * Conf that can be passed in through the constructor. Load accepts only Version "03.00" and then
 * fills in missing module products on the distributed bus from the PAC catalog, looking each one
 * up by its Ref. Save stamps "03.00" and writes indented XML. Convert_V2ToV3 exposes the V2 to V3
 * conversion that ConfigurationModel uses.
 */
using System;
using System.Linq;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using System.Xml.Serialization;
using System.Xml;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
    public class ConfigurationModelV3 : ConfigurationModel
    {
        /// <summary>
        /// Name of the bus whose modules are completed from the catalog after loading; Equals
        /// compares it case-sensitively.
        /// </summary>
        private const string DISTRIBUTED_BUS_NAME = "BusDistributed";

        #region Properties
        public ConfigurationV3 Conf { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Null is accepted; ConfigurationModel passes null when it needs only Load or the
        /// converter.
        /// </summary>
        public ConfigurationModelV3(ConfigurationV3 confV3)
        {
            Conf = confV3;
        }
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

                try
                {
                    // Construction errors are swallowed; a null serializer then throws on
                    // Deserialize and the outer catch returns false.
                    serializer = new XmlSerializer(typeof(ConfigurationV3));
                }
                catch { }

                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
                {
                    Conf = (ConfigurationV3)serializer.Deserialize(reader);
                }

                if (Conf != null)
                {
                    // Same rule as the V2 model but for "03.00": a missing Version is logged as
                    // version 1, any other value is logged as is, and both return false before the
                    // catalog update runs.
                    if (Conf.Version == null)
                    {
                        ApplicationContext.Logger.Error(
                            String.Format("Wrong Configuration editor version cannot read file : {0} at version {1}",
                                          path,
                                          1));
                        return false;
                    }
                    else if (Conf.Version != "03.00")
                    {
                        ApplicationContext.Logger.Error(
                            String.Format("Wrong Configuration editor version cannot read file : {0} at version {1}",
                                          path,
                                          Conf.Version));
                        return false;
                    }
                }

                // Runs only after the version checks pass; an exception from it, such as a failed
                // catalog lookup, is logged by the outer catch and makes the load return false.
                UpdateModulesAfterLoad();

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
                // Forced so that a model converted from V2 is written as V3 and reloads through
                // this class.
                Conf.Version = "03.00";
                
                XmlSerializer serializerxml = new XmlSerializer(typeof(ConfigurationV3));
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

        /// <summary>
        /// Callers learn of failure only through a null return, which ConfigurationModel.Load
        /// checks.
        /// </summary>
        public ConfigurationV3 Convert_V2ToV3(ConfigurationV2 confV2)
        {
            bool succeeded = false;
            // The converter may set succeeded, but its value is discarded here.
            return ConfigurationConverterV3.Convert_AutoConfigurationLoadedFile_V2ToV3(confV2, ref succeeded);
        }

		/// <summary>
		/// Update P2 distributed module in agreement with the catalog
		/// </summary>
        private void UpdateModulesAfterLoad()
        {

            // Only the first bus with this name is updated; if Conf.Bus has none, nothing changes.
            IConfBus bus = Conf.Bus.FirstOrDefault(b => b.Name.Equals(DISTRIBUTED_BUS_NAME));

            if (bus != null && bus.Island != null)
			{
                foreach (IConfIsland island in bus.Island)
                {
                    if (island.Segment != null)
                    {
                        foreach (IConfSegment segment in island.Segment)
                        {
                            if (segment.Module != null)
                            {
                                foreach (IConfSTBModule piModule in segment.Module)
                                {
                                    // Only modules with no product object are looked up, using
                                    // their Ref as the catalog reference; modules that already
                                    // hold one are left as they are.
                                    if (piModule.Module == null)
                                    {
                                        PACCatalog paCatalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

                                        piModule.Module = paCatalog.GetProductFromReference<ISTBModule>(piModule.Ref);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

    }
}
