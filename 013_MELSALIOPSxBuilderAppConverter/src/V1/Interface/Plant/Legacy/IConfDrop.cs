/*
 * Legacy drop: its racks, type and number strings, a ruggedized-hardware flag, and an inherited
 * AreaName.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    public interface IConfDrop : ILocalizedItem
    {
        List<IConfRack> Rack { get; set; }

        string Type { get; set; }
        string Num { get; set; }

        bool UseRuggedizedHardware { get; set; }
    }
}
