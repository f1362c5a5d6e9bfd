/*
 * Wraps an extension definition as a MEF export definition, forwarding the contract name and the
 * GetExtension call to the wrapped definition. Its metadata is built once, on first access, and
 * states an export type identity of object. An import asking for object under that contract name,
 * such as the extension-point import, can therefore match it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;

namespace ALVATRO.ToolPattern.Extensibility
{
	internal class ExtensionExportDefinition : ExportDefinition, IExtensionDefinition
	{
		private readonly IExtensionDefinition definition;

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
					metadata.Add("ExportTypeIdentity", AttributedModelServices.GetTypeIdentity(typeof(object)));
					_metadata = metadata;
				}
				return _metadata;
			}
		}

		internal ExtensionExportDefinition(IExtensionDefinition definition)
		{
			this.definition = definition;
		}

		public object GetExtension()
		{
			return definition.GetExtension();
		}
	}
}
