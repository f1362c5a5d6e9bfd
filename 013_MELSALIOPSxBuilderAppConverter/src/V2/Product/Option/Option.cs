using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Option;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Option
{
    /// <summary>
    /// Option implementation
    /// </summary>
    public class Option : Product , IOption
    {
    }
}
