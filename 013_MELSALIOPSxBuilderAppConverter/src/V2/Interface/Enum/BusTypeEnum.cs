/*
 * Bus types as bit flags; Ethernet | Profibus is 0x05, and NotSet is zero.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum
{
    /*************************************************/

	[Flags]
	public enum BusTypeEnum
	{
		NotSet = 0x00,
		Ethernet = 0x01,
		Modbus = 0x02,
		Profibus = 0x04
	}

    /*************************************************/

}
