/*
 * A plant area that is a full product Item, so it carries that class's item tree, pricing and
 * change tracking, and through IArea adds an integer Id and a Name.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class AreaDataModelBase : MELSALIO.PSxBuilder.AppConverter.V2.Product.Item, IArea
    {
        #region Constructor
        public AreaDataModelBase()
        {
        }
        #endregion

        #region IUniqueElement members
        public int Id { get; set; }
        public string Name { get; set; }
        #endregion

    }
}
