/*
 * Holds per-area and per-bus tallies for a configuration, along with two CPU module references and
 * a power consumption value. The constructor creates every dictionary, gets the PAC catalog from
 * CatalogManager.Instance and seeds ten of the string-keyed count maps with a zero entry per area
 * meta model name. It also seeds NetworkBusCounts with zero for every BusTypeEnum value.
 * DevicesCount, ModuleCounts and AreaStatistics start empty. Every property has a public setter,
 * so callers can replace any map after construction.
 */
using System.Collections.Generic;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
    public class ConfigurationStatistics : IConfigurationStatistics
    {
        /// <summary>
        /// Built with the ordinary constructor when the type is initialised, so it also reads the
        /// catalog. Empty returns this single object from every instance.
        /// </summary>
        private static IConfigurationStatistics _EmptyConfigurationStatistics = new ConfigurationStatistics();

        public IConfigurationStatistics Empty
        {
            get{ return _EmptyConfigurationStatistics; }
        }

        public IMXXModule ConfiguredCPU { get; set; }
        public IMXXModule CPU { get; set; }
        public Dictionary<string, int> DigitalInputCounts { get; set; }
        public Dictionary<string, int> AnalogInputCounts { get; set; }
        public Dictionary<string, int> DigitalOutputCounts { get; set; }
        public Dictionary<string, int> AnalogOutputCounts { get; set; }
        public Dictionary<string, int> ConfiguredExpertModuleCounts { get; set; }
        public Dictionary<string, int> ConfiguredCommunicationModuleCounts { get; set; }
        public Dictionary<string, int> ConfiguredDigitalInputCounts { get; set; }
        public Dictionary<string, int> ConfiguredAnalogInputCounts { get; set; }
        public Dictionary<string, int> ConfiguredDigitalOutputCounts { get; set; }
        public Dictionary<string, int> ConfiguredAnalogOutputCounts { get; set; }
        public Dictionary<string, int> DevicesCount { get; set; }
        public Dictionary<BusTypeEnum, int> NetworkBusCounts { get; set; }
        public Dictionary<string, int> ModuleCounts { get; set; }
        public Dictionary<int, IAreaStatistics> AreaStatistics { get; set; } 
        public double PowerConsumption { get; set; }

        public ConfigurationStatistics()
        {
            DigitalInputCounts = new Dictionary<string, int>();
            ConfiguredDigitalInputCounts = new Dictionary<string, int>();
            AnalogInputCounts = new Dictionary<string, int>();
            ConfiguredAnalogInputCounts = new Dictionary<string, int>();   
            DigitalOutputCounts = new Dictionary<string, int>();
            ConfiguredDigitalOutputCounts = new Dictionary<string, int>();
            AnalogOutputCounts = new Dictionary<string, int>();
            ConfiguredAnalogOutputCounts = new Dictionary<string, int>();
            ConfiguredExpertModuleCounts = new Dictionary<string, int>();
            ConfiguredCommunicationModuleCounts = new Dictionary<string, int>();
            DevicesCount = new Dictionary<string, int>();
            NetworkBusCounts = new Dictionary<BusTypeEnum, int>();
            ModuleCounts =  new Dictionary<string, int>();
            AreaStatistics = new Dictionary<int, IAreaStatistics>();

            var cat = CatalogManager.Instance.GetCatalog<PACCatalog>();
            var areaMetaModels = cat.GetAreaMetaModels();

            foreach (var areaMetaModel in areaMetaModels)
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so two area meta
                // models sharing a Name stop construction. With areas "A" and "B", each of the ten
                // maps becomes {"A": 0, "B": 0}.
                DigitalInputCounts.Add(areaMetaModel.Name, 0);
                ConfiguredDigitalInputCounts.Add(areaMetaModel.Name, 0);
                AnalogInputCounts.Add(areaMetaModel.Name, 0);
                ConfiguredAnalogInputCounts.Add(areaMetaModel.Name, 0);   
                DigitalOutputCounts.Add(areaMetaModel.Name, 0);
                ConfiguredDigitalOutputCounts.Add(areaMetaModel.Name, 0);
                AnalogOutputCounts.Add(areaMetaModel.Name, 0);
                ConfiguredAnalogOutputCounts.Add(areaMetaModel.Name, 0);
                ConfiguredExpertModuleCounts.Add(areaMetaModel.Name, 0);
                ConfiguredCommunicationModuleCounts.Add(areaMetaModel.Name, 0);
            }

            // Every defined BusTypeEnum value gets a zero entry, so indexing NetworkBusCounts with
            // any defined bus type finds a key.
            var busTypes = System.Enum.GetValues(typeof (BusTypeEnum));

            foreach (BusTypeEnum busType in busTypes)
            {
                NetworkBusCounts.Add(busType, 0);
            }
        }

    }
}
