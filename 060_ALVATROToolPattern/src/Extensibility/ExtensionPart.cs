/*
 * Composable part for a single configured extension. It takes its exports and imports from its
 * part definition, and when asked for an exported value it calls GetExtension on that export
 * definition. Its definition declares no imports, so SetImport has nothing to receive and throws.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;

namespace ALVATRO.ToolPattern.Extensibility
{
	internal class ExtensionPart : ComposablePart
	{
		private readonly ExtensionPartDefinition definition;

		public override IEnumerable<ExportDefinition> ExportDefinitions
		{
			get { return definition.ExportDefinitions; }
		}
		public override IEnumerable<ImportDefinition> ImportDefinitions
		{
			get { return definition.ImportDefinitions; }
		}

		internal ExtensionPart(ExtensionPartDefinition definition)
		{
			this.definition = definition;
		}

		public override object GetExportedValue(ExportDefinition definition)
		{
			Requires.NotNull(definition, "definition");
			// Only export definitions that also implement IExtensionDefinition, such as
			// ExtensionExportDefinition, can be served by this part.
			Requires.OfType<IExtensionDefinition>(definition, "definition");

			return ((IExtensionDefinition)definition).GetExtension();
		}

		public override void SetImport(ImportDefinition definition, IEnumerable<Export> exports)
		{
			throw ExceptionBuilder.NotSupported();
		}
	}
}
