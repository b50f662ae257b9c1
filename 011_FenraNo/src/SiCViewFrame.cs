/*
 * Viewbox variant that pads its child's natural size out to a width-to-height Ratio before scaling
 * it to the available space. MeasureOverride measures the child unconstrained, enlarges one side
 * to match Ratio, stores that size and scales it with ComputeScaleFactor using Stretch and
 * StretchDirection. ArrangeOverride reuses the stored size, so it depends on a prior measure pass.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo
{
	/// <summary>
	/// Encapsulate the child and perform the ratio setting.
	/// </summary>
	public class SiCViewFrame : Viewbox
	{
		#region Private Fields

		/// <summary>
		/// Child size after the Ratio adjustment; written during measure and read during arrange.
		/// </summary>
		private Size _desiredSize;

		/// <summary>
		/// Size.Empty has negative infinite sides, so the default fails the positive check and no
		/// ratio is applied. Changing the value triggers a new measure.
		/// </summary>
		public static readonly DependencyProperty RatioProperty =
		  DependencyProperty.Register("Ratio", typeof(Size), typeof(SiCViewFrame),
			new FrameworkPropertyMetadata(Size.Empty, FrameworkPropertyMetadataOptions.AffectsMeasure));

		#endregion Private Fields

		#region Properties

		public Size Ratio
		{
			get
			{
				return (Size)GetValue(RatioProperty);
			}
			set
			{
				SetValue(RatioProperty, value);
			}
		}

		#endregion Properties

		#region Overrides

		protected override Size MeasureOverride(Size constraint)
		{
			UIElement child = this.Child;

			Size size = new Size();

			if (child != null)
			{
				Size measureSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
				child.Measure(measureSize);

				this._desiredSize = child.DesiredSize;
				
				Size ratio = Ratio;
				// Only one side grows. A 200×50 child with Ratio 4×3 needs a height of 200·3/4 =
				// 150 and becomes 200×150. A 200×300 child is already taller, so its width becomes
				// 300·4/3 = 400, giving 400×300.
				if(ratio.Width>0 && ratio.Height>0)
				{
					// height according to Ratio
					double oldHeight = _desiredSize.Width * ratio.Height / ratio.Width;
					if (_desiredSize.Height < oldHeight)
					{
						_desiredSize.Height = oldHeight;
					}
					else
					{
						_desiredSize.Width = _desiredSize.Height * ratio.Width / ratio.Height;
					}
				}

				Size scaleFactor = ComputeScaleFactor(constraint, _desiredSize, this.Stretch, this.StretchDirection);

				// Store the size
				size.Width = scaleFactor.Width * _desiredSize.Width;
				size.Height = scaleFactor.Height * _desiredSize.Height;
			}

			return size;
		}

		protected override Size ArrangeOverride(Size arrangeSize)
		{
			UIElement child = this.Child;

			if (child != null)
			{
				Size scaleFactor = ComputeScaleFactor(arrangeSize, _desiredSize, this.Stretch, this.StretchDirection);
				arrangeSize.Width = scaleFactor.Width * _desiredSize.Width;
				arrangeSize.Height = scaleFactor.Height * _desiredSize.Height;
				// The child is arranged at the origin with the scaled size.
				child.Arrange(new Rect(arrangeSize));
			}
			return arrangeSize;
		}


		internal static bool IsZero(double value)
		{
			// Magnitudes below this threshold count as zero, so a near-empty content side gives a
			// scale of 0 instead of a huge quotient.
			return (Math.Abs(value) < 2.220446049250313e-15);
		}

		/// <summary>
		/// Stretch None, or no finite available side, leaves the scale at 1×1. With one finite
		/// side, both axes take that side's scale. With both sides finite, Uniform takes the
		/// smaller factor and UniformToFill the larger: content 200×150 in 300×300 gives 1.5 and 2,
		/// so Uniform yields 1.5 (300×225) and UniformToFill yields 2 (400×300), while Fill keeps
		/// both. UpOnly then raises each factor to at least 1, and DownOnly lowers each to at most
		/// 1.
		/// </summary>
		internal static Size ComputeScaleFactor(Size availableSize, Size contentSize, Stretch stretch, StretchDirection stretchDirection)
		{
			double scaleX = 1;
			double scaleY = 1;
			bool isConstrainedWidth = !double.IsPositiveInfinity(availableSize.Width);
			bool isConstrainedHeight = !double.IsPositiveInfinity(availableSize.Height);

			if ((stretch == Stretch.Uniform ||
				stretch == Stretch.UniformToFill ||
				stretch == Stretch.Fill) &&
				(isConstrainedWidth || isConstrainedHeight))
			{
				// Compute scaling factors for both axes
				scaleX = IsZero(contentSize.Width) ? 0.0 : (availableSize.Width / contentSize.Width);
				scaleY = IsZero(contentSize.Height) ? 0.0 : (availableSize.Height / contentSize.Height);

				if (!isConstrainedWidth) scaleX = scaleY;
				else if (!isConstrainedHeight) scaleY = scaleX;
				else
				{
					switch (stretch)
					{
						case Stretch.Uniform:
							double minscale = scaleX < scaleY ? scaleX : scaleY;
							scaleX = scaleY = minscale;
							break;
						case Stretch.UniformToFill:
							double maxscale = scaleX > scaleY ? scaleX : scaleY;
							scaleX = scaleY = maxscale;
							break;
					}
				}
				switch (stretchDirection)
				{
					case StretchDirection.UpOnly:
						if (scaleX < 1.0) scaleX = 1.0;
						if (scaleY < 1.0) scaleY = 1.0;
						break;
					case StretchDirection.DownOnly:
						if (scaleX > 1.0) scaleX = 1.0;
						if (scaleY > 1.0) scaleY = 1.0;
						break;
					case StretchDirection.Both:
					// all is good. Don't need to do anything. 
					default:
						break;
				}
			}

			return new Size(scaleX, scaleY);
		}

		#endregion Overrides

	}
}
