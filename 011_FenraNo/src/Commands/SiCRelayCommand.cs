/*
 * Adapts an action and an optional predicate to ICommand, passing the command parameter unchanged
 * to both.
 */
using System;
using System.Windows.Input;


namespace FenraNo.Commands
{
    /// <summary>
    /// ICommandの実装
    /// </summary>
    public class SiCRelayCommand : ICommand
    {
        /// <summary>
        /// 実行したいメソッドを指定
        /// </summary>
        public Action<object> ExecuteHandler { get; private set; }

        /// <summary>
        /// 実行可能である場合はtrueを返すメソッドを指定
        /// </summary>
        public Predicate<object> CanExecuteHandler { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="execute">実行したいメソッド</param>
        /// <param name="canExecute">実行可能である場合はtrueを返すメソッド</param>
        public SiCRelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            // Only the action is required.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.ExecuteHandler = execute;
            this.CanExecuteHandler = canExecute;
        }

        /// <summary>
        /// CanExecuteHandler変更通知
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers go straight to the static CommandManager.RequerySuggested, so this command
            // keeps no handler list and signals a change whenever WPF requeries command states.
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
        /// 実行できるかどうかのテスト
        /// </summary>
        /// <param name="parameter">exetute()に渡されるパラメータ</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate, the command can always run.
            return this.CanExecuteHandler == null || this.CanExecuteHandler.Invoke(parameter);
        }

        /// <summary>
        /// 実行
        /// </summary>
        /// <param name="parameter">関連する任意のデータ</param>
        public void Execute(object parameter)
        {
            this.ExecuteHandler.Invoke(parameter);
        }
    }
}
