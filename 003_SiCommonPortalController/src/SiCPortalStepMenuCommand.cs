/*
 * An ICommand for step-menu items that carries the item's function Type and IsSelectable flag, so
 * one handler can serve many menu entries. Execute first awaits the ExecuteAsyncCommand delegate
 * with those two values, and only after it completes raises ExecuteCommandWithObject, for
 * RequestConfiguration alone, passing the command parameter along.
 */
using SiCommonPortalInterface;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SiCommonPortalController
{
    public class SiCPortalStepMenuCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;
        public Func<SiEPortalStepMenuItemFunction, bool?, Task> ExecuteAsyncCommand;

        public event Action<SiEPortalStepMenuItemFunction, bool?, object>  ExecuteCommandWithObject;

        public SiEPortalStepMenuItemFunction Type { get; set; }

        public bool? IsSelectable { get; set; }

        /// <summary>
        /// Virtual so a subclass can replace the awaited work; Execute calls it only when the
        /// delegate is set.
        /// </summary>
        protected virtual async Task executeAsyncCommand()
        {
            if (ExecuteAsyncCommand != null)
            {
                await ExecuteAsyncCommand(Type, IsSelectable);
            }
        }

        public bool CanExecute(object parameter)
        {
            // Always executable, so bound controls are never disabled by this command.
            return true;
        }

        public async void Execute(object parameter)
        {
            if (ExecuteAsyncCommand != null)
            {
                await executeAsyncCommand();
            }

            //if this is a configuration request signal client with "ExecuteCommandWithObject"
            if (Type == SiEPortalStepMenuItemFunction.RequestConfiguration)
            {
                if (ExecuteCommandWithObject != null)
                {
                    ExecuteCommandWithObject.Invoke(Type, IsSelectable,  parameter);
                }

            }
        }

    }
}
