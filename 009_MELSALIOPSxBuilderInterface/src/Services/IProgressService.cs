/*
 * A progress indicator with settable Label and Description and a Changed event; visibility changes
 * only through Show and Hide, since IsVisible has no setter.
 */
using System;
using MELSALIO.PSxBuilder.Interface.Events;

namespace MELSALIO.PSxBuilder.Interface.Services
{
    public interface IProgressService
    {
        event EventHandler<IProgressServiceChangedArgument> Changed;

        string Label { get; set; }

        string Description { get; set; }

        bool IsVisible { get; }

        void Show();

        void Hide();
    }
}
