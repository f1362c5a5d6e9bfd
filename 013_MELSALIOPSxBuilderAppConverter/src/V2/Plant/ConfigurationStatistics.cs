/*
 * Holds configuration counters: input and output point counts, expert and communication module
 * counts keyed by area name, counts keyed by bus type, plus the CPU modules, area statistics and
 * power consumption. The constructor creates every map. It reads area definitions from the PAC
 * catalog and seeds ten of the maps with a zero per area name. It also seeds the bus map with a
 * zero for each BusTypeEnum value. Every property has a public setter, so callers update the
 * counts or replace whole maps after construction, and Empty exposes one static instance built by
 * the same constructor.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Plant
{
    public class ConfigurationStatistics : IConfigurationStatistics
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationStatistics()
        {
            // Only the ten area-keyed maps get seeded entries in the loop below; DevicesCount,
            // ModuleCounts and AreaStatistics are created empty and stay empty until callers fill
            // them.
            this.DigitalInputCounts = new Dictionary<String, Int32>();
            this.ConfiguredDigitalInputCounts = new Dictionary<String, Int32>();
            this.AnalogInputCounts = new Dictionary<String, Int32>();
            this.ConfiguredAnalogInputCounts = new Dictionary<String, Int32>();
            this.DigitalOutputCounts = new Dictionary<String, Int32>();
            this.ConfiguredDigitalOutputCounts = new Dictionary<String, Int32>();
            this.AnalogOutputCounts = new Dictionary<String, Int32>();
            this.ConfiguredAnalogOutputCounts = new Dictionary<String, Int32>();
            this.ConfiguredExpertModuleCounts = new Dictionary<String, Int32>();
            this.ConfiguredCommunicationModuleCounts = new Dictionary<String, Int32>();
            this.DevicesCount = new Dictionary<String, Int32>();
            this.NetworkBusCounts = new Dictionary<BusTypeEnum, Int32>();
            this.ModuleCounts = new Dictionary<String, Int32>();
            this.AreaStatistics = new Dictionary<Int32, IAreaStatistics>();
                        // Area names come from the PAC catalog held by CatalogManager.Instance, so
                        // that catalog must be reachable whenever an instance is built, including
                        // the static instance behind Empty.
                        Catalog.Implementation.PACCatalog pacCatalog = Catalog.CatalogManager.Instance.GetCatalog<Catalog.Implementation.PACCatalog>();
            IEnumerable<AutoConfiguration.MetaModel.AreaMetaModel> areas = pacCatalog.GetAreaMetaModels();

            foreach (AutoConfiguration.MetaModel.AreaMetaModel area in areas)
            {
                // Dictionary.Add throws ArgumentException on a duplicate key, so two catalog areas
                // with the same Name make the constructor fail. For example, areas "A" and "B"
                // give each of these ten maps two keys, each with the value 0.
                this.DigitalInputCounts.Add(area.Name, 0);
                this.ConfiguredDigitalInputCounts.Add(area.Name, 0);
                this.AnalogInputCounts.Add(area.Name, 0);
                this.ConfiguredAnalogInputCounts.Add(area.Name, 0);
                this.DigitalOutputCounts.Add(area.Name, 0);
                this.ConfiguredDigitalOutputCounts.Add(area.Name, 0);
                this.AnalogOutputCounts.Add(area.Name, 0);
                this.ConfiguredAnalogOutputCounts.Add(area.Name, 0);
                this.ConfiguredExpertModuleCounts.Add(area.Name, 0);
                this.ConfiguredCommunicationModuleCounts.Add(area.Name, 0);
            }

            // Seeding every BusTypeEnum value with zero lets callers read or increment the count
            // for any defined bus type without first adding the key.
            Array busTypes = Enum.GetValues(typeof(BusTypeEnum));
            foreach (Object busType in busTypes)
            {
                this.NetworkBusCounts.Add((BusTypeEnum) busType, 0);   
            }
        }
        #endregion Constructor

        /// <summary>
        /// Returns a single static instance shared by all callers; its maps and settable properties
        /// can be changed, and any change made through it is seen by every other caller of Empty.
        /// </summary>
        public IConfigurationStatistics Empty
        {
            get { return _EmptyConfigurationStatistics; }
        }

        /// <summary>
        /// Left null by the constructor, as is CPU below, until a caller assigns a module.
        /// </summary>
        public IMXXModule ConfiguredCPU
        {
            get; set;
        }
        
        public IMXXModule CPU
        {
            get; set;
        }

        public Dictionary<String, Int32>  DigitalInputCounts
        {
            get; set;
        }

        public Dictionary<String, Int32> AnalogInputCounts
        {
            get; set;
        }
        
        public Dictionary<String, Int32> DigitalOutputCounts
        {
            get; set;
        }

        public Dictionary<String, Int32> AnalogOutputCounts
        {
            get; set;
        }
        
        public Dictionary<String, Int32> ConfiguredExpertModuleCounts
        {
            get; set;
        }

        public Dictionary<String, Int32> ConfiguredCommunicationModuleCounts
        {
            get; set;
        }
        
        public Dictionary<String, Int32> ConfiguredDigitalInputCounts
        {
            get; set;
        }

        public Dictionary<String, Int32> ConfiguredAnalogInputCounts
        {
            get; set;
        }

        public Dictionary<String, Int32> ConfiguredDigitalOutputCounts
        {
            get; set;
        }

        public Dictionary<String, Int32> ConfiguredAnalogOutputCounts
        {
            get; set;
        }

        public Dictionary<String, Int32> DevicesCount
        {
            get; set;
        }

        public Dictionary<BusTypeEnum, Int32> NetworkBusCounts
        {
            get; set;
        }
        
        public Dictionary<String, Int32> ModuleCounts
        {
            get; set;
        }
        
        public Dictionary<Int32, IAreaStatistics> AreaStatistics
        {
            get; set;
        }

        /// <summary>
        /// Starts at 0.0 because the constructor never sets it.
        /// </summary>
        public Double PowerConsumption
        {
            get; set;
        }
        
        /// <summary>
        /// Created with the ordinary constructor when the type is first used, so it carries the
        /// same zeroed area and bus entries and triggers the catalog lookup at that moment.
        /// </summary>
        private static IConfigurationStatistics _EmptyConfigurationStatistics = new ConfigurationStatistics();


    }
}
