/*
 * Declares two delegate signatures: a parameterless callback returning bool, and a handler
 * receiving a GlobalData sender and string key.
 */
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.Utilities
{
    public delegate bool EventFunctionTemplate();

    public delegate void DataChangedEventHandler(GlobalData sender, string key);
}
