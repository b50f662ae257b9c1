/*
 * Shows a resize chrome on top of one element through the adorner layer. The constructor creates a
 * single SiCResizeChrome for the adorned element and binds its three resize-mode properties to
 * this adorner's own dependency properties, so setting a mode on the adorner passes it to the
 * chrome. The chrome is the only visual child, and each arrange pass stretches it over the whole
 * adorner area.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Data;
using FenraNo.CustomControls;

namespace FenraNo.Adorners
{
	public class SiCResizeAdorner : Adorner
	{
		/// <summary>
		/// Defaults to Right. The constructor binding carries any change on to the chrome.
		/// </summary>
		public static readonly DependencyProperty HorizontalResizeModesProperty =
			DependencyProperty.Register("HorizontalResizeModes", typeof(SiEHorizontalResizeModes), typeof(SiCResizeAdorner), new FrameworkPropertyMetadata(SiEHorizontalResizeModes.Right));

		public static readonly DependencyProperty VerticalResizeModesProperty =
			DependencyProperty.Register("VerticalResizeModes", typeof(SiEVerticalResizeModes), typeof(SiCResizeAdorner), new FrameworkPropertyMetadata(SiEVerticalResizeModes.Bottom));

		public static readonly DependencyProperty DiagonalResizeModesProperty =
			DependencyProperty.Register("DiagonalResizeModes", typeof(SiEDiagonalResizeModes), typeof(SiCResizeAdorner), new FrameworkPropertyMetadata(SiEDiagonalResizeModes.BottomRight));

		public SiEHorizontalResizeModes HorizontalResizeModes
		{
			get => (SiEHorizontalResizeModes)GetValue(HorizontalResizeModesProperty);
			set => SetValue(HorizontalResizeModesProperty, value);
		}

		public SiEVerticalResizeModes VerticalResizeModes
		{
			get => (SiEVerticalResizeModes)GetValue(VerticalResizeModesProperty);
			set => SetValue(VerticalResizeModesProperty, value);
		}

		public SiEDiagonalResizeModes DiagonalResizeModes
		{
			get => (SiEDiagonalResizeModes)GetValue(DiagonalResizeModesProperty);
			set => SetValue(DiagonalResizeModesProperty, value);
		}

		/// <summary>
		/// The collection is filled in the constructor and holds only the chrome, so this is 1 once
		/// construction is done.
		/// </summary>
		protected override int VisualChildrenCount => visuals.Count;

		public SiCResizeAdorner(FrameworkElement elementToResize) : base(elementToResize)
		{
			this.SnapsToDevicePixels = true;

			chrome = new SiCResizeChrome();
			chrome.ElementToResize = elementToResize;

			// Binding des Properties
			Binding bindingHorizontalResizeModes = new Binding();
			// The adorner itself is the binding source, so changing its property updates the
			// chrome's matching property.
			bindingHorizontalResizeModes.Source = this;
			bindingHorizontalResizeModes.Path = new PropertyPath("HorizontalResizeModes");
			BindingOperations.SetBinding(chrome, SiCResizeChrome.HorizontalResizeModesProperty, bindingHorizontalResizeModes);

			Binding bindingVerticalResizeModes = new Binding();
			bindingVerticalResizeModes.Source = this;
			bindingVerticalResizeModes.Path = new PropertyPath("VerticalResizeModes");
			BindingOperations.SetBinding(chrome, SiCResizeChrome.VerticalResizeModesProperty, bindingVerticalResizeModes);

			Binding bindingDiagonalResizeModes = new Binding();
			bindingDiagonalResizeModes.Source = this;
			bindingDiagonalResizeModes.Path = new PropertyPath("DiagonalResizeModes");
			BindingOperations.SetBinding(chrome, SiCResizeChrome.DiagonalResizeModesProperty, bindingDiagonalResizeModes);

			// Building the collection with this adorner as parent makes the chrome a real visual
			// child. Together with VisualChildrenCount and GetVisualChild, this lets the chrome
			// render and be hit-tested.
			visuals = new VisualCollection(this);
			visuals.Add(chrome);
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			// The chrome gets a rect at (0,0) with the full arranged size, so it covers the same
			// area as the adorner.
			chrome.Arrange(new Rect(arrangeBounds));

			return arrangeBounds;
		}

		protected override Visual GetVisualChild(int index)
		{
			// WPF asks only for indexes below VisualChildrenCount, so in practice this is always
			// index 0, the chrome.
			return visuals[index];
		}

		private VisualCollection visuals;
		private SiCResizeChrome chrome;
	}
}
