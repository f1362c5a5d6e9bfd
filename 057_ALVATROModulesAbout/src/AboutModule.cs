/*
 * Module whose constructor only passes its context to the base.
 */
namespace ALVATRO.Modules.About
{
	using ALVATRO.ToolPattern.Modularity;

	public class AboutModule : Module
	{
		public AboutModule(ModuleContext context) : base(context)
		{
		}
	}
}
