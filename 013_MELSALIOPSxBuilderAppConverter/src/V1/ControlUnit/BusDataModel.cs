#region

using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

#endregion

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    public class BusDataModel :  ScopedObjectBase ,IBus
    {
        #region Fields

        private List<IIsland> _IslandListDataModel;

        #endregion

        #region Constructors and Destructors

        public BusDataModel()
        {
            _IslandListDataModel = new List<IIsland>();
        }

        #endregion

        #region IBus Members

        [XmlIgnore]
        public List<IIsland> IslandListDataModel
        {
            get { return _IslandListDataModel; }
            set { _IslandListDataModel = value; }
        }

        [XmlArray("Islands")]
        public List<IslandDataModel> SerializedIslandList
        {
            // Returns a new list, so adding to it during serialization does not change the bus;
            // every island must be an IslandDataModel or the cast throws.
            get { return _IslandListDataModel.Cast<IslandDataModel>().ToList(); }
            // Replaces the backing list with a copy of the deserialized items.
            set { _IslandListDataModel = value.Cast<IIsland>().ToList(); }
        }
        #endregion
    }
}
