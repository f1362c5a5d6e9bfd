/*
 * A named profile with a read-only flag, catalog identity, a package list and master filters.
 */
#region
    #region Import
    using MELSALIO.Common.Interface.Model;
    using System.Collections.Generic;
    #endregion
#endregion

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface IProfile : IDataModel, ICatalogIdentifier, IItemPackageList
    {
        string Name { get; set; }
        bool IsReadOnly { get; set; }

        IEnumerable<IUserFilter> MasterFilters { get; }

        /// <summary>
        /// This Clear has the same signature as IItemPackageList.Clear, so one public Clear in an
        /// implementation satisfies both unless they are implemented explicitly.
        /// </summary>
        void Clear();

        void AddMasterFilter(IUserFilter filter);
        void RemoveMasterFilter(IUserFilter filter);
    }
}
