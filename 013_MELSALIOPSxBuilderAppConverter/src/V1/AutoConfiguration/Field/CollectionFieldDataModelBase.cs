/*
 * Narrows the generic field base to fields whose value is a sequence of reference-type elements,
 * and ties it to ICollectionField. It adds no state or behavior of its own.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    public abstract class CollectionFieldDataModelBase<BaseValueType_> : GenericFieldDataModelBase<IEnumerable<BaseValueType_>>, ICollectionField<BaseValueType_>
        where BaseValueType_ : class
    {
        protected CollectionFieldDataModelBase() { }
    }
}
