/*
 * Registers the dispatcher-aware build strategy in Unity's Setup stage, the first stage, so it can
 * move construction onto another thread before any instance is created.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.ObjectBuilder;

namespace ALVATRO.ToolPattern.Unity
{
	internal class DispatcherContextExtension
		: UnityContainerExtension
	{
		protected override void Initialize()
		{
			this.Context.Strategies.AddNew<DispatcherContextStrategy>(UnityBuildStage.Setup);
		}
	}
}
