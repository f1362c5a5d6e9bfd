/*
 * A filter made of criteria categories and identified by catalog and family; categories change
 * only through AddCategory, RemoveCategory and Clear.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface IUserFilter : ICatalogIdentifier, IItemFamily
    {
        IEnumerable<ICriteriaCategory> Categories { get; }

        void Clear();

        void AddCategory(ICriteriaCategory category);
        void RemoveCategory(ICriteriaCategory category);
    }
}
