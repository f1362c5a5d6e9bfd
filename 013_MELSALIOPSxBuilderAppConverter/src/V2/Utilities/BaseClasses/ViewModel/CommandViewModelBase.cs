/*
 * Pairs a display label with a command for a view model to expose. Both are fixed at construction,
 * and the command must not be null, while the label may be null or empty.
 */
using System;
using System.Windows.Input;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
    public class CommandViewModelBase
    {
        #region Constructeur

        public CommandViewModelBase(string displayName, ICommand command)
        {
            if (command == null)
                throw new ArgumentNullException("Command should not be null");

            DisplayName = displayName;
            Command = command;
        }
        #endregion

        #region Properties

        public ICommand Command
        {
            get;

            private set;
        }

        public string DisplayName
        {
            get;
            private set;
        }
        #endregion
    }
}
