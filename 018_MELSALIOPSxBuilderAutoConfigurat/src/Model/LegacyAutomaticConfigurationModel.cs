/*
 * Turns legacy auto-configuration data into product catalog objects. GetIModuleFrom builds a
 * catalog module from a legacy Module, and GetIChannelCountFrom wraps that module in a channel
 * package with a quantity. The translator copies the version and CPU reference of a V3
 * configuration into a new control unit model. All conversions are static, so they need no
 * instance, though GetInstance still hands out one shared object.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;

using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    public class LegacyAutomaticConfigurationModel
    {
        /// <summary>
        /// Holds the object returned by GetInstance; it stays null until the first call.
        /// </summary>
        private static LegacyAutomaticConfigurationModel _instance;

        /// <summary>
        /// Private, so the only way to get an instance is GetInstance.
        /// </summary>
        private LegacyAutomaticConfigurationModel()
        {}

        public static IModule GetIModuleFrom(Module module)
        {
            // Only the legacy reference is carried over; the description is a fixed placeholder
            // rather than catalog data.
            IModule newModule = new MELSALIO.PSxBuilder.ProductCatalog.Product.Module.Module();
            newModule.Reference = module.Ref;
            newModule.ShortDescription = "<Unknown module>";

            return newModule;
        }

        public static IChannelPackage GetIChannelCountFrom(Module module)
        {
            // The package quantity is the legacy module's Value, e.g. a module with Value 8 gives
            // a package of 8 of that module.
            ChannelPackage package = new ChannelPackage();

            package.Object = GetIModuleFrom(module);
            package.Quantity = module.Value;

            return package;
        }

        public static List<ISegmentField<IProductPackage>> GetDistributedChannelCountSegmentListFrom(IEnumerable<Segment> segments)
        {
            throw new NotImplementedException("Rework");
        }

        public static List<ISegmentField<IProductPackage>> GetCableLengthSegmentListFrom(IEnumerable<Segment> segments)
        {
            throw new NotImplementedException("Rework");
        }

        #region Translator

        public static MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.ControlUnitConfigurationModel TranslateAutoConfigurationV3ToControlUnit(AutoConfigurationV3 configuration)
        {
            MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.ControlUnitConfigurationModel controlUnit = new MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.ControlUnitConfigurationModel(false);

            controlUnit.Version = configuration.Version;
            // Reads configuration.CPU directly, so both the configuration and its CPU must be
            // non-null.
            controlUnit.CPUReference = configuration.CPU.Reference;

            foreach (Area area in configuration.AreaDefinition.Area)
            {
                throw new NotImplementedException("THE - Code to be removed ?");
            }

            return controlUnit;
        }

        #endregion

        #region Singleton Pattern

        public static LegacyAutomaticConfigurationModel GetInstance()
        {
            // Created on the first call; every later call returns that same object.
            if (_instance == null)
            {
                _instance = new LegacyAutomaticConfigurationModel();
            }

            return _instance;
        }

        #endregion
    }
}
