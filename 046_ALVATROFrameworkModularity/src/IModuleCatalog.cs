/*
 * Contract for the module catalog: lists module hosts, looks one up by id, reports changes through
 * Changed and accepts added configuration.
 */
using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Modularity;

namespace ALVATRO.Framework.Modularity
{
    public interface IModuleCatalog
    {
        IEnumerable<IModuleHost> Modules
        {
            get;
        }

        IModuleHost this[string id]
        {
            get;
        }

        event EventHandler Changed;

        void Initialize();
        void Add(string config);
    }
}
