/*
 * Makes a registration always build null by giving the factory build a function that returns null.
 */
namespace ALVATRO.ToolPattern.Unity
{
	public class InjectionNullReferenceBuild
		: InjectionFactoryBuild
	{
		public InjectionNullReferenceBuild()
			: base(GetNull) {}

		private static object GetNull()
		{
			return null;
		}
	}
}
