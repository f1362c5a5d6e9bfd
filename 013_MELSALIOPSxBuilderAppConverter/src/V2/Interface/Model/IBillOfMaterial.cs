/*
 * Exposes a bill of material as one root item, plus file hash and version.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
    public interface IBillOfMaterial: IDataModel
    {
        IItem Root { get; }
    }
}
