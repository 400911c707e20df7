/*
 * Adapts delegates to WPF's ICommand. Execute forwards to the given action. CanExecute asks the
 * optional predicate. Re-evaluation is left to WPF's CommandManager.
 */
using System;
using System.Windows.Input;

namespace DialogFensterTest2.ViewModel.Instrastructure
{
    /// <summary>
    /// Command, der die Ausführung an die übergebenen Methoden weiterreicht
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _Execute;
        private readonly Predicate<object> _CanExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _Execute = execute;
            _CanExecute = canExecute;
        }

        /// <summary>
        /// Handlers are attached to CommandManager.RequerySuggested, so WPF re-queries CanExecute
        /// after input events without the command raising anything itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always executable.
            return _CanExecute == null || _CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _Execute(parameter);
        }
    }
}
