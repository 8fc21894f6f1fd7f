/*
 * Wraps an execute delegate and an optional can-execute predicate as a WPF ICommand, so commands
 * can be built from lambdas.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // execute is required; canExecute may be null, in which case CanExecute always returns
            // true.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            this.execute = execute;
            this.canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        /// <summary>
        /// Handlers are attached to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute
        /// whenever it suggests a requery, for example after input or focus changes; this command
        /// never raises the event itself.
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

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
