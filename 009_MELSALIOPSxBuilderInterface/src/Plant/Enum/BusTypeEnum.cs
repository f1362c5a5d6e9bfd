using System;

namespace MELSALIO.PSxBuilder.Interface.Plant.Enum
{
    /// <summary>
    /// Flags values are powers of two, so Ethernet | Modbus = 3. New members must be distinct
    /// powers of two.
    /// </summary>
    [Flags]
    public enum BusTypeEnum
    {
        NotSet = 0,

        Ethernet = 1,

        Modbus = 2,

        Profibus = 4,

        FIP = 8,

        /// <summary>
        /// A field network of the control unit (020's network-bus editor).
        /// </summary>
        FIELD = 16,

        Safety = 32,

        /// <summary>
        /// A network reached through a gateway bus master.
        /// </summary>
        Gateway = 64,

        Uni_Telway = 128
    }
}
