/*
 * Two price-management file kinds, each tagged with its XML file name through a Description
 * attribute.
 */
using System.ComponentModel;

namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
    public enum FILE_TYPE
    {
        [Description( "price.xml" )]
        PRICE_FILE,
        [Description( "discount.xml" )]
        DISCOUNT_FILE
    }
}
