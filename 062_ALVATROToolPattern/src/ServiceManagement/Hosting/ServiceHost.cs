/*
 * Hosts a WCF service of type TService for the lifetime of this object: the constructor builds and
 * opens the host, and Dispose closes it, falling back to Abort when a graceful close fails.
 */
using System.ServiceModel;
using System;

namespace ALVATRO.ToolPattern.ServiceManagement.Hosting
{
    public class ServiceHost<TService> : IDisposable where TService : class
    {
        /// <summary>
        /// Null after disposal, which makes a second Dispose call do nothing.
        /// </summary>
        private System.ServiceModel.ServiceHost serviceHost;

        public ServiceHost()
        {
            CreateHost();
        }

        /// <summary>
        /// The finalizer passes false, so the host is not closed from the finalizer thread.
        /// </summary>
        ~ServiceHost()
        {
            Dispose(false);
        }

        protected void CreateHost()
        {
            // Endpoints come from the application's configuration for this service type; Open
            // failures propagate out of the constructor.
            serviceHost = new System.ServiceModel.ServiceHost(typeof(TService));
            serviceHost.Open();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && serviceHost != null)
            {
                try
                {
                    // Close waits for pending work; faulted, communication and timeout failures
                    // abort instead so the host is still torn down.
                    serviceHost.Close();
                }
                catch (CommunicationObjectFaultedException)
                {
                    // Non-gracefully finish with the object
                    serviceHost.Abort();
                }
                catch (CommunicationException)
                {
                    // Non-gracefully finish with the object
                    serviceHost.Abort();
                }
                catch (TimeoutException)
                {
                    // Non-gracefully finish with the object
                    serviceHost.Abort();
                }
                serviceHost = null;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the host is already released.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
