/*
 * Marks a catalog product as an option by combining the Product base class with the IOption
 * interface, and adds no members.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Option
{
    #region using

    using MELSALIO.PSxBuilder.Interface.Product.Option;

    #endregion

    public class Option : Product, IOption
    {

    }
}
