namespace FenraNo.CustomControls.Shapes {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// A Shape that must be used if you want to create a SiC button with a pentagonal shape.
    /// </summary>
    public class SiCArrowButtonShape : Shape {
        /// <summary>
        /// Gets or sets a value for the arrows thickness.
        /// </summary>
        [Browsable(false)]
        public double ArrowThickness {
            get { return (double)GetValue(SiCArrowButtonShape.ArrowThicknessProperty); }
            set { this.SetValue(SiCArrowButtonShape.ArrowThicknessProperty, value); }
        }

        /// <summary>
        /// The shapes ArrowThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrowThicknessProperty =
            DependencyProperty.Register("ArrowThickness", typeof(double), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(4d, new PropertyChangedCallback(ArrowThicknessPropertyChanged)));

        /// <summary>
        /// Property changed handler for the ArrowThickness dependency property.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="DependencyObject"/> which provides the property value.
        /// </param>
        /// <param name="args">
        /// Provides information about the property changed.
        /// </param>
        private static void ArrowThicknessPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCArrowButtonShape obj = sender as SiCArrowButtonShape;
            if (obj != null && args.NewValue != null) {
                obj.ShapeGeometry = null;
                obj.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Gets or sets the arrows width.
        /// </summary>
        [Browsable(false)]
        public double ArrowWidth {
            get { return (double)GetValue(SiCArrowButtonShape.ArrowWidthProperty); }
            set { this.SetValue(SiCArrowButtonShape.ArrowWidthProperty, value); }
        }

        /// <summary>
        /// The shapes ArrowWidth dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrowWidthProperty =
            DependencyProperty.Register("ArrowWidth", typeof(double), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(ArrowWidthPropertyChanged)));

        /// <summary>
        /// Property changed handler for the ArrowWidth dependency property.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="DependencyObject"/> which provides the property value.
        /// </param>
        /// <param name="args">
        /// Provides information about the property changed.
        /// </param>
        private static void ArrowWidthPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCArrowButtonShape obj = sender as SiCArrowButtonShape;
            if (obj != null && args.NewValue != null) {
                obj.ShapeGeometry = null;
                obj.InvalidateMeasure();
                obj.CoerceValue(SiCArrowButtonShape.MarginProperty);
            }
        }

        /// <summary>
        /// Gets or sets the arrows height.
        /// </summary>
        [Browsable(false)]
        public double ArrowHeight {
            get { return (double)GetValue(SiCArrowButtonShape.ArrowHeightProperty); }
            set { this.SetValue(SiCArrowButtonShape.ArrowHeightProperty, value); }
        }

        /// <summary>
        /// The shapes ArrowHeight dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrowHeightProperty =
            DependencyProperty.Register("ArrowHeight", typeof(double), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(ArrowHeightPropertyChanged)));

        /// <summary>
        /// Property changed handler for the ArrowHeight dependency property.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="DependencyObject"/> which provides the property value.
        /// </param>
        /// <param name="args">
        /// Provides information about the property changed.
        /// </param>
        private static void ArrowHeightPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCArrowButtonShape obj = sender as SiCArrowButtonShape;
            if (obj != null && args.NewValue != null) {
                obj.ShapeGeometry = null;
                obj.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the start corner radius.
        /// </summary>
        [Browsable(false)]
        public double StartCornerRadius {
            get { return (double)GetValue(SiCArrowButtonShape.StartCornerRadiusProperty); }
            set { this.SetValue(SiCArrowButtonShape.StartCornerRadiusProperty, value); }
        }

        /// <summary>
        /// The shapes StartCornerRadius dependency property.
        /// </summary>
        public static readonly DependencyProperty StartCornerRadiusProperty =
            DependencyProperty.Register("StartCornerRadius", typeof(double), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(StartCornerRadiusPropertyChanged)));

        /// <summary>
        /// Property changed handler for the StartCornerRadius dependency property.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="DependencyObject"/> which provides the property value.
        /// </param>
        /// <param name="args">
        /// Provides information about the property changed.
        /// </param>
        private static void StartCornerRadiusPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCArrowButtonShape obj = sender as SiCArrowButtonShape;
            if (obj != null && args.NewValue != null) {
                obj.ShapeGeometry = null;
                obj.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the end corner radius.
        /// </summary>
        [Browsable(false)]
        public double EndCornerRadius {
            get { return (double)GetValue(SiCArrowButtonShape.EndCornerRadiusProperty); }
            set { this.SetValue(SiCArrowButtonShape.EndCornerRadiusProperty, value); }
        }

        /// <summary>
        /// The shapes EndCornerRadius dependency property.
        /// </summary>
        public static readonly DependencyProperty EndCornerRadiusProperty =
            DependencyProperty.Register("EndCornerRadius", typeof(double), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(EndCornerRadiusPropertyChanged)));

        /// <summary>
        /// Property changed handler for the EndCornerRadius dependency property.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="DependencyObject"/> which provides the property value.
        /// </param>
        /// <param name="args">
        /// Provides information about the property changed.
        /// </param>
        private static void EndCornerRadiusPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCArrowButtonShape obj = sender as SiCArrowButtonShape;
            if (obj != null && args.NewValue != null) {
                obj.ShapeGeometry = null;
                obj.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Gets or sets if shape has a start arrow.
        /// </summary>
        [Browsable(false)]
        public bool HasStartArrow {
            get { return (bool)GetValue(SiCArrowButtonShape.HasStartArrowProperty); }
            set { this.SetValue(SiCArrowButtonShape.HasStartArrowProperty, value); }
        }

        /// <summary>
        /// The shapes HasStartArrow dependency property.
        /// </summary>
        public static readonly DependencyProperty HasStartArrowProperty =
            DependencyProperty.Register("HasStartArrow", typeof(bool), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(HasStartArrowPropertyChanged)));

        /// <summary>
        /// Property changed handler for the HasStartArrow dependency property.
        /// </summary>
        /// <param name="sender">The <see cref="DependencyObject"/> which provides the property value.</param>
        /// <param name="args">Provides information about the property changed.</param>
        private static void HasStartArrowPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCArrowButtonShape obj = sender as SiCArrowButtonShape;
            if (obj != null && args.NewValue != null) {
                obj.ShapeGeometry = null;
                obj.InvalidateMeasure();
                obj.CoerceValue(SiCArrowButtonShape.MarginProperty);
            }
        }

        /// <summary>
        /// Gets or sets if shape has a end arrow.
        /// </summary>
        [Browsable(false)]
        public bool HasEndArrow {
            get { return (bool)GetValue(SiCArrowButtonShape.HasEndArrowProperty); }
            set { this.SetValue(SiCArrowButtonShape.HasEndArrowProperty, value); }
        }

        /// <summary>
        /// The shapes HasEndArrow dependency property.
        /// </summary>
        public static readonly DependencyProperty HasEndArrowProperty =
            DependencyProperty.Register("HasEndArrow", typeof(bool), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(HasEndArrowPropertyChanged)));

        /// <summary>
        /// Property changed handler for the HasEndArrow dependency property.
        /// </summary>
        /// <param name="sender">The <see cref="DependencyObject"/> which provides the property value.</param>
        /// <param name="args">Provides information about the property changed.</param>
        private static void HasEndArrowPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCArrowButtonShape obj = sender as SiCArrowButtonShape;
            if (obj != null && args.NewValue != null) {
                obj.ShapeGeometry = null;
                obj.InvalidateMeasure();
                obj.CoerceValue(SiCArrowButtonShape.MarginProperty);
            }
        }

        /// <summary>
        /// Gets or sets if the shape is simple arrow thickness indicator.
        /// </summary>
        [Browsable(false)]
        public bool IsArrowThicknessIndicator {
            get { return (bool)GetValue(SiCArrowButtonShape.IsArrowThicknessIndicatorProperty); }
            set { this.SetValue(SiCArrowButtonShape.IsArrowThicknessIndicatorProperty, value); }
        }

        /// <summary>
        /// The shapes IsArrowThicknessIndicator dependency property.
        /// </summary>
        public static readonly DependencyProperty IsArrowThicknessIndicatorProperty =
            DependencyProperty.Register("IsArrowThicknessIndicator", typeof(bool), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsArrowThicknessIndicatorPropertyChanged)));

        /// <summary>
        /// Property changed handler for the IsArrowThicknessIndicator dependency property.
        /// </summary>
        /// <param name="sender">The <see cref="DependencyObject"/> which provides the property value.</param>
        /// <param name="args">Provides information about the property changed.</param>
        private static void IsArrowThicknessIndicatorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCArrowButtonShape obj = sender as SiCArrowButtonShape;
            if (obj != null && args.NewValue != null) {
                obj.ShapeGeometry = null;
                obj.InvalidateMeasure();
                obj.CoerceValue(SiCArrowButtonShape.MarginProperty);
            }
        }

        /// <summary>
        /// Dynamicaly calculates the Margin property of the shape, depending on their start and end arrow, arrow height and width and thickness.
        /// This also makes the shape for what it was made for: a very good start/end arrow demonstration.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="baseValue">The current base value the Margin property has.</param>
        /// <returns>Returns the calculated margin.</returns>
        private static object MarginCoerceValue(DependencyObject d, object baseValue) {
            SiCArrowButtonShape shape = d as SiCArrowButtonShape;

            if (shape != null && shape.Shrink) {
                if (shape.HasStartArrow) {
                    if (shape.IsArrowThicknessIndicator) {
                        return new Thickness(-(shape.ArrowHeight - shape.ArrowThickness) / 2d, 0, 0, 0);
                    }

                    return new Thickness(-1 - (shape.ArrowHeight - shape.ArrowThickness) / 2, 0, 0, 0);
                } else if (shape.HasEndArrow && shape.IsArrowThicknessIndicator) {
                    return new Thickness(-(shape.ArrowHeight - shape.ArrowThickness) / 2d, 0, 0, 0);
                }
            }

            return new Thickness(0);
        }

        /// <summary>
        /// Gets or sets if the shape is shrunk so that adjacent arrow shapes fit together.
        /// </summary>
        [Browsable(false)]
        public bool Shrink {
            get { return (bool)GetValue(ShrinkProperty); }
            set { SetValue(ShrinkProperty, value); }
        }
        /// <summary>
        /// The control properties Shrink <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty ShrinkProperty =
            DependencyProperty.Register("Shrink", typeof(bool), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(ShrinkChangedCallback)));

        /// <summary>
        /// Callback for Shrink changing.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> that has the property.</param>
        /// <param name="e">The property changed arguments.</param>
        private static void ShrinkChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SiCArrowButtonShape shape = d as SiCArrowButtonShape;

            if (shape != null) {
                shape.CoerceValue(SiCArrowButtonShape.MarginProperty);
                shape.ShapeGeometry = null;
                shape.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Gets or sets the shapes defining geometry.
        /// </summary>
        [Description("Enthaelt die ShapeGeometry des Arrows, die abhaengig von den Shape-Parametern berechnet wird.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Geometry ShapeGeometry {
            get { return (Geometry)GetValue(SiCArrowButtonShape.ShapeGeometryProperty); }
            private set { this.SetValue(SiCArrowButtonShape.ShapeGeometryProperty, value); }
        }

        /// <summary>
        /// Dependency property of the ShapeGeometry.
        /// </summary>
        public static readonly DependencyProperty ShapeGeometryProperty =
            DependencyProperty.Register("ShapeGeometry", typeof(Geometry), typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets the geometry of the arrow shape.
        /// </summary>
        protected override Geometry DefiningGeometry {
            get {
                if (ShapeGeometry == null) {
                    ShapeGeometry = CreateGeometry();
                }

                return ShapeGeometry;
            }
        }

        /// <summary>
        /// Static class constructor.
        /// </summary>
        static SiCArrowButtonShape() {
            MarginProperty.OverrideMetadata(typeof(SiCArrowButtonShape), new FrameworkPropertyMetadata(new Thickness(0), null, new CoerceValueCallback(MarginCoerceValue)));
        }

        /// <summary>
        /// Create geometry when one of the properties of this class changes.
        /// </summary>
        /// <param name="e">The {see cref="DependencyPropertyChangedEventArgs"/>arguments.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);

            DependencyProperty prop = e.Property;

            if ((null != prop) &&
                (prop == SiCArrowButtonShape.ArrowThicknessProperty ||
                prop == SiCArrowButtonShape.HasStartArrowProperty ||
                prop == SiCArrowButtonShape.IsArrowThicknessIndicatorProperty ||
                prop == SiCArrowButtonShape.HasEndArrowProperty ||
                prop == SiCArrowButtonShape.ArrowWidthProperty ||
                prop == SiCArrowButtonShape.ArrowHeightProperty ||
                prop == SiCArrowButtonShape.StartCornerRadiusProperty ||
                prop == SiCArrowButtonShape.EndCornerRadiusProperty)) {
                CoerceValue(MarginProperty);
                ShapeGeometry = null;
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// Creates the geometry by the current shape properties values.
        /// </summary>
        /// <returns>The created geometry.</returns>
        protected virtual Geometry CreateGeometry() {
            PathGeometry pathGeometry = new PathGeometry();

            if (!Double.IsNaN(this.ArrowHeight + this.ArrowThickness + this.ArrowWidth))
            {
                Collection<PathSegment> segments = new Collection<PathSegment>();

                double startRadius = this.StartCornerRadius;
                double endRadius = this.EndCornerRadius;

                if (startRadius > this.ArrowWidth / 2) {
                    startRadius = this.ArrowWidth / 2;
                }

                if (endRadius > this.ArrowWidth / 2) {
                    endRadius = this.ArrowWidth / 2;
                }

                double diff = this.ArrowHeight - this.ArrowThickness;
                double radius = diff / 2;

                if (this.IsArrowThicknessIndicator) {
                    if (this.HasEndArrow) {
                        Point start = new Point(radius, radius);

                        segments.Add(new LineSegment(new Point(0, diff), true));
                        segments.Add(new LineSegment(new Point(0, diff + (this.ArrowThickness * 2)), true));
                        segments.Add(new LineSegment(new Point(radius, radius + (this.ArrowThickness * 2)), true));

                        PathFigure pF = new PathFigure(start, segments, true);
                        pathGeometry.Figures.Add(pF);
                    }
                } else {
                    //start
                    Point start;
                    if (startRadius > 0) {
                        start = new Point(startRadius, 0d);

                        if (this.HasStartArrow) {
                            segments.Add(new QuadraticBezierSegment(new Point(0, 0), new Point(startRadius, startRadius), true));
                        } else {
                            segments.Add(new QuadraticBezierSegment(new Point(0, 0), new Point(0, startRadius), true));
                        }
                    }
                    else {
                        start = new Point(0d, 0d);
                    }

                    double width = this.ArrowWidth;
                    if (this.Shrink) {
                        if ((this.HasStartArrow && !this.HasEndArrow)) {
                            width += radius;
                        } else if (!this.HasStartArrow && this.HasEndArrow) {
                            width -= (radius+2);
                        }
                    }

                    if (startRadius > 0) {
                        if (this.HasStartArrow) {
                            //line to arrow edge top
                            segments.Add(new LineSegment(new Point(radius - startRadius, radius - startRadius), true));
                            segments.Add(new QuadraticBezierSegment(new Point(radius, radius), new Point(radius - startRadius, radius + startRadius), true));
                            segments.Add(new LineSegment(new Point(startRadius, diff - startRadius), true));
                            segments.Add(new BezierSegment(new Point(0, diff), new Point(0, this.ArrowHeight), new Point(startRadius, this.ArrowHeight), true));
                        } else {
                            segments.Add(new LineSegment(new Point(0, this.ArrowHeight - startRadius), true));
                            segments.Add(new QuadraticBezierSegment(new Point(0, this.ArrowHeight), new Point(startRadius, this.ArrowHeight), true));
                        }
                    }
                    else {
                        if (this.HasStartArrow) {
                            segments.Add(new LineSegment(new Point(radius, radius), true));
                            segments.Add(new LineSegment(new Point(0, diff), true));
                        }

                        segments.Add(new LineSegment(new Point(0, this.ArrowHeight), true));
                    }
                                        
                    if (endRadius > 0) {
                        if (this.HasEndArrow) {
                            width = width + 2; //not very nice, but otherwise the border brush would not appear on the arrow side
                        }

                        segments.Add(new LineSegment(new Point(width - endRadius, this.ArrowHeight), true));

                        if (this.HasEndArrow) {
                            segments.Add(new BezierSegment(new Point(width, this.ArrowHeight), new Point(width, diff), new Point(width + endRadius, diff - endRadius), true));
                            //line to arrow start bottom
                            segments.Add(new LineSegment(new Point(width + radius - endRadius, radius + endRadius), true));
                            segments.Add(new QuadraticBezierSegment(new Point(width + radius, radius), new Point(width + radius - endRadius, radius - endRadius), true));
                            segments.Add(new LineSegment(new Point(width + endRadius, endRadius), true));
                            segments.Add(new QuadraticBezierSegment(new Point(width, 0), new Point(width - endRadius, 0), true));
                        } else {
                            segments.Add(new QuadraticBezierSegment(new Point(width, this.ArrowHeight), new Point(width, this.ArrowHeight - endRadius), true));
                            segments.Add(new LineSegment(new Point(width, endRadius), true));
                            segments.Add(new QuadraticBezierSegment(new Point(width, 0), new Point(width - endRadius, 0), true));
                        }
                    }
                    else {
                        if (startRadius > 0 && !this.HasEndArrow && !this.HasStartArrow) {
                            width = width - 2;
                        }

                        segments.Add(new LineSegment(new Point(width, this.ArrowHeight), true));

                        if (this.HasEndArrow) {
                            segments.Add(new LineSegment(new Point(width, diff), true));
                            segments.Add(new LineSegment(new Point(width + radius, radius), true)); //back to arrow start
                        }

                        segments.Add(new LineSegment(new Point(width, 0), true));
                    }

                    PathFigure pF = new PathFigure(start, segments, true);
                    pathGeometry.Figures.Add(pF);
                }
            }

            return pathGeometry;
        }
    }
}
