namespace ALVATRO.ToolPattern.Modularity
{
	/// <summary>
	/// Represents a status of a module.
	/// </summary>
	public enum ModuleStatus
	{
		/// <summary>
		/// The status of the module is not known
		/// </summary>
		Unknown,

		/// <summary>
		/// The module is resolved by an IoC container, it's constructor is executed but it's not been initialized.
		/// </summary>
		Resolved,

		/// <summary>
		/// The module is undergoing an initialization process, after its Initialize() method is executed.
		/// </summary>
		Initializing,

		/// <summary>
		/// The module is active and functioning. This is the most common status of a module.
		/// </summary>
		Active,

		/// <summary>
		/// The module is in the process of disposing its resources.
		/// </summary>
		Disposing,

		/// <summary>
		/// The modules resources have been disposed.
		/// </summary>
		Disposed,

		/// <summary>
		/// The module is in the error state.
		/// </summary>
		Error,

		/// <summary>
		/// The module is in the catalog and not initialized: never started, or stopped since.
		/// </summary>
		Uninitialized,
	}
}
