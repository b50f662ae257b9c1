using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using SiCrossControls;

namespace FenraNo.CustomControls
{
	/// <summary>
	/// Defines a service that provides different ways to enhance the <see cref="TextBlock"/> in easy ways.
	/// </summary>
	public class SiCTextBlockService
	{
		#region Attached dependency properties

		#region IsTextTrimmedKey
		/// <summary>
		/// Key for <see cref="IsTextTrimmedProperty"/>.
		/// </summary>
		/// <remarks>We have to create a strong reference to the key or it will be Garbage Collected. /// </remarks>
		public static readonly DependencyPropertyKey IsTextTrimmedKey =
			DependencyProperty.RegisterAttachedReadOnly("IsTextTrimmed", typeof(bool), typeof(SiCTextBlockService),
			new PropertyMetadata(false));

		/// <summary>
		/// A Dependency object that can be read form the outside
		/// </summary>
		public static readonly DependencyProperty IsTextTrimmedProperty = IsTextTrimmedKey.DependencyProperty;
		#endregion

		#endregion
		#region Constructor

		/// <summary>
		/// <para>Static constructor of <see cref="SiCTextBlockService"/></para>
		/// <para>Registers a class handler for the <see cref="FrameworkElement.SizeChangedEvent"/> of every <see cref="SiCTextBlock"/>.</para>
		/// </summary>
		static SiCTextBlockService()
		{
			// If we changed a property in a TextBox, maybe we have to refresh our TextTrimming-State.
			EventManager.RegisterClassHandler(typeof(SiCTextBlock), FrameworkElement.SizeChangedEvent,
											  new SizeChangedEventHandler(OnTextBlockSizeChanged), true);
		}
		#endregion
		#region Getter & Setter

		/// <summary>
		/// Returns the Attached Property IsTextTrimmed of a <see cref="SiCTextBlock" />
		/// </summary>
		[Category("Evvovik")]
		[Description("Gibt einen Wert zurück, der angibt ob der Text des gegebenen TextBlocks getrimmt ist.")]
		[AttachedPropertyBrowsableForType(typeof(SiCTextBlock))]
		public static bool GetIsTextTrimmed(SiCTextBlock target)
		{
			return (bool)target.GetValue(IsTextTrimmedProperty);
		}

		/// <summary>
		/// Sets the Attached Property IsTextTrimmed of a <see cref="SiCTextBlock" />
		/// </summary>
		/// <param name="target"></param>
		/// <param name="value"></param>
		private static void SetIsTextTrimmed(SiCTextBlock target, Boolean value)
		{
			// Setting a DependencyPropertyKey is almost the same as setting a normal property
			target.SetValue(IsTextTrimmedKey, value);
		}

		#endregion
		#region Eventhandle Methods
		/// <summary>
		/// Calculates the Trimming-State of the given parameter
		/// </summary>
		private static Boolean CalculateIsTextTrimmed(SiCTextBlock textBlock)
		{
			// To be able to test we have to wait until the xaml is processed
			// So we return the old state
			if (!textBlock.IsArrangeValid) { return GetIsTextTrimmed(textBlock); }

			// Create a formatted text with the text and font details of the textblock
			var typeface = new Typeface(textBlock.FontFamily, textBlock.FontStyle,
				textBlock.FontWeight, textBlock.FontStretch);
			var formattedText = new FormattedText(textBlock.Text,
				Thread.CurrentThread.CurrentCulture, textBlock.FlowDirection,
				typeface, textBlock.FontSize, textBlock.Foreground);

			formattedText.Trimming = TextTrimming.None;
			var heightUnTrimmed = formattedText.Height;
			formattedText.MaxTextWidth = textBlock.ActualWidth + 1;

			return ((formattedText.Height >= textBlock.ActualHeight) && (formattedText.Height != heightUnTrimmed));
		}

		/// <summary>
		/// <para>Called after the size of a <see cref="TextBlock"/> has changed.</para>
		/// <para>Checks if the text of the TextBlock must be trimmed.</para>
		/// </summary>
		public static void OnTextBlockSizeChanged(Object sender, SizeChangedEventArgs e)
		{
			var textBlock = sender as SiCTextBlock;
			if (textBlock == null) { return; }

			// WPF only supports global TextTrimming, so if this is off we do not have to check it.
			// Useful especially for tooltips with trimmimg enabled, because the will now recognised
			// as "trimmed" by this service.
			if (textBlock.TextTrimming == TextTrimming.None)
			{
				SetIsTextTrimmed(textBlock, false);
				return;
			}

			SetIsTextTrimmed(textBlock, CalculateIsTextTrimmed(textBlock));
		}
		#endregion
	}
}
