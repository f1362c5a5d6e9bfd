using ALVATRO.ToolPattern.Parameters.Contexts.Resolvers;

namespace ALVATRO.ToolPattern.Parameters.Contexts
{
	/// <summary>
	/// Represents a parameter context.
	/// </summary>
	/// <seealso cref="IParameterContextResolver"/>
	public interface IParameterContext
	{
		/// <summary>
		/// Gets the value of the parameter context.
		/// </summary>
		/// <value>
		/// A string representing the value of the parameter context.
		/// </value>
		string Value { get; }
	}
}
