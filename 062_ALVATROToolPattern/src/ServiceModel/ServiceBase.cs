/*
 * Base for services that get their dependencies from an IServiceLocator. The constructor that
 * takes a locator rejects null. The parameterless constructor leaves the locator unset, and
 * reading ServiceLocator then throws.
 */
using System.ServiceModel;

using CommonServiceLocator;

using ALVATRO.ToolPattern;

namespace ALVATRO.ToolPattern.ServiceModel
{
	public abstract class ServiceBase
	{
		private readonly IServiceLocator serviceLocator;

		protected IServiceLocator ServiceLocator
		{
			get
			{
				if (serviceLocator == null)
				{
					throw ExceptionBuilder.NotOverridden("ServiceLocator");
				}
				return serviceLocator;
			}
		}

		protected ServiceBase()
		{ }

		protected ServiceBase(IServiceLocator serviceLocator)
		{
			Requires.NotNull(serviceLocator, "serviceLocator");
			this.serviceLocator = serviceLocator;
		}
	}
}
