using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    /// <summary>
    /// Implementation of user filter
    /// </summary>
    [XmlType("Filter")]
    public class UserFilter : CatalogIdentifierBase, IUserFilter
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public UserFilter()
        {
            // Rule to allow Xmlserialization for class which provides IEnumerable properties
        }

        /// <summary>
        /// Parameterized constructor to init both kind of categories
        /// </summary>
        /// <param name="categories">Criteria categories</param>
        public UserFilter(IEnumerable<ICriteriaCategory> categories)
        {
            // The check only runs in debug builds; in release a null argument makes AddRange throw
            // ArgumentNullException.
            Debug.Assert(categories != null);

            // Categories are copied into the filter's own list, so later changes to the caller's
            // collection do not affect this filter.
            _categories.AddRange(categories);
        }
        #endregion

        #region ISelectionFilterConfig

        /// <summary>
        /// Initialised at declaration so the parameterless constructor used by XML deserialization
        /// also has a usable list.
        /// </summary>
        private List<ICriteriaCategory> _categories = new List<ICriteriaCategory>();

        /// <summary>
        /// Gets List of Criteria categories
        /// </summary>
        [XmlIgnore]
        public IEnumerable<ICriteriaCategory> Categories { get { return _categories; } }

        /// <summary>
        /// Gets or sets Family
        /// </summary>
        [XmlAttribute()]
        public string Family { get; set; }

        /// <summary>
        /// Gets or sets List of Criteria categories
        /// </summary>
        [XmlElement()]
        [XmlElement(typeof(CriteriaCategory))]
        public object[] SerializedCategories
        {
            // Categories reach XML through this object array because the serializer cannot write
            // the interface-typed collection; it returns a copy, so changes to the array are not
            // kept.
            get
            {
                return _categories.ToArray();
            }
            set
            {
                // A null value leaves the current categories as they are instead of clearing them.
                if(value == null)
                    return;

                // Every element must implement ICriteriaCategory or the cast throws
                // InvalidCastException, leaving the previous list in place.
                _categories = value.Select(x => (ICriteriaCategory)x).ToList();
            }
        }

        #endregion

        #region IUserFilter Members
        /// <summary>
        /// Clear all categories
        /// </summary>
        public void Clear()
        {
            _categories.Clear();
        }

        /// <summary>
        /// add new criteria category to the filter
        /// </summary>
        /// <param name="category">Category to add</param>
        public void AddCategory(ICriteriaCategory category)
        {
            // Duplicates and null are accepted; nothing here checks them.
            _categories.Add(category);
        }

        /// <summary>
        /// remove criteria category from the filter
        /// </summary>
        /// <param name="category">Category to remove</param>
        public void RemoveCategory(ICriteriaCategory category)
        {
            // Removes only the first equal entry; removing a category that is not present does
            // nothing.
            _categories.Remove(category);
        }
        #endregion
    }
}
