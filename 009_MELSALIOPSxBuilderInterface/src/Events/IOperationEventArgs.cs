namespace MELSALIO.PSxBuilder.Interface.Events
{
    /// <summary>
    /// This interface provides several trigger means for events
    /// </summary>
    public interface IOperationEventArgs
    {
        /// <summary>
        /// Gets the type of the operation (save or load)
        /// </summary>
        OPERATION_TYPE_ENUM OperationType { get; }
    }

    /// <summary>
    /// This interface holds all needed configuration information
    /// </summary>
    public interface IProgressServiceChangedArgument
    {
        /// <summary>
        /// Gets whether the progress service is enabled
        /// </summary>
        bool IsEnabled { get; }
    }
}
