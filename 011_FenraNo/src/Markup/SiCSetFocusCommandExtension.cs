/*
 * Markup extension giving a ButtonBase a command that moves keyboard focus to an element found by
 * name. The expression tracks that element through SiCElementBinding. When the element is a
 * UIElement, changes to Focusable or IsEnabled trigger a requery, so the button is enabled only
 * while the element can take focus.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace FenraNo.Markup
{
	public class SiCSetFocusCommandExtension : SiCAdapterExtension <ButtonBase , ICommand>
	{
		public SiCSetFocusCommandExtension()
		{}

		public SiCSetFocusCommandExtension( string elementName )
		{
			ElementName = elementName;
		}

		[ConstructorArgument( "elementName" )]
		public string ElementName { get; set; }

		protected override object BindProperty( ButtonBase targetObject , DependencyProperty targetProperty , IServiceProvider serviceProvider )
		{
			return new SetFocusCommandExpression( targetObject , targetProperty , ElementName );
		}

		private class SetFocusCommandExpression : SiCCommandExpression <ButtonBase>
		{
			private readonly SiCElementBinding <DependencyObject> elementBinding ;
			private IInputElement target ;

			internal SetFocusCommandExpression( ButtonBase targetObject , DependencyProperty targetProperty, string elementName ) : base( targetObject , targetProperty )
			{
				elementBinding = new SiCElementBinding <DependencyObject>( targetObject , elementName , EElementBindingSource.Default, elementBinding_ElementChanged );
			}

			private void elementBinding_ElementChanged( object sender , SiCObjectChangedEventArgs < DependencyObject > args )
			{
				// An element that does not implement IInputElement becomes a null target, which
				// makes CanExecute false.
				Target = args.NewElement as IInputElement ?? args.NewElement as IInputElement ;
			}

			/// <summary>
			/// Moves both change handlers from the old element to the new one; one handler serves
			/// both events because they share the DependencyPropertyChangedEventHandler signature.
			/// </summary>
			private IInputElement Target
			{
				get
				{
					return target;
				}
				set
				{
					if (target == value)
						return;

					UIElement uiTarget = target as UIElement;
					if (uiTarget != null)
					{
						uiTarget.FocusableChanged -= target_FocusableChanged;
						uiTarget.IsEnabledChanged -= target_FocusableChanged;
					}

					target = value;

					uiTarget = target as UIElement;
					if (uiTarget != null)
					{
						uiTarget.FocusableChanged += target_FocusableChanged;
						uiTarget.IsEnabledChanged += target_FocusableChanged ;
					}
				}
			}

			private void target_FocusableChanged( object sender , DependencyPropertyChangedEventArgs e )
			{
				CommandManager.InvalidateRequerySuggested();
			}

			protected override bool CanExecute( object parameter )
			{
				return Target != null && (Target.Focusable && Target.IsEnabled);
			}

			/// <summary>
			/// CanExecute is checked again, so calling Execute while the target is missing, not
			/// focusable or disabled does nothing.
			/// </summary>
			protected override void Execute( object parameter )
			{
				if (CanExecute( parameter ))
				{
					Target.Focus();
				}
			}
		}
	}
}
