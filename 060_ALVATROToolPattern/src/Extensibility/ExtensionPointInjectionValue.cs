/*
 * Unity injection value that supplies an extension point for a parameter. It builds one resolver
 * policy up front and returns that same policy for every type being built. At resolve time the
 * policy obtains the container through the build context and asks the IExtensibilityManager for
 * the point by contract name. It then converts the point to the contract type.
 */
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using System;

namespace ALVATRO.ToolPattern.Extensibility
{
	public class ExtensionPointInjectionValue : TypedInjectionValue
	{
		private readonly IDependencyResolverPolicy builderPolicy;

		public ExtensionPointInjectionValue(Type parameterType, Type contractType, string contractName)
			: base(parameterType)
		{
			Requires.NotNull(parameterType, "parameterType");
			Requires.NotNull(contractType, "contractType");
			// An empty contract name fails here, when the configuration is loaded, rather than at
			// resolve time.
			Requires.NotNullOrEmpty(contractName, "contractName");

			builderPolicy = new ExtensionPointResolverPolicy(contractType, contractName);
		}

		public override IDependencyResolverPolicy GetResolverPolicy(Type typeToBuild)
		{
			return builderPolicy;
		}

		private class ExtensionPointResolverPolicy : IDependencyResolverPolicy
		{
			private readonly Type contractType;
			private readonly string contractName;

			public ExtensionPointResolverPolicy(Type contractType, string contractName)
			{
				this.contractType = contractType;
				this.contractName = contractName;
			}

			public object Resolve(IBuilderContext context)
			{
				Requires.NotNull(context, "context");

				return context.NewBuildUp<IUnityContainer>().Resolve<IExtensibilityManager>().GetExtensionPoint(contractName).AsContractTyped(contractType);
			}
		}
	}
}
