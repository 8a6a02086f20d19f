// Stand-in for Prism.Forms (not served here): DelegateCommand and DelegateCommand<T>.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        /// <summary>
        /// Raised at once on the calling thread, where Prism posts it to the synchronization
        /// context the command was created on.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _execute;
        private Func<bool> _canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            // A null canExecute means always true here, where Prism's constructor throws.
            _canExecute = canExecute ?? (() => true);
        }

        public override bool CanExecute(object parameter) => _canExecute();

        public override void Execute(object parameter)
        {
            // Runs only while CanExecute holds, where Prism's DelegateCommand runs the action
            // without checking.
            if (CanExecute(parameter))
                _execute();
        }

        /// <summary>
        /// The command can run while the property reads true, and tells its button again each time
        /// the property's owner raises a change of it.
        /// </summary>
        public DelegateCommand ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            _canExecute = canExecuteExpression.Compile();
            if (canExecuteExpression.Body is MemberExpression member)
            {
                var owner = Expression.Lambda<Func<object>>(Expression.Convert(member.Expression, typeof(object))).Compile()();
                if (owner is INotifyPropertyChanged notifier)
                {
                    notifier.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == member.Member.Name)
                            RaiseCanExecuteChanged();
                    };
                }
            }
            return this;
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute ?? (_ => true);
        }

        public override bool CanExecute(object parameter) => _canExecute((T)parameter);

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute((T)parameter);
        }
    }
}
