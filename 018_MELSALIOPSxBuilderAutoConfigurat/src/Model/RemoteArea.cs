/*
 * Plain holder for one remote area: its device list, a rack-extension flag, a minimum rack count
 * and its name, exposed as public fields.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.UnityDriver;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    public class RemoteArea
    {
        public List<CHWCatalogObject> _RemoteDeviceList;
        public bool _bIsRackExtended;
        public int _MinimumNumberOfRack;
        public string _AreaName;

        public RemoteArea()
        {
            // Only the list is initialized, so callers can add devices at once; the other fields
            // start as false, 0 and null.
            _RemoteDeviceList = new List<CHWCatalogObject>();
        }
    }
}
