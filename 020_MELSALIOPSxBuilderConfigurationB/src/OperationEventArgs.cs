/*
 * Wraps one OPERATION_TYPE_ENUM value for operation notifications. The value is fixed by the
 * constructor and then exposed read-only through OperationType.
 */
using MELSALIO.PSxBuilder.Interface.Events;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    public class OperationEventArgs : IOperationEventArgs
    {
        /// <summary>
        /// This backing field is written only through the private setter, which only the
        /// constructor calls.
        /// </summary>
        OPERATION_TYPE_ENUM _OperationType;
        public OPERATION_TYPE_ENUM OperationType
        {
            get
            {
                return _OperationType;
            }
            private set
            {
                _OperationType = value;
            }
        }

        public OperationEventArgs(OPERATION_TYPE_ENUM type)
        {
            OperationType = type;
        }
    }
}
