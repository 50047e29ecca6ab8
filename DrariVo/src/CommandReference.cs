/*
 * Wraps another ICommand in a Freezable so it can sit in resources and be bound, passing
 * CanExecute and Execute on to the wrapped Command. When Command changes, the property callback
 * moves this object's CanExecuteChanged handlers from the old command to the new one, so listeners
 * follow whichever command is current.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace DrariVo
{
    public partial class CommandReference : Freezable, ICommand
    {
        #region Public Events

        public event EventHandler CanExecuteChanged;

        #endregion Public Events

        #region Public Fields

        /// <summary>
        /// The callback registered here keeps the event subscriptions in step with Command, whether
        /// the value comes from SetValue or from a binding.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CommandReference), new PropertyMetadata(new PropertyChangedCallback(OnCommandChanged)));

        #endregion Public Fields

        #region Public Properties

        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Returns false while no command is set, so a bound control stays disabled until Command
        /// is assigned.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (Command != null)
            {
                return Command.CanExecute(parameter);
            }
            return false;
        }

        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The handlers moved are those attached to this object's event at the moment Command
        /// changes; if none are attached, the delegate is null and the remove and add have no
        /// effect.
        /// </summary>
        private static void OnCommandChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            CommandReference commandReference = dependencyObject as CommandReference;
            ICommand oldCommand = e.OldValue as ICommand;
            ICommand newCommand = e.NewValue as ICommand;

            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= commandReference.CanExecuteChanged;
            }
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += commandReference.CanExecuteChanged;
            }
        }
        #endregion Private Methods

        /// <summary>
        /// Freezable calls this factory when it needs a new instance to copy into.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new CommandReference();
        }
    }
}
