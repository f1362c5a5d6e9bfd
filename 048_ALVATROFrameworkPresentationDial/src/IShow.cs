/*
 * Abstracts how MessageDialog displays its built window, so that the blocking show step can be
 * replaced.
 */
using System.Windows;

namespace ALVATRO.Framework.Presentation.Dialogs
{
    internal interface IShow
    {
        void Dialog(Window window);
    }
}
