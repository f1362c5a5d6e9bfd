/*
 * A control network is an item group, with nested groups and items, that also carries a settable
 * product profile.
 */
using V1Model = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using V1Product = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    public interface IControlNetwork
      : V1Model.IItemGroup
    {
        #region Properties

        V1Product.IProfile Profile { get; set; }

        #endregion
    }
}
