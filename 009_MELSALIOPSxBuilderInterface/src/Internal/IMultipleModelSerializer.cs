/*
 * Exposes several data models with their settings through one string-keyed dictionary.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.PSxBuilder.Interface.Internal
{
    public interface IMultipleModelSerializer
    {
        IDictionary<string, DataModelWithSettings> ModelList { get; }
    }
}
