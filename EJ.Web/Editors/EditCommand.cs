/*
 * Adapts a parameterless action to ICommand so it can be bound to the designer link. The command
 * is always executable, so CanExecuteChanged has empty accessors and never fires.
 */
using System;
using System.Windows.Input;

namespace EJ.Web.Editors
{
    public class EditCommand : ICommand
    {
        private Action _clickAction;

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public EditCommand(Action a)
        {
            _clickAction = a;
        }

        bool ICommand.CanExecute(object parameter)
        {
            return true;
        }

        void ICommand.Execute(object parameter)
        {
            _clickAction.Invoke();
        }
    }
}
