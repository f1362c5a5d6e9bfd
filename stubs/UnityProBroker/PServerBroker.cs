// Stand-in for Unity Pro's UnityProBroker library (COM interop): PServerBroker starts a Unity Pro server
// application (here the in-memory UnityProServer.Application), with or without a start context holding the
// text of an XPDF start file; IHealthServerGen tells whether the broker's server is alive.
namespace UnityProBroker
{
    public interface IHealthServerGen
    {
        /// <summary>Non-zero while the server runs.</summary>
        short IsAlive();
    }

    /// <summary>The start context of an application: the XPDF start file's text.</summary>
    public class PServerBrokerContext
    {
        public string XpdfContext { get; set; }
    }

    public class PServerBroker : IHealthServerGen
    {
        private UnityProServer.Application _application;

        public UnityProServer.Application NewApplication()
        {
            _application = new UnityProServer.Application(null);
            return _application;
        }

        public void NewApplicationWithPServerBrokerContext(PServerBrokerContext context, out UnityProServer.Application application)
        {
            _application = new UnityProServer.Application(context == null ? null : context.XpdfContext);
            application = _application;
        }

        public short IsAlive()
        {
            return (short)(_application != null ? 1 : 0);
        }
    }
}
