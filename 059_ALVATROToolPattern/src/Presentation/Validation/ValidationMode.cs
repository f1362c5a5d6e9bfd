#region Using Directives


#endregion

namespace ALVATRO.ToolPattern.Presentation.Validation
{
	/// <summary>
	/// Validation modes.
	/// </summary>
	public enum ValidationMode
	{
		/// <summary>
		/// On property change.
		/// </summary>
		OnPropertyChange,
		/// <summary>
		/// On demand.
		/// </summary>
		OnDemand
    }
}
