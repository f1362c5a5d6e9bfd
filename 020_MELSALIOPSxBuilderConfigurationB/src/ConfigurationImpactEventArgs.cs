/*
 * Carries the data for a configuration-change notification. Each constructor fills one of the
 * object-valued properties and, except for the navigation one, records in Type which kind of
 * change it is. All setters are private, so the object cannot change after construction. A
 * consumer reads Type to learn which property is filled; the properties no constructor sets stay
 * null.
 */
using MELSALIO.PSxBuilder.Interface.Events;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Event;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{

    public class ConfigurationImpactEventArgs : EventArgs, IConfigurationImpactEventArgs
    {

        public string ScreenToNavigateTo { get; private set; }

        public IPlantModel PlantOld { get; private set; }

        public IControlUnit ControlUnit { get; private set; }

        public ILegacyConfiguration LegacyControlUnit { get; private set; }

        public IConfNetworkBus NetworkBus { get; private set; }

        public ISoftwareConfiguration SoftwareConfiguration { get; private set; }

        public IControlNetwork ControlNetwork { get; private set; }

        public ConfigurationChangeTypeEnum Type { get; private set; }

        /// <summary>
        /// This is a navigation-only request. Type is never assigned here, so it keeps the enum's
        /// zero value, whichever member that is.
        /// </summary>
        public ConfigurationImpactEventArgs(string screenToNavigateTo)
        {

            ScreenToNavigateTo = screenToNavigateTo;

        }

        /// <summary>
        /// The plant case stores the model passed in and marks the change as PLANT_CHANGE;
        /// ControlUnit, SoftwareConfiguration and ControlNetwork stay null.
        /// </summary>
        public ConfigurationImpactEventArgs(IPlantModel plantOld)
        {

            PlantOld = plantOld; 
            Type = ConfigurationChangeTypeEnum.PLANT_CHANGE; 

        }

        public ConfigurationImpactEventArgs(IControlUnit controlUnit)
        {

            ControlUnit = controlUnit;
            Type = ConfigurationChangeTypeEnum.CONTROL_UNIT_CHANGE; 

        }

        public ConfigurationImpactEventArgs(ISoftwareConfiguration softwareConfiguration)
        {

            SoftwareConfiguration = softwareConfiguration;
            Type = ConfigurationChangeTypeEnum.SOFTWARE_PROFILE_CHANGE; 

        }


        public ConfigurationImpactEventArgs(IControlNetwork network)
        {

            ControlNetwork = network;
            Type = ConfigurationChangeTypeEnum.CONTROL_NETWORK_CHANGE; 

        }

    }
}
