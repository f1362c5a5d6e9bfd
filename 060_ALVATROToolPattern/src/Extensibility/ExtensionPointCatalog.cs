namespace ALVATRO.ToolPattern.Extensibility
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Primitives;
    using System.Linq;

    /// <summary>
    /// Catalog of one part per configured extension point; each part exports the point and imports the
    /// extensions of its contract.
    /// </summary>
    public class ExtensionPointCatalog : ComposablePartCatalog
    {
        private readonly IQueryable<ComposablePartDefinition> parts;

        public ExtensionPointCatalog(IEnumerable<IExtensionPointDefinition> definitions)
        {
            Requires.NotNull(definitions, nameof(definitions));
            this.parts = definitions.Select(d => (ComposablePartDefinition)new ExtensionPointPartDefinition(d)).ToList().AsQueryable();
        }

        public override IQueryable<ComposablePartDefinition> Parts
        {
            get { return this.parts; }
        }
    }
}
