/*
 * Implements ICommand by handing Execute and CanExecute to the delegates given to the constructor,
 * using an always-true predicate when none is given.
 */
using System;
using System.Windows.Input;

namespace PLM_CAD.Core.Commands
{
  public class RelayCommand : ICommand
  {

    #region Fields  

    private Action<object> _Execute { get; set; }
    private Predicate<object> _CanExecute { get; set; }

    #endregion

    #region Constructors  

    public RelayCommand(Action<object> ExecuteMethod, Predicate<object> CanExecuteMethod = null)
    {
      // A missing execute delegate fails here at construction rather than later when the command
      // runs.
      _Execute = ExecuteMethod ?? throw new ArgumentNullException("ExecuteMethod");
      _CanExecute = CanExecuteMethod ?? (x => true);
    }
    #endregion

    #region ICommand Members  

    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter) => _CanExecute.Invoke(parameter);

    public void Execute(object parameter) => _Execute.Invoke(parameter);

    public void RaiseCanExecuteChanged() => CommandManager.InvalidateRequerySuggested();
    #endregion
  }
}
