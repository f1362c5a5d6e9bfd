/*
 * Describes one extension by its contract name and produces the extension's value, either from a
 * delegate supplied to the constructor or from a subclass override. The protected constructors let
 * a subclass omit the delegate, or both the delegate and the name. In that case the matching
 * member must be overridden, otherwise the base member throws when accessed.
 */
using System;

namespace ALVATRO.ToolPattern.Extensibility
{
	public class ExtensionDefinition : IExtensionDefinition
	{
		private readonly Func<object> extensionProvider;

		private string _contractName;
		public virtual string ContractName
		{
			get
			{
				if (_contractName != null) {
					return _contractName;
				}
				throw ExceptionBuilder.NotOverridden("ContractName");
			}
		}

		protected ExtensionDefinition(string contractName)
		{
			Requires.NotNullOrEmpty(contractName, "contractName");
			_contractName = contractName;
		}

		public ExtensionDefinition(string contractName, Func<object> extensionProvider)
			: this(contractName)
		{
			Requires.NotNull(extensionProvider, "extensionProvider");

			this.extensionProvider = extensionProvider;
		}

		protected ExtensionDefinition()
		{
		}

		public virtual object GetExtension()
		{
			if (extensionProvider != null) {
				return extensionProvider();
			}
			throw ExceptionBuilder.NotOverridden("GetExtension");
		}
	}
}
