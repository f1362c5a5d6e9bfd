/*
 * Describes one area of the configuration: its name, the interface its configuration implements,
 * the mandatory flag, count bounds, and field associations that are shared or depend on each
 * other. Duplicate turns this definition into a configuration object by finding an implementation
 * of Interface and constructing it with this definition.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.MetaModel
{
    public class AreaMetaModel : MetaModelObjectBase, IAreaDefinition
    {
        public AreaMetaModel()
        {
            // Only SharedFieldAssociations starts as an empty list. FieldAssociationDependencies
            // stays null until it is assigned.
            SharedFieldAssociations = new List<IFieldAssociation>();
        }

        public string AreaName { get; set; }
        public Type Interface { get; set; }
        public bool IsMandatory { get; set; }

        public int MaximumCount { get; set; }

        public int MinimumCount { get; set; }

        public int MaximumSegmentCount { get; set; }

        public Dictionary<IFieldAssociation, List<IFieldAssociation>> FieldAssociationDependencies
        {
            get; set;
        }

        public List<IFieldAssociation> SharedFieldAssociations { get; set; }

        public IAreaConfiguration Duplicate()
        {
            var implementationType = this.Interface.FindImplementationOf();

            IAreaConfiguration duplicate;
            try
            {
                // The implementation needs a public constructor that takes this definition as its
                // only argument. Any failure is rethrown as InvalidOperationException naming the
                // type, with the cause kept as the inner exception.
                duplicate = (IAreaConfiguration)Activator.CreateInstance(implementationType, this);
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException(
                    $"Unable to instantiate [{implementationType.Name}]",
                    exception);
            }

            return duplicate;
        }
    }
}
