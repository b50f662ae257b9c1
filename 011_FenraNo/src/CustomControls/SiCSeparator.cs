/*
 * Draws the separator in OnRender instead of through a template. Measure makes room for a one-unit
 * line across the orientation, and render centres a rectangle of that thickness along the full
 * length of the control. The static constructor registers BorderBrush and the service's attached
 * properties for this type with AffectsRender, so any change to them redraws the line with no
 * further code. The faded look is built on each render as a frozen gradient from the colour of the
 * solid brush.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// A thin line that separates neighbouring content, horizontal or vertical (<see cref="CurrentOrientation"/>).
    /// It is drawn with <see cref="Control.BorderBrush"/> (else <see cref="Control.Foreground"/>), one unit thick,
    /// and follows <see cref="SiCSeparatorService"/>: with IsFaded its ends fade out over FadeFactor of its length,
    /// and with IsVisible false it draws nothing.
    /// </summary>
    public class SiCSeparator : Control
    {
        /// <summary>
        /// The line's thickness in device-independent units: the least size measured across the
        /// line, and the width of the drawn rectangle.
        /// </summary>
        private const double LineThickness = 1d;

        /// <summary>
        /// AffectsMeasure because MeasureOverride grows a different dimension for each orientation;
        /// AffectsRender because the rectangle and the direction of the gradient depend on it.
        /// </summary>
        public static readonly DependencyProperty CurrentOrientationProperty = DependencyProperty.Register("CurrentOrientation",
                                                                    typeof(Orientation),
                                                                    typeof(SiCSeparator),
                                                                    new FrameworkPropertyMetadata(Orientation.Horizontal,
                                                                                                  FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                                  FrameworkPropertyMetadataOptions.AffectsRender));

        static SiCSeparator()
        {
            // A separator takes no keyboard focus and is skipped when tabbing.
            FocusableProperty.OverrideMetadata(typeof(SiCSeparator), new FrameworkPropertyMetadata(false));
            IsTabStopProperty.OverrideMetadata(typeof(SiCSeparator), new FrameworkPropertyMetadata(false));
            // The default of null makes OnRender fall back to Foreground until a BorderBrush is
            // set.
            BorderBrushProperty.OverrideMetadata(typeof(SiCSeparator), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            // Defaults for separators: not faded, a fade factor of 0.5, and visible. AffectsRender
            // on each of these makes a change to any of them on a separator call OnRender again.
            SiCSeparatorService.IsFadedProperty.OverrideMetadata(typeof(SiCSeparator), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
            SiCSeparatorService.FadeFactorProperty.OverrideMetadata(typeof(SiCSeparator), new FrameworkPropertyMetadata(0.5, FrameworkPropertyMetadataOptions.AffectsRender));
            SiCSeparatorService.IsVisibleProperty.OverrideMetadata(typeof(SiCSeparator), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        /// <summary>
        /// Holt/setzt die Ausrichtung des Separators. Default ist Horizontal.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Ausrichtung des Separators. Default ist Horizontal.")]
        public Orientation CurrentOrientation
        {
            get { return (Orientation)GetValue(CurrentOrientationProperty); }
            set { SetValue(CurrentOrientationProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Keeps whatever size the base reports and only raises the side across the line to one
            // unit. A horizontal separator with nothing inside measures 0 by 1, so its length
            // comes from how the layout stretches it.
            Size size = base.MeasureOverride(constraint);
            return CurrentOrientation == Orientation.Horizontal
                ? new Size(size.Width, Math.Max(size.Height, LineThickness))
                : new Size(Math.Max(size.Width, LineThickness), size.Height);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Returning here draws nothing but still keeps the measured space, because visibility
            // does not take part in measure.
            if (!SiCSeparatorService.GetIsVisible(this))
                return;

            // If BorderBrush and Foreground are both null, DrawRectangle is given a null brush and
            // nothing shows.
            Brush brush = BorderBrush ?? Foreground;
            SolidColorBrush solid = brush as SolidColorBrush;
            bool horizontal = CurrentOrientation == Orientation.Horizontal;
            // Fading needs one plain colour to work from, so any brush that is not a
            // SolidColorBrush is drawn unfaded.
            if (SiCSeparatorService.GetIsFaded(this) && solid != null)
            {
                // The factor is clamped to 0..1 and then halved, because each end takes half of
                // it. A factor of 0.5 gives 0.25: transparent at 0, opaque from 0.25 to 0.75,
                // transparent at 1. A factor of 3 clamps to 1 and gives 0.5, so the line peaks
                // only at its centre.
                double fade = Math.Max(0d, Math.Min(1d, SiCSeparatorService.GetFadeFactor(this))) / 2d;
                Color opaque = solid.Color;
                // Keeps the RGB values and drops only the alpha, so the blend fades opacity and
                // does not drift toward another colour.
                Color transparent = Color.FromArgb(0, opaque.R, opaque.G, opaque.B);
                // The default relative mapping makes the points 0 to 1 span the line's own
                // rectangle, whatever its length. Opacity is copied because the solid brush's
                // Opacity is not part of its Color.
                var gradient = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = horizontal ? new Point(1, 0) : new Point(0, 1),
                    Opacity = solid.Opacity
                };
                gradient.GradientStops.Add(new GradientStop(transparent, 0d));
                gradient.GradientStops.Add(new GradientStop(opaque, fade));
                gradient.GradientStops.Add(new GradientStop(opaque, 1d - fade));
                gradient.GradientStops.Add(new GradientStop(transparent, 1d));
                gradient.Freeze();
                brush = gradient;
            }

            // Centred across the control: a horizontal line in a control 10 units high gets a top
            // of 4.5.
            Rect line = horizontal
                ? new Rect(0, (ActualHeight - LineThickness) / 2d, ActualWidth, LineThickness)
                : new Rect((ActualWidth - LineThickness) / 2d, 0, LineThickness, ActualHeight);
            // Skips drawing while the control has no width or height, for example before its first
            // layout.
            if (line.Width > 0 && line.Height > 0)
                drawingContext.DrawRectangle(brush, null, line);
        }
    }
}
