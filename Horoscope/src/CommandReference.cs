/*
 * An ICommand that forwards to the command held in its Command dependency property. CanExecute
 * returns false while no command is set. The inner command's CanExecuteChanged is re-raised with
 * this object as sender. Execute passes straight through to the inner command.
 */
namespace Horoscope
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    public class CommandReference : Freezable, ICommand
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(

               "Command",
               typeof(ICommand),
               typeof(CommandReference),
               new PropertyMetadata(
                   (a, b) =>
                   {
                       // When Command is replaced, the handler is removed from the old command and
                       // attached to the new one. Only the current command's notifications are
                       // relayed, and the old command stops holding a reference to this object.
                       var cr = a as CommandReference;

                       var oldCommand = b.OldValue as ICommand;
                       var newCommand = b.NewValue as ICommand;
                       if (oldCommand != null)
                       {
                           oldCommand.CanExecuteChanged -= cr.OnCommandCanExecuteChanged;
                       }
                       if (newCommand != null)
                       {
                           newCommand.CanExecuteChanged += cr.OnCommandCanExecuteChanged;
                       }
                   }
               )
           );

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool CanExecute(object parameter)
        {
            return Command != null && Command.CanExecute(parameter);
        }

        public event EventHandler CanExecuteChanged;

        private void OnCommandCanExecuteChanged(object sender, EventArgs e)
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// With no Command set this throws NullReferenceException, whereas CanExecute returns
        /// false.
        /// </summary>
        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }

        /// <summary>
        /// Freezable needs this factory to create blank instances when it clones.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new CommandReference();
        }
    }
}
