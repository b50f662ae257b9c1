/*
 * Reaches another ICommand only through a weak reference and forwards CanExecute and Execute to it
 * while it is alive. Once it is collected, CanExecute returns false and Execute does nothing.
 */
using System;
using System.Windows.Input;

namespace FenraNo.Commands
{
    /// <summary>
    /// 弱参照ICommand
    /// ICommand.CanExecuteChangedのデリゲートをforwardingするように実装
    /// </summary>
	public class SiCWeakCommand : ICommand
    {
        /// <summary>
        /// Assigned once in the constructor. A null command makes this wrapper act as if its target
        /// were already collected.
        /// </summary>
        private WeakReference _weakCommandReference;

        private ICommand WeakCommand
        {
            get
            {
                ICommand ret = null;
                // The target can still be collected between the IsAlive check and the Target read,
                // and a null result covers that case.
                if (this._weakCommandReference != null && this._weakCommandReference.IsAlive)
                {                    
                    ret = this._weakCommandReference.Target as ICommand;
                }
                return ret;
            }
        }

        public SiCWeakCommand(ICommand command)
        {
            this._weakCommandReference = new WeakReference(command);
        }

        /// <summary>
        /// Command が生きているかどうか
        /// </summary>
        /// <returns>生きていれば true</returns>
        public bool IsAlive( )
        {
            return !( this.WeakCommand == null );
        }

        /// <summary>
        /// コマンドの参照の同期をチェックする
        /// </summary>
        /// <returns>参照が同期していれば true</returns>
        public bool CompareCommand( ICommand command )
        {
            // Compares by reference, so after the target is collected a null argument also
            // matches.
            return ( command == this.WeakCommand );
        }

        /// <summary>
        /// Subscribes to RequerySuggested rather than to the wrapped command's CanExecuteChanged,
        /// so changes the wrapped command raises itself are not forwarded.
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

        /// <summary>
        /// Reads the target once into a local, so the check and the call use the same instance.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            var ret = false;

            var wc = WeakCommand;
            if (wc != null)
            {
                ret = wc.CanExecute(parameter);
            }

            return ret;
        }

        public void Execute(object parameter)
        {
            var wc = WeakCommand;
            if (wc != null)
            {
                wc.Execute(parameter);
            }
        }
    }
}
