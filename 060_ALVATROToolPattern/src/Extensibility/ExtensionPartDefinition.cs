/*
 * Part definition for one extension: a single export wrapping the given definition, no imports,
 * and a new ExtensionPart over itself on every CreatePart call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace ALVATRO.ToolPattern.Extensibility
{
	internal class ExtensionPartDefinition : ComposablePartDefinition
	{
		private readonly IEnumerable<ExportDefinition> _exportDefinitions;

		public override IEnumerable<ExportDefinition> ExportDefinitions
		{
			get { return _exportDefinitions; }
		}
		public override IEnumerable<ImportDefinition> ImportDefinitions
		{
			get { return Enumerable.Empty<ImportDefinition>(); }
		}

		internal ExtensionPartDefinition(IExtensionDefinition definition)
		{
			Requires.NotNull(definition, "definition");

			// The one-element array fixes the export list at construction; the definition cannot
			// change afterwards.
			this._exportDefinitions = new ExportDefinition[]{ new ExtensionExportDefinition(definition) };
		}

		public override ComposablePart CreatePart()
		{
			return new ExtensionPart(this);
		}
	}
}
