/*
 * Draws a separator line as a shape that can bulge into a small arrow at a connector point. With a
 * fill strategy other than None it becomes a closed band filled by a flat or radial-glow brush.
 * Fill, Margin and StrokeThickness are inherited properties whose values this class derives
 * through coercion callbacks. Each input property's change callback, together with
 * OnPropertyChanged, calls CoerceValue on whatever depends on it, so derived values follow their
 * inputs. WPF then re-runs CreateGeometry because of the AffectsMeasure, AffectsArrange and
 * AffectsRender flags. Setting ConnectorPoint to a point with two real coordinates turns
 * IsConnectorPointValid on, and that flag gates the arrow, the band and the glow brush.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.CustomControls.Shapes
{
    /// <summary>
    /// Besides drawing, the class implements SiIConnectorTarget by exposing the Disconnected and
    /// PositionChanged events at the bottom of the file.
    /// </summary>
    public class SiCSeparatorShape : SiCShape, SiIConnectorTarget
    {        
        /// <summary>
        /// Defaults to Vertical. Many derived values branch on orientation: the coerced
        /// ConnectorDirection, MaxGlowRadius in Flat mode, Margin, Fill, and the axis
        /// CreateGeometry draws along. So a change here must re-coerce all of them.
        /// </summary>
        public static readonly DependencyProperty CurrentOrientationProperty =
              DependencyProperty.Register
              (
                  "CurrentOrientation",
                  typeof(Orientation),
                  typeof(SiCSeparatorShape),
                  new FrameworkPropertyMetadata(Orientation.Vertical,
                              FrameworkPropertyMetadataOptions.AffectsMeasure |
                              FrameworkPropertyMetadataOptions.AffectsArrange |
                              FrameworkPropertyMetadataOptions.AffectsRender,
                              new PropertyChangedCallback(SiCSeparatorShape.CurrentOrientationPropertyChanged))
              );

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Ausrichtung des Separators. Default ist Vertical.")]
        public Orientation CurrentOrientation
        {
            get
            {
                return (Orientation)GetValue(CurrentOrientationProperty);
            }
            set
            {
                SetValue(CurrentOrientationProperty, value);
            }
        }

        /// <summary>
        /// ConnectorDirection is re-coerced before MaxGlowRadius, Margin and Fill. CoerceValue
        /// updates the effective value at once, so the later coercions already read the direction
        /// that is valid for the new orientation.
        /// </summary>
        private static void CurrentOrientationPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape SeparatorShape = sender as SiCSeparatorShape;
            if (SeparatorShape != null && args.NewValue != null)
            {
                SeparatorShape.CoerceValue(SiCSeparatorShape.ConnectorPointProperty);
                SeparatorShape.CoerceValue(SiCSeparatorShape.ConnectorDirectionProperty);
                SeparatorShape.CoerceValue(SiCSeparatorShape.MaxGlowRadiusProperty);
                SeparatorShape.CoerceValue(SiCSeparatorShape.MarginProperty);
                SeparatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
            }
        }

        /// <summary>
        /// Default false matches ConnectorPoint's default of (NaN, NaN). The value is written only
        /// through SetCurrentValue in ConnectorPointPropertyChanged, never by callers.
        /// </summary>
        public static readonly DependencyProperty IsConnectorPointValidProperty =
                     DependencyProperty.Register
                     (
                         "IsConnectorPointValid",
                         typeof(bool),
                         typeof(SiCSeparatorShape),
                         new FrameworkPropertyMetadata(false,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |                                                     
                                                     FrameworkPropertyMetadataOptions.AffectsRender)
                     );

        /// <summary>
        /// Read-only to callers. It turns true when ConnectorPoint is set to a point whose X and Y
        /// are both numbers, and false when either is NaN.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Ausrichtung des Separators. Default ist Vertical.")]
        public bool IsConnectorPointValid
        {
            get
            {
                return (bool)GetValue(IsConnectorPointValidProperty);
            }
            private set
            {
                SetValue(IsConnectorPointValidProperty, value);
            }
        }

        /// <summary>
        /// Defaults to 5. In horizontal orientation the arrow spans ConnectorPoint.X minus to plus
        /// half of this. In vertical orientation it is the arrow's depth along X, and the line sits
        /// at x = ArrowWidth for Left.
        /// </summary>
        public static readonly DependencyProperty ArrowWidthProperty =
             DependencyProperty.Register
             (
                 "ArrowWidth",
                 typeof(double),
                 typeof(SiCSeparatorShape),
                 new FrameworkPropertyMetadata(5.0,
                                             FrameworkPropertyMetadataOptions.AffectsMeasure |
                                             FrameworkPropertyMetadataOptions.AffectsArrange |
                                             FrameworkPropertyMetadataOptions.AffectsRender,
                                             new PropertyChangedCallback(SiCSeparatorShape.ArrowWidthPropertyChanged))
             );

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Breite des Pfeils, der in den Separator gezeichnet werden kann. Der Default ist 5 Pixel.")]
        public double ArrowWidth
        {
            get
            {
                return (double)GetValue(ArrowWidthProperty);
            }
            set
            {
                SetValue(ArrowWidthProperty, value);
            }
        }

        /// <summary>
        /// Fill is coerced here before MaxGlowRadius. If MaxGlowRadius then changes in Flat mode,
        /// its own change handler coerces Margin and Fill again, so the brush ends up consistent.
        /// </summary>
        private static void ArrowWidthPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {
                separatorShape.CoerceValue(SiCSeparatorShape.ConnectorPointProperty);
                separatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
                separatorShape.CoerceValue(SiCSeparatorShape.MaxGlowRadiusProperty);
            }
        }
        
        /// <summary>
        /// Defaults to 5. In horizontal orientation it is the arrow's depth along Y; in vertical
        /// orientation the arrow spans ConnectorPoint.Y minus to plus half of this.
        /// </summary>
        public static readonly DependencyProperty ArrowHeightProperty =
             DependencyProperty.Register
             (
                 "ArrowHeight",
                 typeof(double),
                 typeof(SiCSeparatorShape),
                 new FrameworkPropertyMetadata(5.0,
                                             FrameworkPropertyMetadataOptions.AffectsMeasure |                                             
                                             FrameworkPropertyMetadataOptions.AffectsRender,
                                             new PropertyChangedCallback(SiCSeparatorShape.ArrowHeightPropertyChanged))
             );

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Höhe des Pfeils, der in den Separator gezeichnet werden kann. Der Default ist 5 Pixel.")]
        public double ArrowHeight
        {
            get
            {
                return (double)GetValue(ArrowHeightProperty);
            }
            set
            {
                SetValue(ArrowHeightProperty, value);
            }
        }

        private static void ArrowHeightPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {
                separatorShape.CoerceValue(SiCSeparatorShape.ConnectorPointProperty);
                separatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
                separatorShape.CoerceValue(SiCSeparatorShape.MaxGlowRadiusProperty);
            }
        }

        /// <summary>
        /// Defaults to None, which draws a plain open stroke. Flat and RadialGlow draw a closed
        /// filled band, with stroke thickness forced to 0 and negative margins applied.
        /// </summary>
        public static readonly DependencyProperty CurrentArrowFillStrategyProperty =
             DependencyProperty.Register
             (
                 "CurrentArrowFillStrategy",
                 typeof(SiEArrowFillStrategy),
                 typeof(SiCSeparatorShape),
                 new FrameworkPropertyMetadata(SiEArrowFillStrategy.None,
                                             FrameworkPropertyMetadataOptions.AffectsMeasure |
                                             FrameworkPropertyMetadataOptions.AffectsArrange |
                                             FrameworkPropertyMetadataOptions.AffectsRender,
                                             new PropertyChangedCallback(SiCSeparatorShape.CurrentArrowFillStrategyPropertyChanged))
             );

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Strategy mit der der Pfeil (Nubsi) gefüllt werden soll.")]
        public SiEArrowFillStrategy CurrentArrowFillStrategy
        {
            get
            {
                return (SiEArrowFillStrategy)GetValue(CurrentArrowFillStrategyProperty);
            }
            set
            {
                SetValue(CurrentArrowFillStrategyProperty, value);
            }
        }

        /// <summary>
        /// These three coercions all branch on None versus the other strategies. Re-running them on
        /// every change swaps between the user's own values and the forced ones.
        /// </summary>
        private static void CurrentArrowFillStrategyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {
                separatorShape.CoerceValue(SiCSeparatorShape.StrokeThicknessProperty);
                separatorShape.CoerceValue(SiCSeparatorShape.MarginProperty);
                separatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
            }
        }

        /// <summary>
        /// Defaults to white with alpha 64 out of 255, a translucent fill. It is used as the solid
        /// colour in Flat mode and as the opaque centre of the gradient in RadialGlow mode.
        /// </summary>
        public static readonly DependencyProperty ArrowFillColorProperty =
             DependencyProperty.Register
             (
                 "ArrowFillColor",
                 typeof(Color),
                 typeof(SiCSeparatorShape),
                 new FrameworkPropertyMetadata(Color.FromArgb(64, 255, 255, 255),
                                            new PropertyChangedCallback(SiCSeparatorShape.ArrowFillColorPropertyChanged))
             );

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt einen Wert, der die Farbe des Pfeils festlegt. Default ist White.")]
        public Color ArrowFillColor
        {
            get
            {
                return (Color)GetValue(ArrowFillColorProperty);
            }
            set
            {
                SetValue(ArrowFillColorProperty, value);
            }
        }

        /// <summary>
        /// Only the brush depends on the colour, so only Fill is re-coerced.
        /// </summary>
        private static void ArrowFillColorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {                
                separatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
            }
        }

        /// <summary>
        /// Defaults to 80. It is the thickness of the band perpendicular to the line in
        /// CreateGeometry. It also sizes the negative margin and the glow centre, and it caps the
        /// glow radius across the line at 0.75 times its value.
        /// </summary>
        public static readonly DependencyProperty MaxGlowRadiusProperty =
        DependencyProperty.Register
        (
            "MaxGlowRadius",
            typeof(double),
            typeof(SiCSeparatorShape),
            new FrameworkPropertyMetadata(80d,
                                        FrameworkPropertyMetadataOptions.AffectsMeasure |
                                        FrameworkPropertyMetadataOptions.AffectsArrange |
                                        FrameworkPropertyMetadataOptions.AffectsRender,
                                        new PropertyChangedCallback(SiCSeparatorShape.MaxGlowRadiusPropertyChanged),
                                        new CoerceValueCallback(SiCSeparatorShape.MaxGlowRadiusCoerceValue))
        );

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt einen Wert, der den maximalen Radius des Separator-Glows festlegt. Default ist 80.")]
        public double MaxGlowRadius
        {
            get
            {
                return (double)GetValue(MaxGlowRadiusProperty);                
            }
            set
            {
                SetValue(MaxGlowRadiusProperty, value);
            }
        }

        /// <summary>
        /// Margin and Fill both read MaxGlowRadius, so both are recomputed. OnPropertyChanged does
        /// the same again for this property.
        /// </summary>
        private static void MaxGlowRadiusPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {
                separatorShape.CoerceValue(SiCSeparatorShape.MarginProperty);
                separatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
            }
        }
        
        /// <summary>
        /// Only in Flat mode is the radius tied to the arrow size. With Flat, Horizontal and
        /// ArrowWidth 5, a set value of 80 becomes 5. In every other strategy the set value passes
        /// through unchanged.
        /// </summary>
        private static object MaxGlowRadiusCoerceValue(DependencyObject sender, object baseValue)
        {
            double returnValue = (double)baseValue;
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && separatorShape.CurrentArrowFillStrategy == SiEArrowFillStrategy.Flat)
            {
                switch (separatorShape.CurrentOrientation)
                {
                    case Orientation.Horizontal:
                        returnValue = separatorShape.ArrowWidth;
                        break;
                    case Orientation.Vertical:
                        returnValue = separatorShape.ArrowHeight;
                        break;
                    default:
                        break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Defaults to 0, which means no cap. A positive value limits the glow radius along the
        /// line: RadiusX for horizontal and RadiusY for vertical separators.
        /// </summary>
        public static readonly DependencyProperty MaxGlowSpreadProperty =
        DependencyProperty.Register
        (
            "MaxGlowSpread",
            typeof(double),
            typeof(SiCSeparatorShape),
            new FrameworkPropertyMetadata(0d,
                                        FrameworkPropertyMetadataOptions.AffectsMeasure |
                                        FrameworkPropertyMetadataOptions.AffectsArrange |
                                        FrameworkPropertyMetadataOptions.AffectsRender,
                                        new PropertyChangedCallback(SiCSeparatorShape.MaxGlowSpreadPropertyChanged))
        );

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt einen Wert, der die maximale Ausdehnung des Separator-Glows festlegt. Default ist 0 (so breit wie der Separator).")]
        public double MaxGlowSpread
        {
            get
            {
                return (double)GetValue(MaxGlowSpreadProperty);
            }
            set
            {
                SetValue(MaxGlowSpreadProperty, value);
            }
        }

        private static void MaxGlowSpreadPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {
                separatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
            }
        }

        /// <summary>
        /// NaN by default. FillCoerceValue then falls back to ActualWidth as the length over which
        /// the horizontal glow is fitted. Hidden from the property grid by Browsable(false).
        /// </summary>
        public static readonly DependencyProperty ClippingWidthProperty =
        DependencyProperty.Register
        (
            "ClippingWidth",
            typeof(double),
            typeof(SiCSeparatorShape),
            new FrameworkPropertyMetadata(double.NaN,
                                        FrameworkPropertyMetadataOptions.AffectsMeasure |
                                        FrameworkPropertyMetadataOptions.AffectsArrange |
                                        FrameworkPropertyMetadataOptions.AffectsRender,
                                        new PropertyChangedCallback(SiCSeparatorShape.ClippingWidthPropertyChanged))
        );

        [Browsable(false)]
        public double ClippingWidth
        {
            get
            {
                return (double)GetValue(ClippingWidthProperty);
            }
            set
            {
                SetValue(ClippingWidthProperty, value);
            }
        }

        private static void ClippingWidthPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {
                separatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
            }
        }

        /// <summary>
        /// NaN by default. FillCoerceValue then falls back to ActualHeight for the vertical glow.
        /// Only read when the orientation is Vertical.
        /// </summary>
        public static readonly DependencyProperty ClippingHeightProperty =
        DependencyProperty.Register
        (
            "ClippingHeight",
            typeof(double),
            typeof(SiCSeparatorShape),
            new FrameworkPropertyMetadata(double.NaN,
                                        FrameworkPropertyMetadataOptions.AffectsMeasure |
                                        FrameworkPropertyMetadataOptions.AffectsArrange |
                                        FrameworkPropertyMetadataOptions.AffectsRender,
                                        new PropertyChangedCallback(SiCSeparatorShape.ClippingHeightPropertyChanged))
        );

        [Browsable(false)]
        public double ClippingHeight
        {
            get
            {
                return (double)GetValue(ClippingHeightProperty);
            }
            set
            {
                SetValue(ClippingHeightProperty, value);
            }
        }

        private static void ClippingHeightPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {
                separatorShape.CoerceValue(SiCSeparatorShape.FillProperty);
            }
        }
        
        /// <summary>
        /// Attaches coercion callbacks to the inherited Fill, Margin and StrokeThickness properties
        /// for this type only. WPF coercion always starts from the base value, so the user's own
        /// setting returns as soon as a callback stops overriding it.
        /// </summary>
        static SiCSeparatorShape()
        {
            FillProperty.OverrideMetadata(typeof(SiCSeparatorShape), 
                new FrameworkPropertyMetadata(null, new CoerceValueCallback(SiCSeparatorShape.FillCoerceValue)));

           MarginProperty.OverrideMetadata(typeof(SiCSeparatorShape), 
               new FrameworkPropertyMetadata(null, new CoerceValueCallback(SiCSeparatorShape.MarginCoerceValue)));

            StrokeThicknessProperty.OverrideMetadata(typeof(SiCSeparatorShape), 
                new FrameworkPropertyMetadata(null, new CoerceValueCallback(SiCSeparatorShape.StrokeThicknessCoerceValue)));
        }

        /// <summary>
        /// Replaces any brush the user set whenever the strategy is one of the three handled cases.
        /// An unhandled enum value falls to the default case and keeps the base brush. RadialGlow
        /// builds a fresh absolute-mapped gradient on each coercion, so its geometry follows the
        /// current size and connector position.
        /// </summary>
        private static object FillCoerceValue(DependencyObject sender, object baseValue)
        {
            Brush returnValue = baseValue as Brush;
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null)
            {
                switch (separatorShape.CurrentArrowFillStrategy)
                {                    
                    // In None mode the open stroke carries the visuals, so the fill is made
                    // transparent.
                    case SiEArrowFillStrategy.None:
                        {
                            returnValue = new SolidColorBrush(Colors.Transparent);
                            break;
                        }
                    case SiEArrowFillStrategy.Flat:
                        {
                            returnValue = new SolidColorBrush(separatorShape.ArrowFillColor);
                            break;
                        }
                    case SiEArrowFillStrategy.RadialGlow:
                        {
                            // Without a valid connector point CreateGeometry draws nothing in this
                            // mode, and the brush is simply transparent.
                            if (separatorShape.IsConnectorPointValid)
                            {
                                Point connectorPoint = new Point(0, 0);
                                double radiusX;
                                double radiusY;

                                // The centre lies on the arrow tip: y = 0 for Up, and y =
                                // MaxGlowRadius + ArrowHeight for Down. The Down value is the same
                                // point CreateGeometry uses as the arrow tip in that case.
                                if (separatorShape.CurrentOrientation == Orientation.Horizontal)
                                {
                                    if (separatorShape.ConnectorDirection == SiEConnectorDirection.Up)
                                    {
                                        connectorPoint = new Point(separatorShape.ConnectorPoint.X, 0);
                                    }
                                    else if (separatorShape.ConnectorDirection == SiEConnectorDirection.Down)
                                    {
                                        connectorPoint = new Point(separatorShape.ConnectorPoint.X, separatorShape.MaxGlowRadius + separatorShape.ArrowHeight);
                                    }
                                    else
                                    {
                                        // A direction other than Up or Down gets no glow. The
                                        // break leaves the whole switch, so the transparent brush
                                        // is returned.
                                        returnValue = new SolidColorBrush(Colors.Transparent);
                                        break;
                                    }

                                    // The length to fit the glow into is ClippingWidth when it is
                                    // set, otherwise the element's laid-out width.
                                    double clippingWidth = separatorShape.ClippingWidth;
                                    if (double.IsNaN(clippingWidth))
                                        clippingWidth = separatorShape.ActualWidth;

                                    // The radius is 0.75 of the distance from the connector to the
                                    // nearer end. For a width of 200 with X = 50 this gives 37.5;
                                    // with X = 170 it gives (200 - 170) * 0.75 = 22.5.
                                    if (separatorShape.ConnectorPoint.X > clippingWidth / 2)
                                    {
                                        radiusX = (clippingWidth - separatorShape.ConnectorPoint.X) * 0.75;
                                        radiusY = (clippingWidth - separatorShape.ConnectorPoint.X) * 0.75;
                                    }
                                    else
                                    {
                                        radiusX = separatorShape.ConnectorPoint.X * 0.75;
                                        radiusY = separatorShape.ConnectorPoint.X * 0.75;
                                    }

                                    // MaxGlowSpread only caps the radius along the line when it is
                                    // positive. The default 0 leaves radiusX as computed.
                                    if (separatorShape.MaxGlowSpread > 0)
                                        radiusX = Math.Min(separatorShape.MaxGlowSpread, radiusX);

                                    // The radius across the line is capped at 0.75 of the band
                                    // thickness. With MaxGlowRadius 80 the cap is 60, so 37.5
                                    // stays 37.5.
                                    radiusY = Math.Min(radiusY, separatorShape.MaxGlowRadius * 0.75);
                                }
                                else //Orientation Vertical
                                {
                                    // The vertical case mirrors the horizontal one with the axes
                                    // swapped. The centre is x = 0 for Left and x = MaxGlowRadius
                                    // + ArrowWidth for Right.
                                    if (separatorShape.ConnectorDirection == SiEConnectorDirection.Left)
                                    {
                                        connectorPoint = new Point(0, separatorShape.ConnectorPoint.Y);
                                    }
                                    else if (separatorShape.ConnectorDirection == SiEConnectorDirection.Right)
                                    {
                                        connectorPoint = new Point(separatorShape.MaxGlowRadius + separatorShape.ArrowWidth, separatorShape.ConnectorPoint.Y);
                                    }
                                    else
                                    {
                                        returnValue = new SolidColorBrush(Colors.Transparent);
                                        break;
                                    }

                                    // ClippingHeight falls back to ActualHeight when unset, in the
                                    // same way ClippingWidth does above.
                                    double clippingHeight = separatorShape.ClippingHeight;
                                    if (double.IsNaN(clippingHeight))
                                        clippingHeight = separatorShape.ActualHeight;

                                    // As in the horizontal case, the radius is 0.75 of the
                                    // distance to the nearer end, here measured along Y.
                                    if (separatorShape.ConnectorPoint.Y > clippingHeight / 2)
                                    {
                                        radiusX = (clippingHeight - separatorShape.ConnectorPoint.Y) * 0.75;
                                        radiusY = (clippingHeight - separatorShape.ConnectorPoint.Y) * 0.75;
                                    }
                                    else
                                    {
                                        radiusX = separatorShape.ConnectorPoint.Y * 0.75;
                                        radiusY = separatorShape.ConnectorPoint.Y * 0.75;
                                    }

                                    // Here X is across the line, so it takes the band-thickness
                                    // cap, while the optional MaxGlowSpread cap goes on Y.
                                    radiusX = Math.Min(radiusX, separatorShape.MaxGlowRadius * 0.75);

                                    if (separatorShape.MaxGlowSpread > 0)
                                        radiusY = Math.Min(separatorShape.MaxGlowSpread, radiusY);
                                }

                                // Absolute mapping makes Center, GradientOrigin and the radii
                                // element coordinates in device-independent pixels rather than
                                // fractions of the bounding box. The pixel values computed above
                                // depend on that.
                                RadialGradientBrush brush = new RadialGradientBrush();
                                brush.Center = connectorPoint;
                                brush.GradientOrigin = connectorPoint;
                                brush.RadiusX = radiusX;
                                brush.RadiusY = radiusY;
                                brush.MappingMode = BrushMappingMode.Absolute;
                                
                                // Color is a struct, so setting A on the copy leaves
                                // ArrowFillColor untouched. The gradient fades from the full fill
                                // colour at the tip to the same RGB at zero alpha at the radius.
                                Color brushColor = separatorShape.ArrowFillColor;
                                brushColor.A = 0;
                                brush.GradientStops.Add(new GradientStop(separatorShape.ArrowFillColor, 0));
                                brush.GradientStops.Add(new GradientStop(brushColor, 1));
                                returnValue = brush;
                            }
                            else
                            {
                                returnValue = new SolidColorBrush(Colors.Transparent);
                            }

                            break;
                        }
                    // An unhandled strategy value keeps whatever brush was set.
                    default:
                        break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Only when the strategy is not None does it return negative margins, letting the band and
        /// arrow extend beyond the layout slot. For Horizontal, Up and MaxGlowRadius 80 it returns
        /// Top -5 and Bottom -81. Any other horizontal direction gives Top -82 and Bottom -4.5. In
        /// None mode the user's margin comes back unchanged.
        /// </summary>
        private static object MarginCoerceValue(DependencyObject sender, object baseValue)
        {
            Thickness returnValue = (Thickness)baseValue;
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && separatorShape.CurrentArrowFillStrategy != SiEArrowFillStrategy.None)
            {
                if (separatorShape.CurrentOrientation == Orientation.Horizontal)
                {
                    if (separatorShape.ConnectorDirection == SiEConnectorDirection.Up)
                    {
                        returnValue = new Thickness { Left = 0, Top = -5, Right = 0, Bottom = -separatorShape.MaxGlowRadius - 1};
                        return returnValue; 
                    }
                    else
                    {
                        // This branch covers Down and every other horizontal direction, including
                        // None.
                        returnValue = new Thickness { Left = 0, Top = -2-separatorShape.MaxGlowRadius, Right = 0, Bottom = -4.5};
                        return returnValue;
                    }
                }
                else
                {
                    // For vertical separators, Right gives Left = -1.5 - MaxGlowRadius and Right =
                    // -5. Every other direction gives Left = -5 and Right = -MaxGlowRadius - 1.
                    if (separatorShape.ConnectorDirection == SiEConnectorDirection.Right)
                    {
                        returnValue = new Thickness { Left = -1.5 - separatorShape.MaxGlowRadius, Top = 0, Right = -5, Bottom = 0 };
                        return returnValue; 
                    }
                    else
                    {
                        returnValue = new Thickness { Left = -5, Top = 0, Right = -separatorShape.MaxGlowRadius - 1, Bottom = 0 };
                        return returnValue; 
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// In Flat and RadialGlow mode the band is shown by its fill alone, so the outline
        /// thickness is forced to 0. Switching back to None restores the user's base value, because
        /// coercion starts from it.
        /// </summary>
        private static object StrokeThicknessCoerceValue(DependencyObject sender, object baseValue)
        {
            double returnValue = (double)baseValue;
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && separatorShape.CurrentArrowFillStrategy != SiEArrowFillStrategy.None)
            {
                returnValue = 0;
            }
            return returnValue;
        }

        /// <summary>
        /// Miter joins keep the arrow corners pointed. SnapsToDevicePixels aligns the thin line to
        /// device pixels. Because hit testing is off, mouse input passes through to the elements
        /// underneath.
        /// </summary>
        public SiCSeparatorShape()
        {
            this.StrokeLineJoin = System.Windows.Media.PenLineJoin.Miter;
            this.SnapsToDevicePixels = true;
            this.IsHitTestVisible = false;
        }

        /// <summary>
        /// Re-coerces values that depend on properties with no change callback of their own here,
        /// such as ActualWidth, ActualHeight and Visibility. It also covers this class's
        /// properties, some of which are then handled both here and in their callbacks.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            DependencyProperty property = e.Property;
            // A size change re-runs ConnectorPoint's coercion so it is evaluated against the new
            // layout.
            if (property == SiCSeparatorShape.ActualHeightProperty ||
                property == SiCSeparatorShape.ActualWidthProperty)
            {
                CoerceValue(ConnectorPointProperty);
            }
            // In Flat mode MaxGlowRadius is derived from the arrow size, so a new arrow width or
            // height must re-coerce it. Other strategies keep the set radius.
            if (property == SiCSeparatorShape.ArrowHeightProperty ||
                property == SiCSeparatorShape.ArrowWidthProperty)
            {
                if (this.CurrentArrowFillStrategy == SiEArrowFillStrategy.Flat)
                {
                    this.CoerceValue(SiCSeparatorShape.MaxGlowRadiusProperty);
                }
            }
            // The RadialGlow brush reads every one of these. ActualWidth and ActualHeight matter
            // because the glow radii fall back to them while ClippingWidth or ClippingHeight is
            // NaN.
            if (property == SiCSeparatorShape.ConnectorPointProperty ||
                property == SiCSeparatorShape.ConnectorDirectionProperty ||
                property == SiCSeparatorShape.CurrentOrientationProperty ||
                property == SiCSeparatorShape.VisibilityProperty ||
                property == SiCSeparatorShape.MaxGlowRadiusProperty ||
                property == SiCSeparatorShape.MaxGlowSpreadProperty ||
                property == SiCSeparatorShape.ClippingHeightProperty ||
                property == SiCSeparatorShape.ClippingWidthProperty ||
                property == SiCSeparatorShape.ActualHeightProperty ||
                property == SiCSeparatorShape.ActualWidthProperty ||
                property == SiCSeparatorShape.ArrowFillColorProperty)
            {
                this.CoerceValue(SiCSeparatorShape.FillProperty);
            }
            // MarginCoerceValue reads only MaxGlowRadius, orientation and direction, besides the
            // strategy, which is handled in its own callback.
            if (property == SiCSeparatorShape.MaxGlowRadiusProperty ||
                property == SiCSeparatorShape.CurrentOrientationProperty ||
                property == SiCSeparatorShape.ConnectorDirectionProperty)
            {                
                this.CoerceValue(SiCSeparatorShape.MarginProperty);
            }
        }

        /// <summary>
        /// In None mode it builds one open five-point polyline: start, left arrow base, tip, right
        /// arrow base, end. When there is no arrow the middle three points coincide and the result
        /// is a straight line. In the other modes with a valid connector it builds a closed band:
        /// one edge carries the arrow, and the opposite edge lies MaxGlowRadius away. In the other
        /// modes without a valid connector it returns an empty geometry.
        /// </summary>
        protected override Geometry CreateGeometry()
        {
            PathGeometry returnValue = new PathGeometry();
            Collection<PathSegment> segmentCollection = new Collection<PathSegment>();

            // Offsetting the line by half the stroke width keeps the stroke inside the element's
            // bounds instead of half of it falling below 0.
            double halfStrokeWidth = this.StrokeThickness / 2;
            double halfArrowWidth = this.ArrowWidth / 2;
            double halfArrowHeight = this.ArrowHeight / 2;

            // When the connector coordinate along the line is negative, the line starts early
            // enough to include the arrow's first half. With Horizontal, X = -10 and ArrowWidth 5,
            // this gives -10 - 2.5 = -12.5. Otherwise the line starts at 0.
            double negativeOffset = 0;

            if (this.CurrentOrientation == Orientation.Horizontal && this.ConnectorPoint.X < 0)
                negativeOffset = this.ConnectorPoint.X - halfArrowWidth;
            else if (this.CurrentOrientation == Orientation.Vertical && this.ConnectorPoint.Y < 0)
                negativeOffset = this.ConnectorPoint.Y - halfArrowHeight;

            // None mode: an open stroke. If the connector is missing or its direction does not fit
            // the orientation, the vertical or horizontal defaults below are drawn as a straight
            // line.
            if (this.CurrentArrowFillStrategy == SiEArrowFillStrategy.None)
            {                
                // These are the vertical defaults: a line at x = halfStrokeWidth running from
                // negativeOffset down to the full height, with the arrow points collapsed at y =
                // 0.
                Point startPoint = new Point(halfStrokeWidth, negativeOffset);
                Point leftPoint = new Point(halfStrokeWidth, 0);
                Point connectPoint = new Point(halfStrokeWidth, 0);//marker
                Point rightPoint = new Point(halfStrokeWidth, 0);
                Point endPoint = new Point(halfStrokeWidth, this.ActualHeight);

                if (this.CurrentOrientation == Orientation.Horizontal)
                {
                    // Horizontal defaults: the same straight line, laid along Y = halfStrokeWidth
                    // across the full width.
                    startPoint = new Point(negativeOffset, halfStrokeWidth);
                    leftPoint = new Point(0, halfStrokeWidth);
                    connectPoint = new Point(0, halfStrokeWidth);//marker
                    rightPoint = new Point(0, halfStrokeWidth);
                    endPoint = new Point(this.ActualWidth, halfStrokeWidth);                    
                }

                if (this.CurrentOrientation == Orientation.Horizontal)
                {
                    if (this.ConnectorDirection == SiEConnectorDirection.Up
                        || this.ConnectorDirection == SiEConnectorDirection.Down)
                    {
                        if (this.IsConnectorPointValid)
                        {
                           
                            // Up moves the whole line down to y = ArrowHeight, and the tip rises
                            // to y = halfStrokeWidth. The arrow then stays inside the element's
                            // top edge.
                            if (this.ConnectorDirection == SiEConnectorDirection.Up)
                            {
                                startPoint = new Point(negativeOffset, this.ArrowHeight);
                                leftPoint = new Point(this.ConnectorPoint.X - halfArrowWidth, this.ArrowHeight);
                                rightPoint = new Point(this.ConnectorPoint.X + halfArrowWidth, this.ArrowHeight);
                                connectPoint = new Point(this.ConnectorPoint.X, halfStrokeWidth);
                                endPoint = new Point(this.ActualWidth, this.ArrowHeight);
                            }
                            else if (this.ConnectorDirection == SiEConnectorDirection.Down)
                            {
                                // Down keeps the line at y = halfStrokeWidth and pushes the tip to
                                // y = ArrowHeight. The start and end points keep their defaults.
                                leftPoint = new Point(this.ConnectorPoint.X - halfArrowWidth, halfStrokeWidth);
                                rightPoint = new Point(this.ConnectorPoint.X + halfArrowWidth, halfStrokeWidth);
                                connectPoint = new Point(this.ConnectorPoint.X, this.ArrowHeight);
                            }
                        }
                    }
                }
                else if (this.CurrentOrientation == Orientation.Vertical)
                {
                    if (this.ConnectorDirection == SiEConnectorDirection.Left
                        || this.ConnectorDirection == SiEConnectorDirection.Right)
                    {
                        if (this.IsConnectorPointValid)
                        {
                            // Left shifts the line right to x = ArrowWidth with the tip at x = 0.
                            // Right keeps the line at halfStrokeWidth and puts the tip at x =
                            // ArrowWidth.
                            if (this.ConnectorDirection == SiEConnectorDirection.Left)
                            {
                                startPoint = new Point(this.ArrowWidth, negativeOffset);
                                leftPoint = new Point(this.ArrowWidth, this.ConnectorPoint.Y - halfArrowHeight);
                                rightPoint = new Point(this.ArrowWidth, this.ConnectorPoint.Y + halfArrowHeight);
                                connectPoint = new Point(0, this.ConnectorPoint.Y);
                                endPoint = new Point(this.ArrowWidth, this.ActualHeight);
                            }
                            else if (this.ConnectorDirection == SiEConnectorDirection.Right)
                            {
                                leftPoint = new Point(halfStrokeWidth, this.ConnectorPoint.Y - halfArrowHeight);
                                rightPoint = new Point(halfStrokeWidth, this.ConnectorPoint.Y + halfArrowHeight);
                                connectPoint = new Point(this.ArrowWidth, this.ConnectorPoint.Y);
                            }
                        }
                    }
                }

                // The segments run in line order: up to the arrow base, out to the tip, back to
                // the other base, then on to the end.
                segmentCollection.Add(new LineSegment(leftPoint, true));
                segmentCollection.Add(new LineSegment(connectPoint, true));//marker
                segmentCollection.Add(new LineSegment(rightPoint, true));
                segmentCollection.Add(new LineSegment(endPoint, true));

                // The false argument leaves the figure open, so only the stroke draws it and no
                // area is enclosed.
                PathFigure figure =
                    new PathFigure(startPoint, segmentCollection, false);

                returnValue.Figures.Add(figure);
            }
            else if(this.IsConnectorPointValid)
            {
                Point startPoint;
                Point leftPoint;
                Point gradientOrigin;    //marker
                Point rightPoint;
                Point endPointTop;
                Point endPointBottom;
                Point startPointBottom;

                if (this.CurrentOrientation == Orientation.Horizontal)
                {
                    // Up: the arrow edge lies at y = ArrowHeight with the tip at the top, and the
                    // far edge lies at ArrowHeight + MaxGlowRadius. With 5 and 80 the band spans y
                    // 5 to 85, and the tip reaches y 0.
                    if (this.ConnectorDirection == SiEConnectorDirection.Up)
                    {
                        startPoint = new Point(negativeOffset, this.ArrowHeight);
                        leftPoint = new Point(this.ConnectorPoint.X - halfArrowWidth, this.ArrowHeight);
                        rightPoint = new Point(this.ConnectorPoint.X + halfArrowWidth, this.ArrowHeight);
                        gradientOrigin = new Point(this.ConnectorPoint.X, halfStrokeWidth);    //marker
                        endPointTop = new Point(this.ActualWidth, this.ArrowHeight);
                        startPointBottom = new Point(negativeOffset, this.ArrowHeight + this.MaxGlowRadius);
                        endPointBottom = new Point(this.ActualWidth, this.ArrowHeight + this.MaxGlowRadius);
                    }
                    else if(this.ConnectorDirection == SiEConnectorDirection.Down)
                    {
                        // Down: the arrow edge lies at MaxGlowRadius with the tip MaxGlowRadius +
                        // ArrowHeight down, and the far edge at ArrowHeight. With 5 and 80 the
                        // band spans y 5 to 80, and the tip reaches y 85.
                        startPoint = new Point(negativeOffset, halfStrokeWidth + this.MaxGlowRadius);
                        leftPoint = new Point(this.ConnectorPoint.X - halfArrowWidth, halfStrokeWidth + this.MaxGlowRadius);
                        rightPoint = new Point(this.ConnectorPoint.X + halfArrowWidth, halfStrokeWidth + this.MaxGlowRadius);
                        gradientOrigin = new Point(this.ConnectorPoint.X, this.ArrowHeight + this.MaxGlowRadius);    //marker
                        endPointTop = new Point(this.ActualWidth, halfStrokeWidth + this.MaxGlowRadius);
                        startPointBottom = new Point(negativeOffset, this.ArrowHeight);
                        endPointBottom = new Point(this.ActualWidth, this.ArrowHeight);
                    }
                    else
                    {
                        // Any other direction, such as None after coercion, gives a band with no
                        // arrow that extends MaxGlowRadius above the line, into negative Y.
                        startPoint = new Point(negativeOffset, halfStrokeWidth);
                        leftPoint = new Point(0, halfStrokeWidth);
                        rightPoint = new Point(0, halfStrokeWidth);
                        gradientOrigin = new Point(0, halfStrokeWidth);    //marker
                        endPointTop = new Point(this.ActualWidth, halfStrokeWidth);
                        startPointBottom = new Point(negativeOffset, -this.MaxGlowRadius + halfStrokeWidth);
                        endPointBottom = new Point(this.ActualWidth, -this.MaxGlowRadius + halfStrokeWidth);
                    }
                }
                else //Vertical
                {
                    if (this.ConnectorDirection == SiEConnectorDirection.Left)
                    {
                        // Left mirrors Up across the axes: the arrow edge lies at x = ArrowWidth
                        // with the tip at x = 0, and the far edge at ArrowWidth + MaxGlowRadius.
                        startPoint = new Point(this.ArrowWidth, negativeOffset);
                        leftPoint = new Point(this.ArrowWidth, this.ConnectorPoint.Y - halfArrowHeight);
                        rightPoint = new Point(this.ArrowWidth, this.ConnectorPoint.Y + halfArrowHeight);
                        gradientOrigin = new Point(0, this.ConnectorPoint.Y);    //marker
                        endPointTop = new Point(this.ArrowWidth, this.ActualHeight);
                        startPointBottom = new Point(this.ArrowWidth + this.MaxGlowRadius, negativeOffset);
                        endPointBottom = new Point(this.ArrowWidth + this.MaxGlowRadius, this.ActualHeight);
                    }
                    else if(this.ConnectorDirection == SiEConnectorDirection.Right)
                    {
                        // Right mirrors Down: the arrow edge lies at x = MaxGlowRadius, the tip at
                        // ArrowWidth + MaxGlowRadius, and the far edge at x = ArrowWidth.
                        startPoint = new Point(halfStrokeWidth + this.MaxGlowRadius, negativeOffset);
                        leftPoint = new Point(halfStrokeWidth + this.MaxGlowRadius, this.ConnectorPoint.Y - halfArrowHeight);
                        rightPoint = new Point(halfStrokeWidth + this.MaxGlowRadius, this.ConnectorPoint.Y + halfArrowHeight);
                        gradientOrigin = new Point(this.ArrowWidth + this.MaxGlowRadius, this.ConnectorPoint.Y);    //marker
                        endPointTop = new Point(halfStrokeWidth + this.MaxGlowRadius, this.ActualHeight);
                        startPointBottom = new Point(this.ArrowWidth, negativeOffset);
                        endPointBottom = new Point(this.ArrowWidth, this.ActualHeight);
                    }
                    else
                    {
                        // With no usable vertical direction the band has no arrow and extends
                        // MaxGlowRadius to the left of the line, into negative X.
                        startPoint = new Point(halfStrokeWidth, negativeOffset);
                        leftPoint = new Point(halfStrokeWidth, 0);
                        rightPoint = new Point(halfStrokeWidth, 0);
                        gradientOrigin = new Point(halfStrokeWidth, 0);    //marker
                        endPointTop = new Point(halfStrokeWidth, this.ActualHeight);
                        endPointBottom = new Point(-this.MaxGlowRadius + halfStrokeWidth, this.ActualHeight);
                        startPointBottom = new Point(-this.MaxGlowRadius + halfStrokeWidth, negativeOffset);
                    }
                }
                
                // The path traces the arrow edge to endPointTop, crosses to the far edge at
                // endPointBottom, and runs back to startPointBottom. Closing the figure then joins
                // it to startPoint.
                segmentCollection.Add(new LineSegment(leftPoint, true));
                segmentCollection.Add(new LineSegment(gradientOrigin, true));    //marker
                segmentCollection.Add(new LineSegment(rightPoint, true));
                segmentCollection.Add(new LineSegment(endPointTop, true));
                segmentCollection.Add(new LineSegment(endPointBottom, true));
                segmentCollection.Add(new LineSegment(startPointBottom, true));

                // The true argument closes the figure so it encloses an area the coerced Fill
                // brush can paint.
                PathFigure figure =
                    new PathFigure(startPoint, segmentCollection, true);

                returnValue.Figures.Add(figure);
            }

            return returnValue;
        }

        /// <summary>
        /// Default (NaN, NaN) means there is no connector. Drawing uses only the coordinate along
        /// the line: X for horizontal separators and Y for vertical ones. A negative value is
        /// allowed and widens the line through negativeOffset.
        /// </summary>
        public static readonly DependencyProperty ConnectorPointProperty =
          DependencyProperty.Register
          (
              "ConnectorPoint",
              typeof(Point),
              typeof(SiCSeparatorShape),
              new FrameworkPropertyMetadata(new Point(double.NaN, double.NaN),
                                            FrameworkPropertyMetadataOptions.AffectsMeasure |
                                            FrameworkPropertyMetadataOptions.AffectsArrange |
                                            FrameworkPropertyMetadataOptions.AffectsRender,
                                            new PropertyChangedCallback(SiCSeparatorShape.ConnectorPointPropertyChanged),
                                            new CoerceValueCallback(SiCSeparatorShape.ConnectorPointCoerceValue))
          );

        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den Offset des Connectors auf Basis der ConnectorDirection.")]
        public Point ConnectorPoint
        {
            get
            {
                return (Point)GetValue(ConnectorPointProperty);
            }
            set
            {
                SetValue(ConnectorPointProperty, value);
            }
        }

        /// <summary>
        /// Both coordinates must be real numbers for the point to count as valid, even though
        /// drawing reads only one of them. So (50, NaN) leaves IsConnectorPointValid false.
        /// </summary>
        private static void ConnectorPointPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null)
            {
                if (args.NewValue is Point)
                {
                    Point point = (Point)args.NewValue;

                    if (double.IsNaN(point.X) == false
                        && double.IsNaN(point.Y) == false)
                    {
                        // SetCurrentValue sets the flag from inside the class without replacing
                        // any binding or style that may target it.
                        separatorShape.SetCurrentValue(SiCSeparatorShape.IsConnectorPointValidProperty, true);
                    }
                    else
                    {
                        separatorShape.SetCurrentValue(SiCSeparatorShape.IsConnectorPointValidProperty, false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the base value as it is. Re-coercing ConnectorPoint from the other callbacks
        /// therefore leaves its value, and thus IsConnectorPointValid, unchanged.
        /// </summary>
        private static object ConnectorPointCoerceValue(DependencyObject sender, object baseValue)
        {
            object returnValue = baseValue;
            return returnValue;
        }

        /// <summary>
        /// Defaults to None. The coercion callback drops directions that do not fit the current
        /// orientation, so CreateGeometry and the coercions only see Up or Down on horizontal
        /// separators and Left or Right on vertical ones.
        /// </summary>
        public static readonly DependencyProperty ConnectorDirectionProperty =
          DependencyProperty.Register
          (
              "ConnectorDirection",
              typeof(SiEConnectorDirection),
              typeof(SiCSeparatorShape),
              new FrameworkPropertyMetadata(SiEConnectorDirection.None,
                                            FrameworkPropertyMetadataOptions.AffectsMeasure |
                                            FrameworkPropertyMetadataOptions.AffectsArrange |
                                            FrameworkPropertyMetadataOptions.AffectsRender,
                                            new PropertyChangedCallback(SiCSeparatorShape.ConnectorDirectionPropertyChanged),
                                            new CoerceValueCallback(SiCSeparatorShape.ConnectorDirectionCoerceValue))
          );


        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt die Position eines Connectors (wie z.B. ein Nubsi).")]
        public SiEConnectorDirection ConnectorDirection
        {
            get
            {
                return (SiEConnectorDirection)GetValue(ConnectorDirectionProperty);
            }
            set
            {
                SetValue(ConnectorDirectionProperty, value);
            }
        }

        /// <summary>
        /// Changing direction re-runs ConnectorPoint's coercion. Fill and Margin are updated for
        /// this property in OnPropertyChanged.
        /// </summary>
        private static void ConnectorDirectionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null && args.NewValue != null)
            {
                separatorShape.CoerceValue(SiCSeparatorShape.ConnectorPointProperty);
            }
        }

        /// <summary>
        /// Auto becomes None in both orientations. Left and Right become None on horizontal
        /// separators, and Up and Down become None on vertical ones. Coercion starts from the base
        /// value, so a direction of Up set while vertical reads as None, then becomes Up again once
        /// CurrentOrientation turns Horizontal.
        /// </summary>
        private static object ConnectorDirectionCoerceValue(DependencyObject sender, object baseValue)
        {
            object returnValue = baseValue;
            SiCSeparatorShape separatorShape = sender as SiCSeparatorShape;
            if (separatorShape != null)
            {
                if (baseValue != null)
                {
                    SiEConnectorDirection direction = (SiEConnectorDirection)baseValue;

                    if (separatorShape.CurrentOrientation == Orientation.Horizontal)
                    {
                        if (direction == SiEConnectorDirection.Auto
                            || direction == SiEConnectorDirection.Left
                            || direction == SiEConnectorDirection.Right)
                        {
                            returnValue = SiEConnectorDirection.None;
                        }
                    }
                    else if (separatorShape.CurrentOrientation == Orientation.Vertical)
                    {
                        if (direction == SiEConnectorDirection.Auto
                            || direction == SiEConnectorDirection.Down
                            || direction == SiEConnectorDirection.Up)
                        {
                            returnValue = SiEConnectorDirection.None;
                        }
                    }
                }
            }
            return returnValue;
        }

        #region Implementation of SiIConnectorTarget

        /// <summary>
        /// These are the events of the connector-target interface. They are fired only through the
        /// protected helpers below.
        /// </summary>
        public event EventHandler Disconnected;
        public event EventHandler PositionChanged;

        /// <summary>
        /// The delegate is copied to a local first, so a handler removed between the null check and
        /// the call cannot cause a call on null.
        /// </summary>
        protected void RaisePositionChanged()
        {
            EventHandler handler = PositionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Uses the same local-copy pattern as RaisePositionChanged, with empty event arguments and
        /// this shape as the sender.
        /// </summary>
        protected void RaiseDisconnected()
        {
            EventHandler handler = Disconnected;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion
    }
}
