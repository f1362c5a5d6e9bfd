/*
 * Category entry with a name, a display name and a list of criteria, built through an empty
 * constructor and filled by setting properties.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    /// <summary>
    /// Category class defined in the categories.xml file of psx
    /// </summary>
    public class Category : ScopedObjectBase, ICategory
    {
        #region Interface implementation (thanx to Visual studio)
        public string Name { get; set; }

        public string DisplayName { get; set; }
        /// <summary>
        /// The constructor does not create this list, so it stays null until it is assigned.
        /// </summary>
        public List<ICriteria> CriteriaList { get; set; }
        #endregion

        #region Constructor
        public Category()
        {
        }
        #endregion
    }
}
