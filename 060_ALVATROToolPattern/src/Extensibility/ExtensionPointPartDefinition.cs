/*
 * Part definition for one extension point. It exports the point under its contract name and
 * imports every export with that same name. The part it creates therefore both serves the point
 * and collects its extensions. CreatePart returns a new ExtensionPointPart on every call, so each
 * part keeps its own points and state.
 */
using System.ComponentModel.Composition.Primitives;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Extensibility
{
	internal class ExtensionPointPartDefinition : ComposablePartDefinition
	{
		private readonly IEnumerable<ExportDefinition> _exportDefinitions;
		private readonly IEnumerable<ImportDefinition> _importDefinitions;

		public override IEnumerable<ExportDefinition> ExportDefinitions
		{
			get { return _exportDefinitions; }
		}
		public override IEnumerable<ImportDefinition> ImportDefinitions
		{
			get { return _importDefinitions; }
		}

		internal ExtensionPointPartDefinition(IExtensionPointDefinition definition)
		{
			Requires.NotNull(definition, "definition");

			_exportDefinitions = new ExportDefinition[]{ new ExtensionPointExportDefinition(definition) };
			_importDefinitions = new ImportDefinition[]{ new ExtensionPointImportDefinition(definition) };
		}

		public override ComposablePart CreatePart()
		{
			return new ExtensionPointPart(this);
		}
	}
}
