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

        FIP = 8
    }
}
