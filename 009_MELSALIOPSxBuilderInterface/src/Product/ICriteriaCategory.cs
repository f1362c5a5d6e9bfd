/*
 * A named group of criteria. Criterias is read-only, so the set changes only through AddCriteria,
 * RemoveCriteria and Clear; IUserFilter holds these groups.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface ICriteriaCategory : IDynamicPropertyList
    {
        string Name { get; set; }
        string DisplayName { get; set; }

        IEnumerable<ICriteria> Criterias { get; }

        void Clear();

        void AddCriteria(ICriteria criteria);
        void RemoveCriteria(ICriteria criteria);
    }
}
