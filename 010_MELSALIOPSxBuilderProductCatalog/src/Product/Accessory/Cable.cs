#region Using directives

using System;
using MELSALIO.PSxBuilder.Interface.Product.Accessory;

#endregion

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Accessory
{
    #region Class Cable

    /// <summary>
    /// Cable accessory described by its two connectors and its length.
    /// </summary>
    [Serializable]
    public class Cable : Product, ICable
    {
        #region IAccessory Members

        /// <summary>
        /// Starting connector number.
        /// </summary>
        public int StartingConnectorNumber { get; set; }
        /// <summary>
        /// Starting connector type.
        /// </summary>
        public string StartingConnectorType { get; set; }
        /// <summary>
        /// Starting connector pin number.
        /// </summary>
        public int StartingConnectorPinNumber { get; set; }
        /// <summary>
        /// Ending connector number.
        /// </summary>
        public int EndingConnectorNumber { get; set; }
        /// <summary>
        /// Ending connector type.
        /// </summary>
        public string EndingConnectorType { get; set; }
        /// <summary>
        /// Cable length.
        /// </summary>
        public float Length { get; set; }
        /// <summary>
        /// ShortDescEN
        /// </summary>
        public string ShortDescEN {get; set;}

        #endregion
    }

    #endregion
}
