using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class BusDataModel : DynamicPropertyList, IBus
    {
        private List<IIsland> _IslandListDataModel;

        public BusDataModel()
        {
            _IslandListDataModel = new List<IIsland>();
        }

        [XmlIgnore]
        public List<IIsland> IslandListDataModel
        {
            get { return _IslandListDataModel; }
            set { _IslandListDataModel = value; }
        }

        /// <summary>
        /// Islands are written under an Islands element; every entry must be an IslandDataModel, or
        /// the cast throws.
        /// </summary>
        [XmlArray("Islands")]
        public List<IslandDataModel> SerializedIslandList
        {
            get
            {
                return _IslandListDataModel.Cast<IslandDataModel>().ToList();
            }
            set
            {
                // Replaces the whole list with a new copy of the deserialized islands.
                _IslandListDataModel = ((value.Cast<IIsland>()).ToList());
            }
        }
    }
}
