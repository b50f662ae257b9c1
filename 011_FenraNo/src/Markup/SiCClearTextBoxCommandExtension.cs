/*
 * Markup extension producing a command that empties a TextBox found by element name and, by
 * default, gives it focus afterwards. The returned expression tracks the named TextBox through
 * SiCElementBinding and listens to its TextChanged. When the text switches between empty and
 * non-empty it asks WPF to requery commands, so a bound button is enabled only while there is
 * text.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace FenraNo.Markup
{
	public class SiCClearTextBoxCommandExtension : SiCAdapterExtension <DependencyObject , ICommand>
	{
		public SiCClearTextBoxCommandExtension()
		{
			SetFocus = true;
		}

		public SiCClearTextBoxCommandExtension( string elementName )
		{
			SetFocus = true;
			ElementName = elementName;
		}

		[ConstructorArgument( "elementName" )]
		[Description( "Die zu löschende TextBox" )]
		public string ElementName { get; set; }

		[DefaultValue( true )]
		[Description( "Bestimmt ob Focus nach dem Löschen der TextBox auf TextBox gesetzt wird.")]
		public bool SetFocus {set ; get ;}

		/// <summary>
		/// The expression object itself becomes the value of the target property and serves as its
		/// ICommand.
		/// </summary>
		protected override object BindProperty( DependencyObject targetObject , DependencyProperty targetProperty , IServiceProvider serviceProvider )
		{
			return
				new SiCClearTextBoxCommandExpression( targetObject , targetProperty , ElementName , SetFocus );
		}

		private class SiCClearTextBoxCommandExpression : SiCCommandExpression <DependencyObject>
		{
			private readonly SiCElementBinding <TextBox> elementBinding;
			private bool setFocus;

			internal SiCClearTextBoxCommandExpression( DependencyObject targetObject , DependencyProperty targetProperty , string elementName , bool setFocus )
				: base( targetObject , targetProperty )
			{
				elementBinding = new SiCElementBinding<TextBox>( targetObject , elementName , EElementBindingSource.Default , elementBinding_ElementChanged );
				this.setFocus = setFocus;
			}

			private void elementBinding_ElementChanged( object sender , SiCObjectChangedEventArgs <TextBox> args )
			{
				Target = args.NewElement;
			}

			/// <summary>
			/// Moves the TextChanged subscription from the old TextBox to the new one and
			/// recomputes HasText; assigning the same instance again does nothing.
			/// </summary>
			private TextBox Target
			{
				get
				{
					return target;
				}
				set
				{
					if (target == value)
						return;

					if (target != null)
					{
						target.TextChanged -= target_TextChanged;
					}

					target = value;

					if (target != null)
					{
						target.TextChanged += target_TextChanged;
					}

					HasText = !string.IsNullOrEmpty( target?.Text );
				}
			}

			/// <summary>
			/// A requery is requested only when the flag actually flips; the getter reports false
			/// whenever no TextBox is bound, even if the stored flag is still true.
			/// </summary>
			private bool HasText
			{
				get
				{
					return target != null && hasText ;
				}
				set
				{
					if (value != hasText)
					{
						hasText = value;
						CommandManager.InvalidateRequerySuggested();
					}
				}
			}

			private void target_TextChanged( object sender , TextChangedEventArgs e )
			{
				HasText = !string.IsNullOrEmpty( target?.Text );
			}

			protected override bool CanExecute( object parameter )
			{
				return HasText;
			}

			/// <summary>
			/// CanExecute is checked again, so a call with no target or empty text does nothing;
			/// clearing Text raises TextChanged, which turns HasText off.
			/// </summary>
			protected override void Execute( object parameter )
			{
				if (CanExecute( parameter ))
				{
					target.Text = string.Empty;
					if (setFocus)
						target.Focus();
				}
			}

			private TextBox target;
			private bool hasText;
		}
	}
}
