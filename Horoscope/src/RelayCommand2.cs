using System;
using System.Collections.Generic;
using System.Windows.Input;

public sealed class RelayCommand2<T> : ICommand
{
   
    readonly Action<T> _execute = null;
    readonly Func<T, bool> _canExecute = null;
    bool isRequeryDisabled;
    

    /// <summary>
    /// executeMethod is required; a null canExecuteMethod means the command can always run.
    /// raiseMethod sets the starting requery-disabled state.
    /// </summary>
    public RelayCommand2(Action<T> executeMethod, Func<T, bool> canExecuteMethod, bool raiseMethod)
    {
        if (executeMethod == null)
        {
            throw new ArgumentNullException("executeMethod");
        }
        _execute = executeMethod;
        _canExecute = canExecuteMethod;
        isRequeryDisabled = raiseMethod;
        
    }

    public bool CanExecute(T parameter)
    {
        return _canExecute == null ? true : _canExecute(parameter);
    }

    public void Execute(T parameter)
    {
        if (_execute != null)
        {
            _execute(parameter);
        }
    }

    public void Release()
    {
        ReleaseHandlers();
    }

    protected void ReleaseHandlers()
    {
        WeakEventHelper.RaiseLiveHandlers(_handlerReferences);
    }

    public bool GetIsEnabled()
    {
        return isRequeryDisabled;
    }

    /// <summary>
    /// Moves the tracked handlers off or onto the requery path before flipping the flag. Setting
    /// the current value does nothing.
    /// </summary>
    public void SetIsEnabled(bool state)
    {
        if (isRequeryDisabled != state)
        {
            if (state)
            {
                WeakEventHelper.DetachRequeryHandlers(_handlerReferences);
            }
            else
            {
                WeakEventHelper.AttachRequeryHandlers(_handlerReferences);
            }
            isRequeryDisabled = state;
        }
    }

    List<WeakReference> _handlerReferences;

    /// <summary>
    /// Occurs when changes occur that affect whether or not
    /// the command should execute.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
        add
        {
            // Handlers join CommandManager.RequerySuggested only while requery is enabled, but are
            // always tracked so SetIsEnabled can attach them later.
            if (!isRequeryDisabled)
            {
                CommandManager.RequerySuggested += value;
            }
            WeakEventHelper.AddWeakHandlerWithCapacity(ref _handlerReferences, value, 2);
        }
        remove
        {
            if (!isRequeryDisabled)
            {
                CommandManager.RequerySuggested -= value;
            }
            WeakEventHelper.RemoveWeakHandler(_handlerReferences, value);
        }
    }

    bool ICommand.CanExecute(object parameter)
    {
        // A null cannot be cast to a value type, so it counts as executable only when no predicate
        // was given.
        if (parameter == null && typeof(T).IsValueType)
        {
            return (_canExecute == null);
        }
        return CanExecute((T)parameter);
    }

    void ICommand.Execute(object parameter)
    {
        Execute((T)parameter);
    }
}
