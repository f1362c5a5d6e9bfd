/*
 * Remote-area model whose drop list starts with one new Drop. Callers can read or replace that
 * list.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Plant;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class RemoteAreaDataModel : AreaDataModelBase, IRemoteArea
    {
        public RemoteAreaDataModel()
        {
            DropList = new List<IDrop>
            {
                new Drop()
            };
        }

        public List<IDrop> DropList { get; set; }
    }
}
