// Stand-in for Prism's DelegateCommand and DelegateCommand<T> (Prism.Core), which are not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// What both commands share: CanExecuteChanged, raised on the thread that built the command.
    /// </summary>
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;

        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            if (synchronizationContext != null && synchronizationContext != SynchronizationContext.Current)
                synchronizationContext.Post(_ => CanExecuteChanged?.Invoke(this, EventArgs.Empty), null);
            else
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises CanExecuteChanged whenever the object that owns the property, e.g. <c>() => Source</c>,
        /// reports that property changed.
        /// </summary>
        protected void Observe<T>(Expression<Func<T>> propertyExpression)
        {
            var member = (MemberExpression)propertyExpression.Body;
            var owner = Expression.Lambda<Func<object>>(member.Expression).Compile()() as INotifyPropertyChanged;
            if (owner != null)
                owner.PropertyChanged += (s, e) => { if (e.PropertyName == member.Member.Name) RaiseCanExecuteChanged(); };
        }

        bool ICommand.CanExecute(object parameter) => CanExecuteParameter(parameter);
        void ICommand.Execute(object parameter) => ExecuteParameter(parameter);
        protected abstract bool CanExecuteParameter(object parameter);
        protected abstract void ExecuteParameter(object parameter);
    }

    /// <summary>
    /// A command without a parameter; it can always run unless a can-execute check is given.
    /// </summary>
    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action executeMethod;
        private readonly Func<bool> canExecuteMethod;

        public DelegateCommand(Action execute) : this(execute, () => true) { }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            this.executeMethod = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecuteMethod = canExecute ?? throw new ArgumentNullException(nameof(canExecute));
        }

        public void Execute() => executeMethod();

        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            Observe(propertyExpression);
            return this;
        }

        protected override bool CanExecuteParameter(object parameter) => canExecuteMethod();
        protected override void ExecuteParameter(object parameter) => Execute();
    }

    /// <summary>
    /// A command whose parameter, e.g. a binding's CommandParameter, is passed on as a T.
    /// </summary>
    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> execute) : this(execute, _ => true) { }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            this.executeMethod = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecuteMethod = canExecute ?? throw new ArgumentNullException(nameof(canExecute));
        }

        public void Execute(T parameter) => executeMethod(parameter);

        protected override bool CanExecuteParameter(object parameter) => canExecuteMethod((T)parameter);
        protected override void ExecuteParameter(object parameter) => Execute((T)parameter);
    }
}
