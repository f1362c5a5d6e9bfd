namespace ALVATRO.ToolPattern.Extensibility
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel.Composition.Primitives;

    /// <summary>
    /// Provides a <see cref="ComposablePartCatalog"/> based off a collection of extension definitions.
    /// </summary>
    public class ExtensionCatalog : ComposablePartCatalog
    {
        private readonly object lockObject = new object();

        private IEnumerable<IExtensionDefinition> definitions;

        private IQueryable<ComposablePartDefinition> _parts;

        ///<summary>
        /// Gets the part definitions that are contained in the catalog.
        ///</summary>
        ///
        ///<returns>
        /// The <see cref="T:System.Collections.Generic.IQueryable`1"/> of <see cref="T:System.ComponentModel.Composition.Primitives.ComposablePartDefinition"/> objects that are contained in the catalog.
        ///</returns>
        public override IQueryable<ComposablePartDefinition> Parts
        {
            get
            {
                // Parts are built lazily and once; the definitions sequence is enumerated only on
                // the first read, so later changes to it are not picked up.
                if (this._parts == null)
                {
                    lock (this.lockObject)
                    {
                        // Rechecked under the lock so two threads reading at once build the list
                        // only once.
                        if (this._parts == null)
                        {
                            var parts = new List<ComposablePartDefinition>();
                            foreach (var definition in this.definitions)
                            {
                                parts.Add(CreatePartDefinition(definition));
                            }

                            // Assigned only after the list is complete, so no reader sees a
                            // partial set. If a definition throws, the field stays null and the
                            // next read retries. An empty sequence gives an empty catalog.
                            this._parts = parts.AsQueryable();
                        }
                    }
                }

                return this._parts;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionCatalog"/> class.
        /// </summary>
        /// <param name="definitions">The definitions.</param>
        /// <exception cref="ArgumentNullException"><paramref name="definitions"/> is <see langword="null"/>.</exception>
        public ExtensionCatalog(IEnumerable<IExtensionDefinition> definitions)
        {
            // The params constructor forwards here as well, so a null array is rejected here too.
            Requires.NotNull(definitions, nameof(definitions));

            this.definitions = definitions;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionCatalog"/> class.
        /// </summary>
        /// <param name="definitions">The definitions.</param>
        /// <exception cref="ArgumentNullException"><paramref name="definitions"/> is <see langword="null"/>.</exception>
        public ExtensionCatalog(params IExtensionDefinition[] definitions)
        : this(definitions.AsEnumerable())
        {
        }

        private static ComposablePartDefinition CreatePartDefinition(IExtensionDefinition definition)
        {
            return new ExtensionPartDefinition(definition);
        }
    }
}
