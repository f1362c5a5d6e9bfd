/*
 * Gathers the categories that belong to one area. The public constructor builds a
 * CategoryConfigurationDataModel for each category definition whose supported area interface types
 * include the parent area's type. It passes itself as the parent group, and the category
 * constructor then reads the group's Area for its own field filter. After XML loading through the
 * private constructor, the categories come in through SerializableCategories and have their Group
 * restored, but the Area link and the definition are not restored here. Key and Name share one
 * backing field, with only Name serialized.
 */
#region AutoConfigurationModels

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

using IScopedObject = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject;

#region AutoConfigurationModels

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Category
{
    [Serializable()]
    public class CategoryGroupConfigurationDataModel : ScopedObjectBase, IIslandCategoryGroupConfiguration, IDropCategoryGroupConfiguration
    {
        private IAreaConfiguration _parentArea;

        private List<ICategoryConfiguration> _categories = null;

        /// <summary>
        /// Constructor, instantiates the list of supported <see cref="CategoryConfigurationDataModel"/>
        /// </summary>
        public CategoryGroupConfigurationDataModel(IAreaConfiguration parentArea, ICategoryGroupMetaModel definition)
        {
            _definition = definition;

            // Must be set before the loop, because each new category reads this group's Area while
            // it is being built.
            _parentArea = parentArea;
            _categories = new List<ICategoryConfiguration>();

            foreach (ICategoryMetaModel currentCategory in this.Definition.CategoryDefinitions)
             { 
                 // A category whose definition does not list this area's interface type is left
                 // out entirely, so it cannot be found in Categories later.
                 if(currentCategory.SupportedAreaModelInterfaceTypes.Contains(parentArea.AreaDefinition.ModelInterfaceType))
                     _categories.Add(new CategoryConfigurationDataModel(this,currentCategory));
	         }
        }

        /// <summary>
        /// Empty constructor for serialization
        /// </summary>
        private CategoryGroupConfigurationDataModel()
        {
        }

        private readonly ICategoryGroupMetaModel _definition;

        [XmlIgnore]
        public ICategoryGroupMetaModel Definition
        {
            get { return _definition; }
        }

        /// <summary>
        /// XmlIgnore keeps the value from being written twice; it is stored once, through Name, as
        /// the attribute "Name".
        /// </summary>
        [XmlIgnore]
        public string Key
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        private string _key;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _key; }
            set { _key = value; }
        }

        [XmlIgnore]
        public IAreaConfiguration Area
        {
            get { return _parentArea; }
            set { System.Diagnostics.Debug.Assert((null != value)); _parentArea = value; }
        }

        [XmlIgnore]
        public IEnumerable<ICategoryConfiguration> Categories
        {
            get { return _categories; }
        }

        [XmlElement("Category")]
        public object[] SerializableCategories
        {
            // XmlSerializer writes each element as "Category" with its concrete type taken from
            // the registered extra types.
            get { return _categories.ToArray(); }
            set 
            { 
                // Replaces the list; an element that is not an ICategoryConfiguration throws
                // InvalidCastException.
                _categories = new List<ICategoryConfiguration>(value.Cast<ICategoryConfiguration>());
                foreach (var c in _categories)
                {
                    // Group is XmlIgnore on the category, so the link is restored here after
                    // loading.
                    c.Group = this;
                }
            }
        }

        public void Reset()
        {
            foreach (ICategoryConfiguration currentCategory in _categories)
                currentCategory.Reset();
        }

        /// <summary>
        /// This and the following rack and drop settings are XmlIgnore auto-properties, so they are
        /// not saved and return as 0, false or null after loading.
        /// </summary>
        [XmlIgnore]
        public int GlobalEmptySlotCount
        {
            get;
            set;
        }

        [XmlIgnore]
        public bool NoExtendedRack
        {
            get;
            set;
        }

        [XmlIgnore]
        public int MinimumDropNumber
        {
            get;
            set;
        }

        [XmlIgnore]
        public string SelectedFirstRack
        {
            get;
            set;
        }

        [XmlIgnore]
        public string SelectedExtendedRack
        {
            get;
            set;
        }
    }
}
#endregion
#endregion
