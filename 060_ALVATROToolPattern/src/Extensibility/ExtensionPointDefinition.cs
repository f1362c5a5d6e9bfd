/*
 * Names an extension point by its contract name. A subclass that uses the parameterless
 * constructor must override ContractName, because the base getter throws while no name is set.
 */
namespace ALVATRO.ToolPattern.Extensibility
{
	public class ExtensionPointDefinition : IExtensionPointDefinition
	{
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

		public ExtensionPointDefinition(string contractName)
		{
			Requires.NotNullOrEmpty(contractName, "contractName");
			_contractName = contractName;
		}

		protected ExtensionPointDefinition()
		{
		}
	}
}
