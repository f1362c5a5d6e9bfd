/*
 * Builder policy that records build keys for resource mappings and attaches resources during a
 * build.
 */
using Microsoft.Practices.ObjectBuilder2;

namespace ALVATRO.ToolPattern.Unity
{
	public interface IResourceInjectionPolicy : IBuilderPolicy
	{
		void AddResourceMapping(NamedTypeBuildKey buildKey);

		void AttachResources(IBuilderContext buildContext);
	}
}
