using System;
using System.Windows.Input;

namespace Lorvalor.Platform.Setup.Model.Commands
{
    /// <summary>
    /// Command that runs an action; WPF asks CanExecute again whenever the command manager
    /// suggests a requery.
    /// </summary>
    internal class CommandHandler : ICommand
    {
        private readonly Action<object> _action;
        private readonly Func<bool> _canExecute;

        public CommandHandler(Action<object> action, Func<bool> canExecute)
        {
            _action = action;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute();
        }

        public void Execute(object parameter)
        {
            _action(parameter);
        }
    }
}
