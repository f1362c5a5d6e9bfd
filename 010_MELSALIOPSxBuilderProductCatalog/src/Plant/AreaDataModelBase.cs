/*
 * Supplies the integer Id and Name an area exposes through IArea, on top of the Item base class.
 */
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.PSxBuilder.Interface.Plant;


namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    /// <summary>
    /// Base data model class for area definition
    /// </summary>
    public class AreaDataModelBase : Item, IArea
    {

        #region IArea Members

        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
        #endregion

    }
}
