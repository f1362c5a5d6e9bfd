/*
 * Holds a cable's catalog data as settable properties: the connector number and type at each end,
 * the pin number at the starting end, length and an English short description, on a serializable
 * Product.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Accessory
{
    [Serializable]
    public class Cable : Product, ICable
    {
        #region Interface implementation (thanx to Visual studio)
        public int StartingConnectorNumber { get; set; }
        public string StartingConnectorType { get; set; }
        public int StartingConnectorPinNumber { get; set; }
        public int EndingConnectorNumber { get; set; }
        public string EndingConnectorType { get; set; }
        public float Length { get; set; }
        /// <summary>
        /// This value is stored separately and is not what the inherited ShortDescription reads.
        /// </summary>
        public string ShortDescEN { get; set; }
        #endregion
    }
}
