using System;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Catalog template for a category.
    /// </summary>
    public interface ICategoryDefinition : IConfigurationItem
	{
	    /// <summary>
	    /// Gets the list of area identifier that can use the current category
	    /// </summary>
	    string[] Areas { get; }

	    /// <summary>
	    /// Type of the configuration created by Duplicate.
	    /// </summary>
	    Type Interface { get; }

	    ICategoryConfiguration Duplicate();
	}
}
