/*
 * A product that also records cable details: connector number, type and pin count at the start
 * end, connector number and type at the far end, the length and an English short description.
 * Every member is a plain property over its own field, with no checks or defaults beyond the type
 * defaults.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Accessory
{
    /// <summary>
    /// Serializable marks all these fields, and those inherited from Product, for runtime
    /// serialization.
    /// </summary>
    [Serializable]
    public class Cable : Product, ICable
    {
        private int _startingConnectorNumber;
        public int StartingConnectorNumber { get => _startingConnectorNumber; set => _startingConnectorNumber = value; }
        private string _startingConnectorType;
        public string StartingConnectorType { get => _startingConnectorType; set => _startingConnectorType = value; }
        private int _startingConnectorPinNumber;
        public int StartingConnectorPinNumber { get => _startingConnectorPinNumber; set => _startingConnectorPinNumber = value; }
        private int _endingConnectorNumber;
        public int EndingConnectorNumber { get => _endingConnectorNumber; set => _endingConnectorNumber = value; }
        private string _endingConnectorType;
        public string EndingConnectorType { get => _endingConnectorType; set => _endingConnectorType = value; }
        private float _length;
        public float Length { get => _length; set => _length = value; }
        private string _shortDescEN;
        public string ShortDescEN { get => _shortDescEN; set => _shortDescEN = value; }
    }
}
