/*
 * A named, catalog-identified profile that is also an item package list, with an IsReadOnly flag
 * and master filters changed through add and remove. It declares Clear again, a member
 * IItemPackageList already has.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProfile : IDataModel, ICatalogIdentifier, IItemPackageList
  {
    string Name { get; set; }
    bool IsReadOnly { get; set; }
    IEnumerable<IUserFilter> MasterFilters { get; }

    void Clear();
    void AddMasterFilter(IUserFilter filter);
    void RemoveMasterFilter(IUserFilter filter);
  }
}
