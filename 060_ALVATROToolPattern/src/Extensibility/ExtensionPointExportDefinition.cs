/*
 * Exposes an extension point definition as a MEF export under the same contract name. Its metadata
 * is built lazily, once, and states IExtensionPoint as the export type identity. Importers that
 * ask for IExtensionPoint by that name can therefore match the part that serves the point.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;

namespace ALVATRO.ToolPattern.Extensibility
{
	internal class ExtensionPointExportDefinition : ExportDefinition, IExtensionPointDefinition
	{
		private readonly IExtensionPointDefinition definition;

		private IDictionary<string, object> _metadata;
		public override string ContractName
		{
			get { return definition.ContractName; }
		}
		public override IDictionary<string, object> Metadata
		{
			get {
				if (_metadata == null) {
					IDictionary<string, object> metadata = new Dictionary<string, object>();
					metadata.Add("ExportTypeIdentity", AttributedModelServices.GetTypeIdentity(typeof(IExtensionPoint)));
					_metadata = metadata;
				}
				return _metadata;
			}
		}

		internal ExtensionPointExportDefinition(IExtensionPointDefinition definition)
		{
			this.definition = definition;
		}
	}
}
