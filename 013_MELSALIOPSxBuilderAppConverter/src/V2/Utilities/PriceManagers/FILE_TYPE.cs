/*
 * Two price-related files, each with its XML file name in a Description attribute.
 */
using System.ComponentModel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.PriceManagers
{
    public enum FILE_TYPE : int
    {
        [Description("price.xml")]
        PRICE_FILE = 0,

        [Description("discount.xml")]
        DISCOUNT_FILE = 1
    }
}
