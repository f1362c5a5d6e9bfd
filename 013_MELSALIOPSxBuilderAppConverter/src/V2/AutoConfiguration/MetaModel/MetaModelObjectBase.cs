/*
 * Abstract base for definition objects. On top of a dynamic property list, it gives each one a
 * catalog, name, short and long descriptions, tooltip and visibility flag.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.MetaModel
{
    public abstract class MetaModelObjectBase : DynamicPropertyList, IConfigurationItem
    {
        public ICatalog Catalog { get; set; }
        public string Name { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string Tooltip { get; set; }

        /// <summary>
        /// Empty by default; subclasses may override it to clear state of their own.
        /// </summary>
        public virtual void Reset()
        {
            
        }

        public bool IsVisible { get; set; }

        protected MetaModelObjectBase()
        {

        }
    }
}
