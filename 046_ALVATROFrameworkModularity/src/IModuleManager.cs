/*
 * Contract for starting and stopping modules, one by id or all at once. It offers synchronous
 * calls and Begin/End asynchronous pairs, and one BeginRun overload also reports progress as a
 * double.
 */
using System;

namespace ALVATRO.Framework.Modularity
{
    public interface IModuleManager
    {
        IModuleCatalog Catalog
        {
            get;
        }

        void Run(string moduleId);

        IAsyncResult BeginRun(AsyncCallback callback, object state);

        IAsyncResult BeginRun(Action<double> progress, AsyncCallback callback, object state);

        void EndRun(IAsyncResult result);

        void Stop(string moduleId);

        IAsyncResult BeginStop(AsyncCallback callback, object state);

        void EndStop(IAsyncResult result);

        void StopModules();
    }
}
