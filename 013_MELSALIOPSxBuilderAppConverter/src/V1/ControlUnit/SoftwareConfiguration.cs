using System.Collections.Generic;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;


namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    /// <summary>
    /// Model of the software configuration
    /// </summary>
    public class SoftwareConfiguration : ISoftwareConfiguration
    {
        private IProfile _Profile;
        private List<IItemGroup> _ItemGroups;
        private List<IItem> _Items;
        #region Constants
        /// <summary>
        /// Also used as the fixed Name of every software configuration.
        /// </summary>
        public const string DEFAULT_GROUP_NAME = "Software";
        #endregion

        public SoftwareConfiguration()
        {
            // Lists start empty, and all members are XmlIgnore, so nothing here is written by
            // XmlSerializer.
            this.ItemGroups = new List<IItemGroup>();
            this.Items = new List<IItem>();
        }
        #region Public properties
        /// <summary>
        /// The profile used for the downloading of software to the parts.
        /// </summary>
        [XmlIgnore]
        public IProfile Profile
        {
            get { return _Profile; }
            set { _Profile = value; }
        }

        [XmlIgnore]
        public List<IItemGroup> ItemGroups
        {
            get { return _ItemGroups; }
            set { _ItemGroups = value; }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        [XmlIgnore]
        public List<IItem> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        /// <summary>
        /// Gets or sets the configuration name as the default name.
        /// </summary>
        /// <value>
        /// The software configuration's name.
        /// </value>
        [XmlIgnore]
        public string Name
        {
            get { return DEFAULT_GROUP_NAME; }
            // Assignments are ignored, so Name always returns DEFAULT_GROUP_NAME.
            set { }
        }
        #endregion


    }
}
