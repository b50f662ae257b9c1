/*
 * Draws a WPF separator that is a straight horizontal or vertical line with an optional arrow
 * notch at ConnectorPoint, pointing in ConnectorDirection. Depending on CurrentArrowFillStrategy,
 * it can also fill a band beside the line, either with a flat color or with a radial glow centred
 * on the arrow tip. Property-changed callbacks and the OnPropertyChanged override re-run the
 * coercions of ConnectorPoint, ConnectorDirection, MaxGlowRadius, Margin, StrokeThickness and
 * Fill, so these derived values follow the settings. ArrangeOverride stores the arranged size, and
 * CreateGeometry reads it to build either an open polyline with no fill or a closed polygon.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using FenraNo.CustomControls;
using SiESeparatorFillStrategy = FenraNo.CustomControls.Shapes.SiEArrowFillStrategy;

namespace TorsaZo
{
    /// <summary>
    /// Stellt eine einfache Linie dar, die als Separator verwendet werden kann.
    /// Die Linie kann dabei horizontal oder vertikal orientiert sein.
    /// Optional kann am Ende der Linie ein Pfeil gezeichnet werden.
    /// </summary>
    public class SiCSeparatorShape : SiCShape, SiIConnectorTarget
    {
        //---------------------------------------------------------------------------------
        // Instanzeigenschaften

        private System.Windows.Size _currentArrangedSize;

        //---------------------------------------------------------------------------------
        // Abhängigkeitseigenschaften

        #region CurrentOrientation (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="CurrentOrientation"/>.
        /// </summary>
        public static readonly DependencyProperty CurrentOrientationProperty = DependencyProperty.Register("CurrentOrientation",
                                                                    typeof(System.Windows.Controls.Orientation),
                                                                    typeof(SiCSeparatorShape),
                                                                    new FrameworkPropertyMetadata(System.Windows.Controls.Orientation.Vertical,
                                                                                                  FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                                  FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                                  FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                                  new PropertyChangedCallback(CurrentOrientationPropertyChanged)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft CurrentOrientation.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Ausrichtung des Separators. Default ist Vertical.")]
        public System.Windows.Controls.Orientation CurrentOrientation
        {
            // Defaults to Vertical; the orientation decides which axis of ConnectorPoint is used
            // and which directions survive ConnectorDirection coercion.
            get { return (System.Windows.Controls.Orientation)GetValue(CurrentOrientationProperty); }
            set { SetValue(CurrentOrientationProperty, value); }
        }

        /// <summary>
        /// Every coerce callback here reads CurrentOrientation, so each dependent value is
        /// re-coerced from its base value; OnPropertyChanged coerces Fill and Margin once more for
        /// this property.
        /// </summary>
        private static void CurrentOrientationPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Fill comes last in the order below because the brush reads ConnectorPoint,
            // ConnectorDirection and MaxGlowRadius, all coerced just before it.
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                // The coerce callback tests the point along the line's axis, X for Horizontal and
                // Y for Vertical, so it depends on orientation.
                s.CoerceValue(ConnectorPointProperty);          // => Berechnung des ConnectorPoint
                // A direction that does not fit the new orientation becomes None; for example, Up
                // on a vertical separator is coerced to None, and switching back to Horizontal
                // restores Up because coercion starts again from the set value.
                s.CoerceValue(ConnectorDirectionProperty);      // => Überprüfung der Konnektoren
                // Under the Flat strategy the glow radius is taken from ArrowHeight or ArrowWidth,
                // whichever lies across the line in the new orientation.
                s.CoerceValue(MaxGlowRadiusProperty);           // => Glow-Anpassung mit Flat-Stil
                // The negative margins swap between top/bottom and left/right with the
                // orientation.
                s.CoerceValue(MarginProperty);                  // => Berechnung Stärke des Margins
                s.CoerceValue(FillProperty);                    // => StrokeColor bestimmen    
            }
        }
        #endregion

        #region IsConnectorPointValid (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="IsConnectorPointValid"/>.
        /// </summary>
        public static readonly DependencyProperty IsConnectorPointValidProperty = DependencyProperty.Register("IsConnectorPointValid",
                                                                typeof(bool),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata(false,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender
                                                                                              ));

        /// <summary>
        /// Holt den Wert für die Eigenschaft IsConnectorPointValid.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Ausrichtung des Separators. Default ist Vertical.")]
        public bool IsConnectorPointValid
        {
            // Derived state only: ConnectorPointPropertyChanged sets it to true when both
            // coordinates of ConnectorPoint are numbers; CreateGeometry and FillCoerceValue draw
            // an arrow or glow only when it is true.
            get { return (bool)GetValue(IsConnectorPointValidProperty); }
            // The private setter keeps the value read-only to callers; the changed callback sets
            // it through SetCurrentValue instead.
            private set { SetValue(IsConnectorPointValidProperty, value); }
        }
        #endregion

        #region ArrowWidth (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="ArrowWidth"/>.
        /// </summary>
        public static readonly DependencyProperty ArrowWidthProperty = DependencyProperty.Register("ArrowWidth",
                                                                typeof(double),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata((double)5,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(ArrowWidthPropertyChanged)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft ArrowWidth.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Breite des Pfeils, der in den Separator gezeichnet werden kann. Der Default ist 5 Pixel.")]
        public double ArrowWidth
        {
            // Default 5 pixels; the extent of the arrow along a horizontal line, or its depth
            // across a vertical line.
            get { return (double)GetValue(ArrowWidthProperty); }
            set { SetValue(ArrowWidthProperty, value); }
        }

        /// <summary>
        /// ArrowWidth feeds the half-width used by the ConnectorPoint range test, the Flat glow
        /// radius of a vertical separator, the vertical margins, and the glow origin for the Right
        /// direction.
        /// </summary>
        private static void ArrowWidthPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                // Fill is coerced here before MaxGlowRadius; if the radius then changes,
                // MaxGlowRadiusPropertyChanged coerces Fill again, so the brush ends up matching
                // the new radius.
                s.CoerceValue(ConnectorPointProperty);          // => Berechnung des ConnectorPoint
                s.CoerceValue(FillProperty);                    // => StrokeColor bestimmen    
                s.CoerceValue(MaxGlowRadiusProperty);           // => Glow-Anpassung mit Flat-Stil
                s.CoerceValue(MarginProperty);                  // => Berechnung Stärke des Margins                
            }
        }
        #endregion

        #region ArrowHeight (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="ArrowHeight"/>.
        /// </summary>
        public static readonly DependencyProperty ArrowHeightProperty = DependencyProperty.Register("ArrowHeight",
                                                                typeof(double),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata((double)5,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(ArrowHeightPropertyChanged)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft ArrowHeight.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Höhe des Pfeils, der in den Separator gezeichnet werden kann. Der Default ist 5 Pixel.")]
        public double ArrowHeight
        {
            // Default 5 pixels; the depth of the arrow across a horizontal line, or its extent
            // along a vertical line.
            get { return (double)GetValue(ArrowHeightProperty); }
            set { SetValue(ArrowHeightProperty, value); }
        }

        /// <summary>
        /// Mirrors ArrowWidthPropertyChanged for the other axis: ArrowHeight drives the Flat glow
        /// radius and the top/bottom margins of a horizontal separator and the range test of a
        /// vertical one.
        /// </summary>
        private static void ArrowHeightPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                s.CoerceValue(ConnectorPointProperty);          // => Berechnung des ConnectorPoint
                s.CoerceValue(FillProperty);                    // => StrokeColor bestimmen
                s.CoerceValue(MaxGlowRadiusProperty);           // => Glow-Anpassung mit Flat-Stil
                s.CoerceValue(MarginProperty);                  // => Berechnung Stärke des Margins                
            }
        }
        #endregion

        #region ArrowFillStrategy (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="CurrentArrowFillStrategy"/>.
        /// </summary>
        public static readonly DependencyProperty CurrentArrowFillStrategyProperty = DependencyProperty.Register("CurrentArrowFillStrategy",
                                                                typeof(SiESeparatorFillStrategy),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata(SiESeparatorFillStrategy.None,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(CurrentArrowFillStrategyPropertyChanged)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft CurrentArrowFillStrategy.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Strategy mit der der Pfeil (Nubsi) gefüllt werden soll.")]
        public SiESeparatorFillStrategy CurrentArrowFillStrategy
        {
            // None draws a stroked line only; Flat and RadialGlow draw a filled polygon with zero
            // stroke.
            get { return (SiESeparatorFillStrategy)GetValue(CurrentArrowFillStrategyProperty); }
            set { SetValue(CurrentArrowFillStrategyProperty, value); }
        }

        /// <summary>
        /// Switching strategy changes whether the shape is stroked or filled, so StrokeThickness,
        /// glow radius, margin and brush are all recomputed.
        /// </summary>
        private static void CurrentArrowFillStrategyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                // Non-None strategies coerce the stroke to zero, leaving only the Fill visible.
                s.CoerceValue(StrokeThicknessProperty);         // => Berechnung der zu setzenden StrokeThickness
                s.CoerceValue(MaxGlowRadiusProperty);           // => Glow-Anpassung mit Flat-Stil
                s.CoerceValue(MarginProperty);                  // => Neuberechnung des Margins
                s.CoerceValue(FillProperty);                    // => StrokeColor bestimmen
            }
        }
        #endregion

        #region ArrowColor (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="ArrowFillColor"/>.
        /// </summary>
        public static readonly DependencyProperty ArrowFillColorProperty = DependencyProperty.Register("ArrowFillColor",
                                                                typeof(System.Windows.Media.Color),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata(Color.FromArgb(64, 255, 255, 255),
                                                                                              new PropertyChangedCallback(ArrowFillColorPropertyChanged)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft ArrowFillColor.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt einen Wert, der die Farbe des Pfeils festlegt. Default ist White.")]
        public System.Windows.Media.Color ArrowFillColor
        {
            // Default is white at alpha 64 of 255, a translucent white used as the flat color and
            // as the inner stop of the glow.
            get { return (System.Windows.Media.Color)GetValue(ArrowFillColorProperty); }
            set { SetValue(ArrowFillColorProperty, value); }
        }

        /// <summary>
        /// This property has no layout or render flags; re-coercing Fill creates a new brush, and
        /// that brush change is what redraws the shape.
        /// </summary>
        private static void ArrowFillColorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                s.CoerceValue(FillProperty);                    // => StrokeColor bestimmen
            }
        }
        #endregion

        #region MaxGlowRadius (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="MaxGlowRadius"/>.
        /// </summary>
        public static readonly DependencyProperty MaxGlowRadiusProperty = DependencyProperty.Register("MaxGlowRadius",
                                                                typeof(double),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata((double)80,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(MaxGlowRadiusPropertyChanged),
                                                                                              new CoerceValueCallback(MaxGlowRadiusCoerceValue)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft MaxGlowRadius.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt einen Wert, der den maximalen Radius des Separator-Glows festlegt. Default ist 80.")]
        public double MaxGlowRadius
        {
            // Default 80; under Flat the coercion replaces the set value with the arrow depth
            // across the line.
            get { return (double)GetValue(MaxGlowRadiusProperty); }
            set { SetValue(MaxGlowRadiusProperty, value); }
        }

        /// <summary>
        /// The margins reserve room for the glow and the radial brush uses the radius, so both are
        /// recomputed.
        /// </summary>
        private static void MaxGlowRadiusPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                s.CoerceValue(MarginProperty);                  // => Berechnung Stärke des Margins 
                s.CoerceValue(FillProperty);                    // => Glow-Anpassung      
            }
        }

        /// <summary>
        /// Under Flat, the radius equals the arrow's depth across the line. For example, horizontal
        /// with ArrowHeight 5 gives 5 even when 80 is set. Under None or RadialGlow, the set value
        /// passes unchanged.
        /// </summary>
        private static object MaxGlowRadiusCoerceValue(DependencyObject sender, object baseValue)
        {
            double result = (double)baseValue;

            if (sender is SiCSeparatorShape s)
            {
                if (s.CurrentArrowFillStrategy == SiESeparatorFillStrategy.Flat)
                {
                    switch (s.CurrentOrientation)
                    {
                        case System.Windows.Controls.Orientation.Horizontal:
                            // A horizontal line's arrow depth is its ArrowHeight.
                            result = s.ArrowHeight;
                            break;

                        case System.Windows.Controls.Orientation.Vertical:
                            // A vertical line's arrow depth is its ArrowWidth.
                            result = s.ArrowWidth;

                            break;

                        // Any other orientation value keeps the set radius.
                        default:
                            break;
                    }
                }
            }

            return result;
        }

        #endregion

        #region MaxGlowSpread (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="MaxGlowSpread"/>.
        /// </summary>
        public static readonly DependencyProperty MaxGlowSpreadProperty = DependencyProperty.Register("MaxGlowSpread",
                                                                typeof(double),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata((double)0,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(MaxGlowSpreadPropertyChanged)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft MaxGlowSpread.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt einen Wert, der die maximale Ausdehnung des Separator-Glows festlegt. Default ist 0 (so breit wie der Separator).")]
        public double MaxGlowSpread
        {
            // Default 0, meaning no cap; a positive value limits the glow radius along the line in
            // FillCoerceValue.
            get { return (double)GetValue(MaxGlowSpreadProperty); }
            set { SetValue(MaxGlowSpreadProperty, value); }
        }

        /// <summary>
        /// Only the radial brush reads the spread, so only Fill needs recomputing.
        /// </summary>
        private static void MaxGlowSpreadPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                s.CoerceValue(FillProperty);                    // => Glow-Anpassung           
            }
        }

        #endregion

        #region ClippingWidth (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="ClippingWidth"/>.
        /// </summary>
        public static readonly DependencyProperty ClippingWidthProperty = DependencyProperty.Register("ClippingWidth",
                                                                typeof(double),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata(double.NaN,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(ClippingWidthPropertyChanged)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft ClippingWidth.
        /// </summary>
        [Browsable(false)]
        public double ClippingWidth
        {
            // NaN by default; FillCoerceValue then falls back to ActualWidth as the length over
            // which a horizontal glow is fitted.
            get { return (double)GetValue(ClippingWidthProperty); }
            set { SetValue(ClippingWidthProperty, value); }
        }

        /// <summary>
        /// The clipping length limits the glow radii, so the brush is rebuilt.
        /// </summary>
        private static void ClippingWidthPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                s.CoerceValue(FillProperty);                    // => Glow-Anpassung               
            }
        }
        #endregion

        #region ClippingHeight (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="ClippingHeight"/>.
        /// </summary>
        public static readonly DependencyProperty ClippingHeightProperty = DependencyProperty.Register("ClippingHeight",
                                                                typeof(double),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata(double.NaN,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(ClippingHeightPropertyChanged)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft ClippingHeight.
        /// </summary>
        [Browsable(false)]
        public double ClippingHeight
        {
            // NaN by default; FillCoerceValue then uses ActualHeight as the length for a vertical
            // glow.
            get { return (double)GetValue(ClippingHeightProperty); }
            set { SetValue(ClippingHeightProperty, value); }
        }

        /// <summary>
        /// Same role as ClippingWidthPropertyChanged for vertical separators.
        /// </summary>
        private static void ClippingHeightPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                s.CoerceValue(FillProperty);                    // => Glow-Anpassung              
            }
        }
        #endregion
        
        //-------------------------------------------------------------------
        // Coercevalues

        private static object FillCoerceValue(DependencyObject sender, object baseValue)
        {
            // The assigned brush is kept only when the sender is of another type or the strategy
            // matches none of the cases below; otherwise the Fill is always computed from the
            // strategy.
            Brush result = baseValue as Brush;

            if (sender is SiCSeparatorShape s)
            { 
                switch (s.CurrentArrowFillStrategy)
                {
                    // None draws only the stroke, so the interior is made transparent.
                    case SiESeparatorFillStrategy.None:
                        result = new SolidColorBrush(Colors.Transparent);
                        break;

                    case SiESeparatorFillStrategy.Flat:
                        // Flat fills the arrow (and the band, for Down and Right) with one solid
                        // color.
                        result = new SolidColorBrush(s.ArrowFillColor);
                        break;

                    // RadialGlow builds a gradient that starts at the arrow tip and fades out
                    // along and across the line.
                    case SiESeparatorFillStrategy.RadialGlow:

                        double arrowWidthHalf = s.ArrowWidth / 2;
                        double arrowHeightHalf = s.ArrowHeight / 2;

                        // Without a usable connector point there is no arrow tip to centre on, so
                        // the glow is skipped (see the else branch).
                        if(s.IsConnectorPointValid)
                        {
                            // The origin is placed at the arrow tip as CreateGeometry draws it: at
                            // y = 0 for Up, and below the glow band at MaxGlowRadius + ArrowHeight
                            // for Down.
                            Point origin = new Point(0, 0);
                            double radiusX, radiusY;

                            if (s.CurrentOrientation == System.Windows.Controls.Orientation.Horizontal)
                            {
                                // A horizontal line accepts only Up or Down; with None, the early
                                // return gives a transparent fill and no gradient is built.
                                if (s.ConnectorDirection == SiEConnectorDirection.Up)
                                    origin = new Point(s.ConnectorPoint.X, 0);
                                else if (s.ConnectorDirection == SiEConnectorDirection.Down)
                                    origin = new Point(s.ConnectorPoint.X, s.MaxGlowRadius + s.ArrowHeight);
                                else
                                    return new SolidColorBrush(Colors.Transparent);

                                double clippingWidth = s.ClippingWidth;

                                // NaN means no clipping length was set, so the rendered width is
                                // used.
                                if (Double.IsNaN(clippingWidth))
                                    clippingWidth = s.ActualWidth;

                                // The radius is fitted to the nearer end of the line, using 75 %
                                // of that distance. With width 200 and X = 150 the nearer end is
                                // 50 away, so the radius is 37.5; with X = 40 it is 30.
                                if (s.ConnectorPoint.X > (clippingWidth / 2))
                                {
                                    radiusX = (clippingWidth - s.ConnectorPoint.X) * 0.75;
                                    radiusY = (clippingWidth - s.ConnectorPoint.X) * 0.75;
                                }
                                else
                                {
                                    radiusX = s.ConnectorPoint.X * 0.75;
                                    radiusY = s.ConnectorPoint.X * 0.75;
                                }

                                // A positive spread caps only the radius along the line; 0 leaves
                                // the fitted value.
                                if (s.MaxGlowSpread > 0)
                                    radiusX = Math.Min(s.MaxGlowSpread, radiusX);

                                // Across the line, the radius is capped at 75 % of the glow depth;
                                // with the default 80 that is 60.
                                radiusY = Math.Min(radiusY, s.MaxGlowRadius * 0.75);
                            }
                            else
                            {
                                // A vertical line accepts only Left or Right; the tip lies at x =
                                // 0 for Left and at MaxGlowRadius + ArrowWidth for Right.
                                if (s.ConnectorDirection == SiEConnectorDirection.Left)
                                    origin = new Point(0, s.ConnectorPoint.Y);
                                else if (s.ConnectorDirection == SiEConnectorDirection.Right)
                                    origin = new Point(s.MaxGlowRadius + s.ArrowWidth, s.ConnectorPoint.Y);
                                else
                                    return new SolidColorBrush(Colors.Transparent);

                                double clippingHeight = s.ClippingHeight;

                                // NaN falls back to the rendered height.
                                if (Double.IsNaN(clippingHeight))
                                    clippingHeight = s.ActualHeight;

                                // Same nearer-end fit along Y: height 100 and Y = 80 give (100 -
                                // 80) * 0.75 = 15.
                                if (s.ConnectorPoint.Y > (clippingHeight / 2))
                                {
                                    radiusX = (clippingHeight - s.ConnectorPoint.Y) * 0.75; 
                                    radiusY = (clippingHeight - s.ConnectorPoint.Y) * 0.75; 
                                }
                                else
                                {
                                    radiusX = s.ConnectorPoint.Y * 0.75;
                                    radiusY = s.ConnectorPoint.Y * 0.75;
                                }

                                // On a vertical line X lies across the line, so the glow depth
                                // caps radiusX, and the spread below caps radiusY.
                                radiusX = Math.Min(radiusX, s.MaxGlowRadius * 0.75);

                                if (s.MaxGlowSpread > 0)
                                    radiusY = Math.Min(s.MaxGlowSpread, radiusY);
                            }

                            RadialGradientBrush fillBrush = new RadialGradientBrush();
                            fillBrush.Center = origin;
                            fillBrush.GradientOrigin = origin;
                            fillBrush.RadiusX = radiusX;
                            fillBrush.RadiusY = radiusY;
                            // Absolute mapping makes Center and the radii pixel values in the
                            // element's own coordinates, matching ConnectorPoint; the default
                            // relative mapping would read them as fractions of the bounding box.
                            fillBrush.MappingMode = BrushMappingMode.Absolute;

                            // Color is a struct, so this copy can have its alpha cleared without
                            // touching ArrowFillColor.
                            Color endColor = s.ArrowFillColor;
                            // The gradient fades to the same RGB with zero alpha, so only
                            // transparency changes from centre to edge, not the hue.
                            endColor.A = 0;

                            // Offset 0 is the full color at the tip; offset 1 at the radius is
                            // fully transparent.
                            fillBrush.GradientStops.Add(new GradientStop(s.ArrowFillColor, 0));
                            fillBrush.GradientStops.Add(new GradientStop(endColor, 1));

                            result = fillBrush;
                        }
                        else 
                        {
                            // With an invalid point the glow region draws nothing.
                            result = new SolidColorBrush(Colors.Transparent);
                        }

                        break;

                    // Any other strategy value keeps the incoming brush.
                    default:
                        break;
                }
            }            
         
            return result;
        }

        /// <summary>
        /// Negative margins let the shape draw beyond its layout slot, by the arrow depth on one
        /// side and the glow depth on the other. None keeps the assigned margin.
        /// </summary>
        private static object MarginCoerceValue(DependencyObject sender, object baseValue)
        {
            Thickness result = (Thickness)baseValue;

            if (sender is SiCSeparatorShape s && s.CurrentArrowFillStrategy != SiESeparatorFillStrategy.None)
            {
                if (s.CurrentOrientation == System.Windows.Controls.Orientation.Horizontal)
                {
                    // Up: the arrow extends above the slot and the glow below it. With Flat and
                    // ArrowHeight 5 (so MaxGlowRadius 5), this gives Top -5 and Bottom -6.
                    if (s.ConnectorDirection == SiEConnectorDirection.Up)
                    {
                        result = new Thickness()
                        {
                            Left = 0,
                            Top = -s.ArrowHeight,
                            Right = 0,
                            Bottom = -s.MaxGlowRadius - 1
                        };
                    }
                    else
                    {
                        // Down, and any other direction: the glow extends above and the arrow
                        // below. With the default radius 80 and ArrowHeight 5, this gives Top -80
                        // and Bottom -5.
                        result = new Thickness()
                        {
                            Left = 0,
                            Top = -s.MaxGlowRadius,
                            Right = 0,
                            Bottom = -s.ArrowHeight
                        };
                    }
                }
                else
                {
                    // Right: the glow extends to the left and the arrow to the right.
                    if (s.ConnectorDirection == SiEConnectorDirection.Right)
                    {
                        result = new Thickness()
                        {
                            Left = -s.MaxGlowRadius,
                            Top = 0,
                            Right = -s.ArrowWidth,
                            Bottom = 0
                        };
                    }
                    else
                    {
                        // Left, and any other direction: the arrow extends to the left and the
                        // glow, plus one pixel, to the right.
                        result = new Thickness()
                        {
                            Left = -s.ArrowWidth,
                            Top = 0,
                            Right = -s.MaxGlowRadius - 1,
                            Bottom = 0
                        };
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For Flat and RadialGlow the outline would frame the filled polygon, so the stroke is
        /// coerced to zero; None keeps the set thickness.
        /// </summary>
        private static object StrokeThicknessCoerceValue(DependencyObject sender, object baseValue)
        {
            double result = (double)baseValue;

            if (sender is SiCSeparatorShape s && s.CurrentArrowFillStrategy != SiESeparatorFillStrategy.None)
            {
                result = 0;
            }

            return result;
        }
   
        /// <summary>
        /// Instanziiert die Klasse <see cref="SiCSeparatorShape"/>.
        /// </summary>
        public SiCSeparatorShape()
            : base()
        {
            // Miter joins keep the arrow tip pointed instead of rounded or cut off.
            StrokeLineJoin = PenLineJoin.Miter;
            // Snapping keeps a thin separator line sharp on device pixels.
            SnapsToDevicePixels = true;
            // The separator does not take mouse input, so hits pass to whatever lies beneath it.
            IsHitTestVisible = false;

            // Size.Empty has negative-infinity width and height and marks that no arrange pass has
            // stored a size yet.
            _currentArrangedSize = System.Windows.Size.Empty;
        }

        /// <summary>
        /// Ruft die statischen Eigenschaften der Klasse <see cref="SiCSeparatorShape"/> ab.
        /// </summary>
        static SiCSeparatorShape()
        {
            // Attaching coerce callbacks via metadata override is what makes
            // CoerceValue(FillProperty) and the similar calls in this class compute values;
            // OverrideMetadata merges with the inherited metadata of each property.
            FillProperty.OverrideMetadata(typeof(SiCSeparatorShape), new FrameworkPropertyMetadata(null, new CoerceValueCallback(FillCoerceValue)));
            MarginProperty.OverrideMetadata(typeof(SiCSeparatorShape), new FrameworkPropertyMetadata(null, new CoerceValueCallback(MarginCoerceValue)));
            StrokeThicknessProperty.OverrideMetadata(typeof(SiCSeparatorShape), new FrameworkPropertyMetadata(null, new CoerceValueCallback(StrokeThicknessCoerceValue)));
        }

        /// <summary>
        /// This override handles properties without their own callbacks here (ActualWidth,
        /// ActualHeight, Visibility), as well as the class's own properties, and re-coerces
        /// whatever depends on them.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handling runs first, so the shape's own change processing is complete
            // before the dependent values are coerced.
            base.OnPropertyChanged(e);

            DependencyProperty dp = e.Property;

            // The ConnectorPoint range test reads ActualWidth or ActualHeight, so a resize re-runs
            // it.
            if (dp == ActualHeightProperty || dp == ActualWidthProperty)
            {
                CoerceValue(ConnectorPointProperty);
            }

            // Under Flat the glow radius is the arrow depth, so it follows arrow size changes; the
            // arrow properties' own callbacks do the same.
            if (dp == ArrowHeightProperty || dp == ArrowWidthProperty)
            {
                if (CurrentArrowFillStrategy == SiESeparatorFillStrategy.Flat)
                {
                    CoerceValue(MaxGlowRadiusProperty);
                }
            }

            // The radial brush depends on the connector, the orientation, the glow settings and
            // the fallback size; a Visibility change also rebuilds it.
            if (dp == ConnectorPointProperty       ||
                dp == ConnectorDirectionProperty   ||
                dp == CurrentOrientationProperty   ||
                dp == VisibilityProperty           ||
                dp == MaxGlowRadiusProperty        ||
                dp == MaxGlowSpreadProperty        ||
                dp == ClippingHeightProperty       ||
                dp == ClippingWidthProperty        ||
                dp == ActualHeightProperty         ||
                dp == ActualWidthProperty)
            {
                CoerceValue(FillProperty);
            }

            // A new color produces a new solid or gradient brush.
            if(dp == ArrowFillColorProperty)
            {
                CoerceValue(FillProperty);
            }

            // Margins use MaxGlowRadius, orientation and direction, so each of these re-coerces
            // Margin.
            if (dp == MaxGlowRadiusProperty ||
                dp == CurrentOrientationProperty)
            {
                CoerceValue(MarginProperty);
            }
            else if(dp == ConnectorDirectionProperty)
            {
                CoerceValue(MarginProperty);
            }
        }

        /// <summary>
        /// Wird wenn der Arrange Prozess und die Größe bestimmt wird aufgerufen.
        /// </summary>
        /// <param name="finalSize">Die finale Größe des Elements.</param>
        /// <returns>Die von dem Element verwendete Größe.</returns>
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            // The arranged size is stored before the base call, because CreateGeometry reads this
            // field for the line length instead of ActualWidth and ActualHeight.
            _currentArrangedSize = new System.Windows.Size(finalSize.Width, finalSize.Height);
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Wird wenn der Measure Prozess und die benötigte Größe berechnet wird aufgerufen.
        /// </summary>
        /// <param name="constraint">Die maximale Größe die vom Elternelement zur Verfügung gestellt wird.</param>
        /// <returns>Gibt die gewünschte Größe des Elements zurück.</returns>
        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            // The constraint is not passed on; the desired size is whatever GetNaturalSize
            // returns.
            return GetNaturalSize();
        }

        /// <summary>
        /// Erstellt die geometrische Form, welche für die Darstellung verwendet wird.
        /// </summary>
        /// <returns>Erzeugte, geometrische Form.</returns>
        protected override Geometry CreateGeometry()
        {
            // The geometry has at most one figure; the strategy decides between an open polyline
            // and a closed polygon.
            PathGeometry g = new PathGeometry();
            Collection<PathSegment> segments = new Collection<PathSegment>();

            // Half the stroke thickness offsets the line from the edge so the whole pen width
            // stays inside the shape; a stroke of 2 places the line at 1 and covers 0 to 2.
            double strokeThickness = GetStrokeThickness() / 2;
            double arrowWidthHalf = ArrowWidth / 2;
            double arrowHeightHalf = ArrowHeight / 2;
            // The line normally starts at 0; a connector point before the start pulls the start
            // further out.
            double clipsDistance = 0;
            // These come from ArrangeOverride's stored size, so the line spans the final arranged
            // length.
            double actualWidth = _currentArrangedSize.Width;
            double actualHeight = _currentArrangedSize.Height;

            // NaN is never less than 0, so an unset point leaves the start at 0. With X = -10 and
            // ArrowWidth 5, the start moves to -12.5 so the line reaches past the arrow.
            if (CurrentOrientation == System.Windows.Controls.Orientation.Horizontal && ConnectorPoint.X < 0)
            {
                clipsDistance = ConnectorPoint.X - arrowWidthHalf;
            }
            else if(CurrentOrientation == System.Windows.Controls.Orientation.Vertical && ConnectorPoint.Y < 0)
            {
                clipsDistance = ConnectorPoint.Y - arrowHeightHalf;
            }

            // With no fill, a five-point open path is drawn; without a matching arrow, start,
            // centre and end coincide and the path is one straight line.
            if (CurrentArrowFillStrategy == SiESeparatorFillStrategy.None)
            {
                // Vertical defaults: a straight line at x = half stroke from clipsDistance down to
                // the arranged height.
                Point arrowLeft = new Point(strokeThickness, clipsDistance);
                Point arrowStart = new Point(strokeThickness, 0);
                Point arrowCenter = new Point(strokeThickness, 0);
                Point arrowEnd = new Point(strokeThickness, 0);
                Point arrowRight = new Point(strokeThickness, actualHeight);

                if (CurrentOrientation == System.Windows.Controls.Orientation.Horizontal)
                {
                    // Horizontal defaults: a straight line at y = half stroke from clipsDistance
                    // to the arranged width.
                    arrowLeft = new Point(clipsDistance, strokeThickness);
                    arrowStart = new Point(0, strokeThickness);
                    arrowCenter = new Point(0, strokeThickness);
                    arrowEnd = new Point(0, strokeThickness);
                    arrowRight = new Point(actualWidth, strokeThickness);
                }

                // The arrow is drawn only when the direction fits the orientation and the point is
                // valid; other combinations keep the straight line.
                if (CurrentOrientation == System.Windows.Controls.Orientation.Horizontal && (ConnectorDirection == SiEConnectorDirection.Up || ConnectorDirection == SiEConnectorDirection.Down) && IsConnectorPointValid)
                {
                    if (ConnectorDirection == SiEConnectorDirection.Up)
                    {
                        // Up moves the line down to y = ArrowHeight and puts the tip near the top.
                        // With X = 50, ArrowWidth 5 and ArrowHeight 5, the path is
                        // (clipsDistance,5), (47.5,5), tip (50,half stroke), (52.5,5), (width,5).
                        arrowLeft = new Point(clipsDistance, ArrowHeight);
                        arrowStart = new Point(ConnectorPoint.X - arrowWidthHalf, ArrowHeight);
                        arrowEnd = new Point(ConnectorPoint.X + arrowWidthHalf, ArrowHeight);
                        arrowCenter = new Point(ConnectorPoint.X, strokeThickness);
                        arrowRight = new Point(actualWidth, ArrowHeight);
                    }
                    else if (ConnectorDirection == SiEConnectorDirection.Down)
                    {
                        // Down keeps the line at half stroke (start and far end keep their
                        // defaults) and lets the tip dip to y = ArrowHeight.
                        arrowStart = new Point(ConnectorPoint.X - arrowWidthHalf, strokeThickness);
                        arrowEnd = new Point(ConnectorPoint.X + arrowWidthHalf, strokeThickness);
                        arrowCenter = new Point(ConnectorPoint.X, ArrowHeight);
                    }
                }
                else if(CurrentOrientation == System.Windows.Controls.Orientation.Vertical && (ConnectorDirection == SiEConnectorDirection.Left || ConnectorDirection == SiEConnectorDirection.Right) && IsConnectorPointValid)
                {
                    if (ConnectorDirection == SiEConnectorDirection.Left)
                    {
                        // Left moves the line to x = ArrowWidth with the tip at x = 0.
                        arrowLeft = new Point(ArrowWidth, clipsDistance);
                        arrowStart = new Point(ArrowWidth, ConnectorPoint.Y - arrowHeightHalf);
                        arrowEnd = new Point(ArrowWidth, ConnectorPoint.Y + arrowHeightHalf);
                        arrowCenter = new Point(0, ConnectorPoint.Y);
                        arrowRight = new Point(ArrowWidth, actualHeight);
                    }
                    else  if(ConnectorDirection == SiEConnectorDirection.Right)
                    {
                        // Right keeps the line at half stroke and points the tip out to x =
                        // ArrowWidth.
                        arrowStart = new Point(strokeThickness, ConnectorPoint.Y - arrowHeightHalf);
                        arrowEnd = new Point(strokeThickness, ConnectorPoint.Y + arrowHeightHalf);
                        arrowCenter = new Point(ArrowWidth, ConnectorPoint.Y);

                    }
                }

                // The order start, tip, end, far end traces the line through the notch without
                // crossing itself.
                segments.Add(new LineSegment(arrowStart, true));
                segments.Add(new LineSegment(arrowCenter, true));
                segments.Add(new LineSegment(arrowEnd, true));
                segments.Add(new LineSegment(arrowRight, true));

                // The figure is left open, so the last point is not joined back to the start.
                PathFigure figure = new PathFigure(arrowLeft, segments, false);
                g.Figures.Add(figure);
            }
            else
            {
                

                // With an invalid point the filled strategies get an empty geometry, so nothing is
                // drawn at all.
                if(IsConnectorPointValid)
                {
                    Point connectBase;
                    Point arrowStart;
                    Point arrowCenter;
                    Point arrowEnd;
                    Point arrowEndBase; 
                    Point centerOffset; 
                    Point arrowStartBase;
                    // glowOffset is how far the band reaches from the line on the side opposite
                    // the arrow; 0 makes the band vanish.
                    double glowOffset = 0;

                    // RadialGlow always adds the band. Flat adds it only for Down and Right; Flat
                    // with Up or Left gives 0, so only the line and the arrow triangle are filled.
                    if (CurrentArrowFillStrategy == SiESeparatorFillStrategy.RadialGlow ||
                        ConnectorDirection == SiEConnectorDirection.Down ||
                        ConnectorDirection == SiEConnectorDirection.Right)
                    {
                        glowOffset = MaxGlowRadius;
                    }

                    if (CurrentOrientation == System.Windows.Controls.Orientation.Horizontal)
                    {
                        if (ConnectorDirection == SiEConnectorDirection.Up)
                        {
                            // Up, RadialGlow, X = 50, ArrowWidth 5, ArrowHeight 5, radius 80,
                            // width 200, half stroke 0 gives (0,5), (47.5,5), (50,0), (52.5,5),
                            // (200,5), (200,85), (0,85): the arrow on top and the band below.
                            connectBase = new Point(clipsDistance, ArrowHeight);

                            arrowStart = new Point(ConnectorPoint.X - arrowWidthHalf, ArrowHeight);
                            arrowEnd = new Point(ConnectorPoint.X + arrowWidthHalf, ArrowHeight);
                            arrowCenter = new Point(ConnectorPoint.X, strokeThickness);
                           
                            arrowEndBase = new Point(actualWidth, ArrowHeight);
                            centerOffset = new Point(clipsDistance, ArrowHeight + glowOffset);

                            arrowStartBase = new Point(actualWidth, ArrowHeight + glowOffset);
                        }
                        else if (ConnectorDirection == SiEConnectorDirection.Down)
                        {
                            // Down shifts everything by glowOffset: the line sits at half stroke +
                            // glowOffset, the tip at ArrowHeight + glowOffset, and the band runs
                            // back up to y = ArrowHeight, giving 5 to 80 with the tip at 85 for
                            // radius 80.
                            connectBase = new Point(clipsDistance, strokeThickness + glowOffset);

                            arrowStart = new Point(ConnectorPoint.X - arrowWidthHalf, strokeThickness + glowOffset);
                            arrowEnd = new Point(ConnectorPoint.X + arrowWidthHalf, strokeThickness + glowOffset);
                            arrowCenter = new Point(ConnectorPoint.X, ArrowHeight + glowOffset);

                            arrowEndBase = new Point(actualWidth, strokeThickness + glowOffset);
                            centerOffset = new Point(clipsDistance, ArrowHeight);

                            arrowStartBase = new Point(actualWidth, ArrowHeight);
                        }
                        else
                        {
                            // A horizontal line with a non-vertical direction collapses the arrow
                            // at x = 0, and the band extends above the line into negative y.
                            connectBase = new Point(clipsDistance, strokeThickness);

                            arrowStart = new Point(0, strokeThickness);
                            arrowEnd = new Point(0, strokeThickness);
                            arrowCenter = new Point(0, strokeThickness);

                            arrowEndBase = new Point(actualWidth, strokeThickness);
                            centerOffset = new Point(clipsDistance, -glowOffset + strokeThickness);

                            arrowStartBase = new Point(actualWidth, -glowOffset + strokeThickness);
                        }
                    }
                    else
                    {
                        if (ConnectorDirection == SiEConnectorDirection.Left)
                        {
                            // Left: the line at x = ArrowWidth, the tip at x = 0, and the band to
                            // the right out to ArrowWidth + glowOffset.
                            connectBase = new Point(ArrowWidth, clipsDistance);

                            arrowStart = new Point(ArrowWidth, ConnectorPoint.Y - arrowHeightHalf);
                            arrowEnd = new Point(ArrowWidth, ConnectorPoint.Y + arrowHeightHalf);
                            arrowCenter = new Point(0, ConnectorPoint.Y);

                            arrowEndBase = new Point(ArrowWidth, actualHeight);
                            centerOffset = new Point(ArrowWidth + glowOffset, clipsDistance);

                            arrowStartBase = new Point(ArrowWidth + glowOffset, actualHeight);
                        }
                        else if(ConnectorDirection == SiEConnectorDirection.Right)
                        {
                            
                            // Right: the line at half stroke + glowOffset, the tip glowOffset
                            // beyond ArrowWidth, and the band back to x = ArrowWidth; this matches
                            // the radial origin MaxGlowRadius + ArrowWidth.
                            connectBase = new Point(strokeThickness + glowOffset, clipsDistance);

                            arrowStart = new Point(strokeThickness + glowOffset, ConnectorPoint.Y - arrowHeightHalf);
                            arrowEnd = new Point(strokeThickness + glowOffset, ConnectorPoint.Y + arrowHeightHalf);
                            arrowCenter = new Point(ArrowWidth + glowOffset, ConnectorPoint.Y);

                            arrowEndBase = new Point(strokeThickness + glowOffset, actualHeight);
                            centerOffset = new Point(ArrowWidth, clipsDistance);

                            arrowStartBase = new Point(ArrowWidth, actualHeight);
                        }
                        else
                        {
                            // A vertical line with a non-horizontal direction collapses the arrow
                            // at y = 0, and the band extends left of the line into negative x.
                            connectBase = new Point(strokeThickness, clipsDistance);

                            arrowStart = new Point(strokeThickness, 0);
                            arrowEnd = new Point(strokeThickness, 0);
                            arrowCenter = new Point(strokeThickness, 0);

                            arrowEndBase = new Point(strokeThickness, actualHeight);
                            centerOffset = new Point(-glowOffset + strokeThickness, clipsDistance);

                            arrowStartBase = new Point(-glowOffset + strokeThickness, actualHeight);
                        }
                    }

                    // The point order runs along the line through the arrow to the far end,
                    // crosses to the band's outer edge, and returns along it, giving a polygon
                    // that does not cross itself.
                    segments.Add(new LineSegment(arrowStart, true));
                    segments.Add(new LineSegment(arrowCenter, true));
                    segments.Add(new LineSegment(arrowEnd, true));
                    segments.Add(new LineSegment(arrowEndBase, true));
                    segments.Add(new LineSegment(arrowStartBase, true));
                    segments.Add(new LineSegment(centerOffset, true));

                    // Closing the figure joins centerOffset back to connectBase, so the fill
                    // covers the whole outline.
                    PathFigure figure = new PathFigure(connectBase, segments, true);
                    g.Figures.Add(figure);
                }
            }

            // Returns an empty geometry when a filled strategy has no valid connector point.
            return g;
        }

        //---------------------------------------------------------------------------------
        // Abhängigkeitseigenschaften

        #region ConnectorPoint (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="ConnectorPoint"/>.
        /// </summary>
        public static readonly DependencyProperty ConnectorPointProperty = DependencyProperty.Register("ConnectorPoint",
                                                                typeof(System.Windows.Point),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata(new System.Windows.Point(double.NaN, double.NaN),
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(ConnectorPointPropertyChanged),
                                                                                              new CoerceValueCallback(ConnectorPointCoerceValue)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft ConnectorPoint.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den Offset des Connectors auf Basis der ConnectorDirection.")]
        public System.Windows.Point ConnectorPoint
        {
            // Default (NaN, NaN) means no connector; pixel coordinates in the shape's space, with
            // only the coordinate along the line used for the arrow.
            get { return (System.Windows.Point)GetValue(ConnectorPointProperty); }
            set { SetValue(ConnectorPointProperty, value); }
        }

        /// <summary>
        /// Validity only requires both coordinates to be numbers; negative or out-of-range values
        /// still count as valid, and CreateGeometry handles negatives through clipsDistance.
        /// </summary>
        private static void ConnectorPointPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue is System.Windows.Point newValue)
            {
                // SetCurrentValue changes the effective value without replacing any binding or
                // local value on IsConnectorPointValid.
                if (!double.IsNaN(newValue.X) && !double.IsNaN(newValue.Y))
                    s.SetCurrentValue(IsConnectorPointValidProperty, true);
                else
                    s.SetCurrentValue(IsConnectorPointValidProperty, false);
            }
        }

        private static object ConnectorPointCoerceValue(DependencyObject sender, object baseValue)
        {
            // The value returned is the incoming base value.
            object result = baseValue;

            if (sender is SiCSeparatorShape s && baseValue != null)
            {
                Point newPoint = (Point)baseValue;

                // The range tests below keep the arrow's half extent inside the rendered length.
                double arrowWidthHalf = s.ArrowWidth / 2;
                double arrowHeightHalf = s.ArrowHeight / 2;

                // Horizontal range: with ActualWidth 200 and ArrowWidth 5, X outside 2.5 to 197.5
                // takes this branch.
                if (s.CurrentOrientation == System.Windows.Controls.Orientation.Horizontal && (newPoint.X < arrowWidthHalf || newPoint.X > (s.ActualWidth - arrowWidthHalf)))
                    return result;

                // Vertical range: with ActualHeight 100 and ArrowHeight 5, Y outside 2.5 to 97.5
                // takes this branch.
                if (s.CurrentOrientation == System.Windows.Controls.Orientation.Vertical && (newPoint.Y < arrowHeightHalf || newPoint.Y > (s.ActualHeight - arrowHeightHalf)))
                    return result;
            }

            return result;
        }
        #endregion

        #region ConnectorDirection (DependencyProperty)

        /// <summary>
        /// Beschreibt die Eigenschaft <see cref="ConnectorDirection"/>.
        /// </summary>
        public static readonly DependencyProperty ConnectorDirectionProperty = DependencyProperty.Register("ConnectorDirection",
                                                                typeof(SiEConnectorDirection),
                                                                typeof(SiCSeparatorShape),
                                                                new FrameworkPropertyMetadata(SiEConnectorDirection.None,
                                                                                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                                              FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                                              FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                              new PropertyChangedCallback(ConnectorDirectionPropertyChanged),
                                                                                              new CoerceValueCallback(ConnectorDirectionCoerceValue)));

        /// <summary>
        /// Holt/setzt den Wert für die Eigenschaft ConnectorDirection.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Position eines Connectors (wie z.B. ein Nubsi).")]
        public SiEConnectorDirection ConnectorDirection
        {
            // Default None; coercion leaves only Up/Down for Horizontal and Left/Right for
            // Vertical.
            get { return (SiEConnectorDirection)GetValue(ConnectorDirectionProperty); }
            set { SetValue(ConnectorDirectionProperty, value); }
        }

        /// <summary>
        /// A new direction re-coerces ConnectorPoint, which is also re-checked for orientation and
        /// size changes.
        /// </summary>
        private static void ConnectorDirectionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCSeparatorShape s && args.NewValue != null)
            {
                s.CoerceValue(ConnectorPointProperty);          // => Berechnung des ConnectorPoint
            }
        }

        /// <summary>
        /// Coercion starts from the set value each time, so a direction suppressed by the current
        /// orientation returns once the orientation fits again.
        /// </summary>
        private static object ConnectorDirectionCoerceValue(DependencyObject sender, object baseValue)
        {
            object result = baseValue;

            if (sender is SiCSeparatorShape s && baseValue != null)
            {
                SiEConnectorDirection direction = (SiEConnectorDirection)baseValue;

                // Horizontal keeps Up, Down and None; Auto, Left and Right become None, which
                // CreateGeometry and FillCoerceValue treat as "no arrow".
                if(s.CurrentOrientation == System.Windows.Controls.Orientation.Horizontal && (direction == SiEConnectorDirection.Auto || direction == SiEConnectorDirection.Left || direction == SiEConnectorDirection.Right))
                {
                    result = SiEConnectorDirection.None;
                }
                else if (s.CurrentOrientation == System.Windows.Controls.Orientation.Vertical && (direction == SiEConnectorDirection.Auto || direction == SiEConnectorDirection.Down || direction == SiEConnectorDirection.Up))
                {
                    result = SiEConnectorDirection.None;
                }
            }

            return result;
        }
        #endregion

        //---------------------------------------------------------------------------------
        // Events

        public event EventHandler Disconnected;
        /// <summary>
        /// Both events carry EventArgs.Empty with this shape as sender and are raised through the
        /// protected Raise methods below.
        /// </summary>
        public event EventHandler PositionChanged;

        //---------------------------------------------------------------------------------
        // Methoden

        /// <summary>
        /// Löst das <see cref="PositionChanged"/>-Event aus.
        /// </summary>
        protected void RaisePositionChanged()
        {
            // The delegate is copied to a local first, so a handler removed after the null check
            // cannot leave a null delegate to invoke.
            EventHandler handler = this.PositionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Löst das <see cref="Disconnected"/>-Event aus.
        /// </summary>
        protected void RaiseDisconnected()
        {
            // Same copy-then-check pattern as RaisePositionChanged.
            EventHandler handler = this.Disconnected;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
