/*
 * Holds the current logging service and forwards records to it; while no service is set, writes
 * are dropped silently instead of throwing.
 */
namespace ALVATRO.ToolPattern.Logging.Service
{
    internal class LogServiceWrapper
    {
        private ILoggingService _workerService;

        public ILoggingService WorkerService
        {
            get
            {
                return _workerService;
            }
            set
            {
                _workerService = value;
            }
        }

        public void Write(ILogRecord record)
        {
            if (_workerService != null)
            {
                _workerService.Write(record);
            }
        }
    }
}
