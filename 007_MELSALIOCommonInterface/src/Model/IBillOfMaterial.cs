/*
 * A data model whose items all hang from one read-only root IItem.
 */
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.Interface.Model
{
    public interface IBillOfMaterial : IDataModel
    {
        IItem Root { get; }
    }
}
