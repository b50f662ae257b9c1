/*
 * Base for markup expressions that are themselves commands: the explicit ICommand members forward
 * to the protected abstract CanExecute and Execute, and CanExecuteChanged is tied to
 * CommandManager.RequerySuggested.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace FenraNo.Markup
{
	public abstract class SiCCommandExpression <TObject> : SiCAdapterExpression <TObject> , ICommand
	{
		/// <summary>
		/// Subclasses therefore announce a change by calling
		/// CommandManager.InvalidateRequerySuggested instead of raising their own event.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		bool ICommand.CanExecute( object parameter )
		{
			return CanExecute( parameter );
		}

		void ICommand.Execute( object parameter )
		{
			Execute( parameter );
		}

		protected abstract bool CanExecute( object parameter );
		protected abstract void Execute( object parameter );

		protected SiCCommandExpression( TObject targetObject , DependencyProperty targetProperty )
			: base( targetObject , targetProperty )
		{}
	}
}
