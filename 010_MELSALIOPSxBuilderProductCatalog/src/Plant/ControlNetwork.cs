/*
 * Gives plant items a profile whose accepted changes are announced as events. ControlNetwork is
 * such an item with no further members.
 */
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Interface.Plant;
using System.Xml.Serialization;

using MELSALIO.Common;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public abstract class PlantProfileBase : Item
    {
        private IProfile _profile;

        [XmlIgnore]
        public IProfile Profile
        {
            get { return _profile; }
            set
            {
                // Null or the same instance leaves the profile as is and raises nothing.
                if (value == null || value == _profile)
                    return;

                _profile = value;
                // A one-shot Update action event carrying the new profile is raised under the
                // product catalog module name.
                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update", new ModelEventArgs(_profile), Constants.ProductCatalog_MODULE_NAME, null, (int)EventDuration.OneShot));
            }
        }
    }

    public class ControlNetwork : PlantProfileBase, IControlNetwork
    {
        public ControlNetwork() : base()
        {

        }
    }
}
