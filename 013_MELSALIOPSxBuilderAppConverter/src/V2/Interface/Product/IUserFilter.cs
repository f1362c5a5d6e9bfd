using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
    /// <summary>
    /// Contains user filter informations
    /// </summary>
    public interface IUserFilter : ICatalogIdentifier, IItemFamily
    {
        /// <summary>
        /// List of criteria categories
        /// </summary>
        IEnumerable<ICriteriaCategory> Categories { get; }

        /// <summary>
        /// Clears the filter
        /// </summary>
        void Clear();

        /// <summary>
        /// Adds a category of criteria
        /// </summary>
        /// <param name="category">category instance</param>
        void AddCategory(ICriteriaCategory category);

        /// <summary>
        /// Removes a category of criteria
        /// </summary>
        /// <param name="category">category instance</param>
        void RemoveCategory(ICriteriaCategory category);
    }
}
