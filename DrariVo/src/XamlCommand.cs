using System;
using System.Windows.Input;

namespace DrariVo
{
    /// <summary>A command that runs the action it is made with; it can always execute.</summary>
    public class XamlCommand : ICommand
    {
        private readonly Action action;

        public XamlCommand(Action action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            action();
        }
    }
}
