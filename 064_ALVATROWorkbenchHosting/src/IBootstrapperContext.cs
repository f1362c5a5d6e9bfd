/*
 * Reports startup progress to bound views: a percentage and a user message with change
 * notifications, calls for starting, finishing and progress reports, and suspend and resume.
 */
using System.ComponentModel;

namespace ALVATRO.Workbench.Hosting
{
    public interface IBootstrapperContext : INotifyPropertyChanged
    {
        double ProgressPercentage { get; }

        string UserMessage { get; }

        void ReportStarting(string message);

        void ReportFinished(string message);

        void ReportProgress(double percentage);

        void ReportProgress(string message);

        void Suspend();

        void Resume();
    }
}
