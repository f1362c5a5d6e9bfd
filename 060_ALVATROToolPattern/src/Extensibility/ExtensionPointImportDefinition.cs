/*
 * Import that collects the exports carrying the point's contract name with an object type
 * identity. It accepts zero or more matches, is recomposable, is not a prerequisite, and requires
 * the NonShared creation policy.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;

namespace ALVATRO.ToolPattern.Extensibility
{
	internal class ExtensionPointImportDefinition : ContractBasedImportDefinition, IExtensionPointDefinition
	{
		internal ExtensionPointImportDefinition(IExtensionPointDefinition definition)
			: base(definition.ContractName, AttributedModelServices.GetTypeIdentity(typeof(object)), default(IEnumerable<KeyValuePair<string, System.Type>>),
				ImportCardinality.ZeroOrMore, true, false, CreationPolicy.NonShared)
		{
		}
	}
}
