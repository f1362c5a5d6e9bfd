/*
 * Binds a registration to the application's UI dispatcher and offers a ready shared instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace ALVATRO.ToolPattern.Unity
{
	public class InjectionUIDispatcherContext
		: InjectionDispatcherContext
	{
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Design")]
		public static readonly InjectionUIDispatcherContext Instance = new InjectionUIDispatcherContext();

		/// <summary>
		/// Application.Current is read at construction, so the static Instance needs a running WPF
		/// Application when this class is first used.
		/// </summary>
		public InjectionUIDispatcherContext()
			: base(Application.Current.Dispatcher) {}
	}
}
