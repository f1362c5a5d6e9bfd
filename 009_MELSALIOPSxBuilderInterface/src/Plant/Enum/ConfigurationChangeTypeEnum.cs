using System;

namespace MELSALIO.PSxBuilder.Interface.Plant.Enum
{
    /// <summary>
    /// PLANT_CHANGE is 0, so a flag test cannot detect it. DEVICE_BUS_CHANGE equals
    /// CONTROL_NETWORK_CHANGE | CONTROL_UNIT_CHANGE, so flag tests cannot tell them apart.
    /// </summary>
    [Flags]
    public enum ConfigurationChangeTypeEnum
    {
        /// <summary>
        /// Plant scope is impacted.
        /// </summary>
        PLANT_CHANGE = 0,

        /// <summary>
        /// Control network scope is impacted.
        /// </summary>
        CONTROL_NETWORK_CHANGE = 1,

        /// <summary>
        /// Control unit scope is impacted.
        /// </summary>
        CONTROL_UNIT_CHANGE = 2,

        /// <summary>
        /// One of the device bus list is impacted.
        /// </summary>
        DEVICE_BUS_CHANGE = 3,

        /// <summary>
        /// The software profile was edited.
        /// </summary>
        SOFTWARE_PROFILE_CHANGE = 4,
    }
}
