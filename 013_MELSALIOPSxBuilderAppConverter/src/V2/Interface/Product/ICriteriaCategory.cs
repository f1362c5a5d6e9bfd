/*
 * A named category with a display name and a read-only sequence of criteria, which this interface
 * changes only through Clear, AddCriteria and RemoveCriteria.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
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
