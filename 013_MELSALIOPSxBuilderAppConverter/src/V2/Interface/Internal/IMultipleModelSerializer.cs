/*
 * Exposes several data models with their settings through a getter-only dictionary keyed by
 * string.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Internal
{
    /*************************************************/
    public interface IMultipleModelSerializer
    {
        IDictionary<string, DataModelWithSettings> ModelList { get; }
    }
    /*************************************************/
}
