/*
 * ICommand built from delegates. Without a canExecute delegate, the command is always enabled.
 */
using System.Windows.Input;

namespace IXDENIA.Common.Base.Models
{
    /// <summary>
    /// 命令
    /// </summary>
    public class VMCommand : ICommand
    {
        private readonly Action<object> _Execute;
        private readonly Func<object, bool> _CanExecute;

        public VMCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _Execute = execute;
            _CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers hook CommandManager.RequerySuggested, so WPF re-queries CanExecute on input
            // and focus changes without an explicit raise.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _CanExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => _Execute(parameter);
    }
}
