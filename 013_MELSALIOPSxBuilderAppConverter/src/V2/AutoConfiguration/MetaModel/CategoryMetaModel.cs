/*
 * Definition of a category, listing its area names and the interface of its configuration type.
 * Duplicate finds an implementation of that interface and instantiates it with this definition.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.MetaModel
{
    public class CategoryMetaModel : MetaModelObjectBase, ICategoryDefinition
    {
        public string[] Areas { get; set; }
        public Type Interface { get; set; }

        public ICategoryConfiguration Duplicate()
        {
            var implementationType = this.Interface.FindImplementationOf();

            ICategoryConfiguration duplicate;
            try
            {
                // Requires a public constructor taking this definition. Any failure is wrapped in
                // InvalidOperationException with the original as inner exception.
                duplicate = (ICategoryConfiguration)Activator.CreateInstance(implementationType, this);
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException(
                    $"Unable to instantiate the implementation of [{implementationType.Name}]",
                    exception);
            }
           
            return duplicate;
        }
    }
}
