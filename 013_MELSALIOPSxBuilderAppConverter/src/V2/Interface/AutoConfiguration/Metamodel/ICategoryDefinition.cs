/*
 * Describes a category metamodel by its area names and interface type, and produces category
 * configurations through Duplicate.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel
{
	/*************************************************/

	public interface ICategoryDefinition : IConfigurationItem
	{
		/// <summary>
		/// Areas are named by string, not referenced directly.
		/// </summary>
		String[] Areas { get; }

		Type Interface { get; }

		ICategoryConfiguration Duplicate();
	}

	/*************************************************/
}
