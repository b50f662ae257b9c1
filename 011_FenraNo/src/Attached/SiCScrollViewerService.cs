/*
 * Calls BringIntoView on an element each time its attached long value changes. The static
 * BringIntoView(obj) helper writes the current time as a long, so each call normally stores a new
 * value and fires the callback. For an element that is not loaded yet, a one-time Loaded handler
 * waits and runs the call once the element is loaded.
 */
using System;
using System.Windows;

namespace FenraNo.Attached
{
	public class SiCScrollViewerService
	{
		public static readonly DependencyProperty BringIntoViewProperty =
			DependencyProperty.RegisterAttached("BringIntoView", typeof(long), typeof(SiCScrollViewerService), new PropertyMetadata((long)0, BringIntoViewPropertyChanged));

		public static long GetBringIntoView(DependencyObject obj)
		{
			return (long)obj.GetValue(BringIntoViewProperty);
		}

		public static void SetBringIntoView(DependencyObject obj, long value)
		{
			obj.SetValue(BringIntoViewProperty, value);
		}

		/// <summary>
		/// WPF calls this only when the value really changes, so storing the same number again does
		/// nothing.
		/// </summary>
		private static void BringIntoViewPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element != null)
			{
				if (element.IsLoaded)
				{
					element.BringIntoView();
				}
				else
				{
					// Waits for Loaded. The handler below removes itself after its first run.
					element.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(BringIntoView));
				}
			}
		}

		static void BringIntoView(object source, RoutedEventArgs args)
		{
			FrameworkElement element = source as FrameworkElement;
			if (element != null)
			{
				element.BringIntoView();
				// A new delegate for the same static method equals the one added before, so this
				// call removes that handler.
				element.RemoveHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(BringIntoView));
			}
		}

		public static void BringIntoView(DependencyObject obj)
		{
			// Two calls that read the same clock value store equal values, so the second call
			// raises no change.
			obj.SetValue(BringIntoViewProperty, DateTime.Now.ToBinary());
		}
	}
}
