/*
 * Abstract base whose Configure succeeds only once per instance; any later call throws.
 */
using System;

namespace JaldaVex.Business
{
    public abstract class StateMachineConfigurator<T>
    {
        private bool configured = false;
        public void Configure()
        {
            if (configured) throw new Exception(Messages.CanConfigureOnlyOnce);
            configured = true;
        }
    }
}
