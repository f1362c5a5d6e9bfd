/*
 * A serializable filter holding a family and a list of criteria categories, which is written and
 * read through SerializedCategories as CriteriaCategory elements. The copy constructor builds a
 * new list that holds the same category objects.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    using System.Collections.Generic;
    using System.Linq;
    using MELSALIO.PSxBuilder.Interface.Product;
    using System.Xml.Serialization;
    
   
    [XmlType("Filter")]
    public class UserFilter : CatalogIdentifierBase, IUserFilter
    {
        private List<ICriteriaCategory> _categories = new List<ICriteriaCategory>();

        public UserFilter()
        {
        }

        public UserFilter(IUserFilter filterToCopy)
        {
            if (filterToCopy != null && filterToCopy.Categories != null)
            {
                // A new list over the same category objects, so adding to or removing from it
                // leaves the source filter unchanged.
                _categories = new List<ICriteriaCategory>(filterToCopy.Categories);
            }
            else
            {
                _categories = new List<ICriteriaCategory>();
            }
            Family = filterToCopy != null ? filterToCopy.Family : null;
        }

        public UserFilter(IEnumerable<ICriteriaCategory> categories)
        {
            // AddRange throws ArgumentNullException for a null sequence; Family stays null with
            // this constructor.
            _categories.AddRange(categories);
        }

        [XmlIgnore]
        public IEnumerable<ICriteriaCategory> Categories
        {
            get
            {
                return _categories;
            }
        }

        [XmlAttribute]
        public string Family { get; set; }

        /// <summary>
        /// The typed XmlElement lets the serializer write and read the object array as
        /// CriteriaCategory elements.
        /// </summary>
        [XmlElement(typeof(CriteriaCategory))]
        [XmlElement]
        public object[] SerializedCategories
        {
            get { return _categories.ToArray(); }

            set
            {
                if (value == null) return;
                // Replaces the whole list; an element that is not an ICriteriaCategory raises
                // InvalidCastException.
                _categories = value.Cast<ICriteriaCategory>().ToList();
            }
        }

        public void Clear()
        {
            _categories.Clear();
        }

        public void AddCategory(ICriteriaCategory category)
        {
            _categories.Add(category);
        }

        public void RemoveCategory(ICriteriaCategory category)
        {
            _categories.Remove(category);
        }
    }
}
