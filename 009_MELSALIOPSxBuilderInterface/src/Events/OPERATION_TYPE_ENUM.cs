namespace MELSALIO.PSxBuilder.Interface.Events
{
	/// <summary>
	/// Operation type used by Input field.
	/// </summary>
	public enum OPERATION_TYPE_ENUM
	{
		/// <summary>
		/// Operation direction carried by IOperationEventArgs.
		/// </summary>
		LOAD_OPERATION,
		SAVE_OPERATION
	}
}
