/*
 * Declares an option product that adds no members. Everything it exposes, including what IOption
 * asks for, comes from the inherited Product class.
 */
using System.Xml.Serialization;
using log4net;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Product.Option;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Option;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Option
{
    public class Option : Product, IOption
    {
        #region IOption Members
        // No Specific properties
        #endregion
    }
}
