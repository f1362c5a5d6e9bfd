namespace ALVATRO.ToolPattern.Parameters.Contexts.Resolvers
{
	/// <summary>
	/// Represents a resolver of <see cref="IParameterContext"/>s.
	/// </summary>
	public interface IParameterContextResolver
	{
	}
}
