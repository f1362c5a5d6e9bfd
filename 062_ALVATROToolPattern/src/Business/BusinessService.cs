/*
 * Abstract base for business services that adds nothing to ServiceBase; its parameterless
 * constructor leaves the locator unset, so reading ServiceLocator throws.
 */
using CommonServiceLocator;

using ALVATRO.ToolPattern.ServiceModel;

namespace ALVATRO.ToolPattern.Business
{
	public abstract class BusinessService : ServiceBase
	{
		public BusinessService()
		{
		}
	}
}
