/*
 * Unity builder policy that supplies a WPF Dispatcher during object building.
 */
using System.Windows.Threading;

using Microsoft.Practices.ObjectBuilder2;

namespace ALVATRO.ToolPattern.Unity
{
	internal interface IDispatcherContextPolicy : IBuilderPolicy
	{
		Dispatcher Dispatcher { get; }
	}
}
