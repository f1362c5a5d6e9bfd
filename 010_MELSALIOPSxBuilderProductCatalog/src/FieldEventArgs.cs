/*
 * Carries one field configuration model as event data; the constructor stores it and Field exposes
 * it, settable only inside the class.
 */
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog
{
    public class FieldEventArgs : IFieldEventArgs
    {
        public FieldEventArgs(IFieldConfigurationModel field)
        {
            this.Field = field;
        }

        public IFieldConfigurationModel Field { get; private set; }
    }
}
