/*
 * Abstracts a folder picker whose ShowDialog returns a bool and which exposes the path through
 * SelectedPath; it is disposable.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Dialogs
{
    using System;
    
    public interface IFolderBrowserDialog : IDisposable
    {
        string Description { get; set; }

        Environment.SpecialFolder RootFolder { get; set; }

        string SelectedPath { get; set; }

        bool ShowNewFolderButton { get; set; }

        void Reset();

        bool ShowDialog();
    }
}
