/*
 * Lays out child elements as consecutive slices of a circular ring. Changes to the panel's arc
 * properties, its render size, its children or a child's DesiredSweepAngle all lead to
 * UpdateActualArcSegment. It resolves the total sweep, asks SiCArcGeometry.CalcArcSegment for the
 * panel's ring segment, stores that in ActualArcSegment and invalidates arrange. ArrangeOverride
 * then cuts the segment into per-child slices, writes each slice to the child's attached
 * ArcSegment and places the child at the slice's middle. Setting ArcSegment on a nested SiIArc
 * element triggers that element's own update, so panels and SiCArcSegment decorators can be
 * nested, each feeding the slice it received into its own calculation.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Controls;

namespace FenraNo.Arc
{
    public class SiCArcPanel : Panel, SiIArc
    {
        public SiCArcPanel()
        {
            // _sweepAuto starts true, so until UpdateSweepAngle decides otherwise, ArrangeOverride
            // gives children without a DesiredSweepAngle the DefaultChildSweepAngle.
            _sweepAuto = true;
            // UpdateActualArcSegment does nothing while IsLoaded is false, so property changes
            // made before loading are dropped; this handler performs the first real calculation
            // once the panel is loaded.
            this.Loaded += delegate { UpdateActualArcSegment(); };
        }
        #region Arc-Properties
        static private object BackgroundCoerceValueCallback(DependencyObject d, object baseValue)
        {
            if (baseValue == null)
                return Brushes.Transparent;
            return baseValue;
        }
        /// <summary>
        /// NaN by default, meaning not set; the value goes unchanged to
        /// SiCArcGeometry.CalcArcSegment together with the other arc properties.
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register("StartAngle",
            typeof(double), typeof(SiCArcPanel), new FrameworkPropertyMetadata(double.NaN, OnArcPropertyChanged));
        [TypeConverter(typeof(LengthConverter)), Category("Layout"), Description("Definiert den Startwinkel des Arcs.")]
        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public static readonly DependencyProperty SegmentAngleProperty = DependencyProperty.Register("SegmentAngle",
            typeof(double), typeof(SiCArcPanel), new FrameworkPropertyMetadata(double.NaN, OnArcPropertyChanged));
        [TypeConverter(typeof(LengthConverter)), Category("Layout"), Description("Definiert den Winkel eines Segments.")]
        public double SegmentAngle
        {
            get { return (double)GetValue(SegmentAngleProperty); }
            set { SetValue(SegmentAngleProperty, value); }
        }

        /// <summary>
        /// Total angle the panel spreads its children over. NaN lets UpdateSweepAngle derive it
        /// from the children or from the panel's own ArcSegment. AffectsParentArrange makes an
        /// enclosing panel arrange again when it changes.
        /// </summary>
        public static readonly DependencyProperty SweepAngleProperty = DependencyProperty.Register("SweepAngle",
            typeof(double), typeof(SiCArcPanel), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsParentArrange, OnArcPropertyChanged));
        [TypeConverter(typeof(LengthConverter)), Category("Layout"), Description("Definiert den Winkel über alle Segmente. Dieser hat vorrang zu SegmentAngle.")]
        public double SweepAngle
        {
            get { return (double)GetValue(SweepAngleProperty); }
            set { SetValue(SweepAngleProperty, value); }
        }


        public static readonly DependencyProperty SweepScaleProperty = DependencyProperty.Register("SweepScale",
            typeof(double), typeof(SiCArcPanel),
            new FrameworkPropertyMetadata(1.0, OnArcPropertyChanged, SweepScaleCoerceValue));
        [Category("Layout"), Description("Definiert die Scallierung der Winkel. Ist zur Animierung vorgesehen.")]
        public double SweepScale
        {
            get { return (double)GetValue(SweepScaleProperty); }
            set { SetValue(SweepScaleProperty, value); }
        }
        /// <summary>
        /// Coerces SweepScale into a usable factor. A value that SiCArcGeometry.IsNaN reports
        /// becomes 1.0, and a negative value becomes 0.0, so ArrangeOverride and CalcArcSegment
        /// never receive a negative or NaN scale.
        /// </summary>
        static private object SweepScaleCoerceValue(DependencyObject d, object value)
        {
            double v = (double)value;
            if (SiCArcGeometry.IsNaN(v))
                return 1.0;
            if (v < 0)
                return 0.0;
            return value;
        }

        public static readonly DependencyProperty SweepDirectionProperty = DependencyProperty.Register("SweepDirection",
            typeof(System.Windows.Media.SweepDirection), typeof(SiCArcPanel), new FrameworkPropertyMetadata(System.Windows.Media.SweepDirection.Clockwise, OnArcPropertyChanged));
        [Category("Layout"), Description("Definiert die Richtung des Bogens.")]
        public System.Windows.Media.SweepDirection SweepDirection
        {
            get { return (System.Windows.Media.SweepDirection)GetValue(SweepDirectionProperty); }
            set { SetValue(SweepDirectionProperty, value); }
        }
        public static readonly DependencyProperty ArcAlignmentProperty = DependencyProperty.Register("ArcAlignment",
            typeof(System.Windows.HorizontalAlignment), typeof(SiCArcPanel), new FrameworkPropertyMetadata(HorizontalAlignment.Stretch, OnArcPropertyChanged));
        [Category("Layout"), Description("Definiert den Bezug des Startwinkels.")]
        public System.Windows.HorizontalAlignment ArcAlignment
        {
            get { return (System.Windows.HorizontalAlignment)GetValue(ArcAlignmentProperty); }
            set { SetValue(ArcAlignmentProperty, value); }
        }

        public static readonly DependencyProperty OutlineRadiusProperty = DependencyProperty.Register("OutlineRadius",
            typeof(double), typeof(SiCArcPanel), new FrameworkPropertyMetadata(double.NaN, OnArcPropertyChanged));
        [TypeConverter(typeof(LengthConverter)), Category("Layout"), Description("Definiert den äußeren Radius des Arcs.")]
        public double OutlineRadius
        {
            get { return (double)GetValue(OutlineRadiusProperty); }
            set { SetValue(OutlineRadiusProperty, value); }
        }

        public static readonly DependencyProperty RingWidthProperty = DependencyProperty.Register("RingWidth",
            typeof(double), typeof(SiCArcPanel), new FrameworkPropertyMetadata(double.NaN, OnArcPropertyChanged));
        [TypeConverter(typeof(LengthConverter)), Category("Layout"), Description("Definiert die Breite des Arc-Rings.")]
        public double RingWidth
        {
            get { return (double)GetValue(RingWidthProperty); }
            set { SetValue(RingWidthProperty, value); }
        }


        // ------ Actual-Properties ------ //
        private static readonly DependencyPropertyKey ActualArcSegmentPropertyKey = DependencyProperty.RegisterReadOnly("ActualArcSegment",
            typeof(SiSArcSegment), typeof(SiCArcPanel), new FrameworkPropertyMetadata(SiSArcSegment.Empty, FrameworkPropertyMetadataOptions.AffectsArrange));
        /// <summary>
        /// The panel's own resolved ring segment. Only UpdateActualArcSegment writes it, through
        /// the private key. ArrangeOverride reads it as the whole area to split among the children,
        /// and AffectsArrange re-arranges the panel on every new value.
        /// </summary>
        public static readonly DependencyProperty ActualArcSegmentProperty = ActualArcSegmentPropertyKey.DependencyProperty;

        [Category("Layout"), Description("Gibt aktuelles Arc-Segment zurück.")]
        public SiSArcSegment ActualArcSegment
        {
            get { return (SiSArcSegment)GetValue(ActualArcSegmentPropertyKey.DependencyProperty); }
            private set { SetValue(ActualArcSegmentPropertyKey, value); }
        }


        static public void SetArcSegment(UIElement control, SiSArcSegment segment)
        {
            control.SetValue(ArcSegmentProperty, segment);
        }
        [AttachedPropertyBrowsableForChildren]
        [Browsable(false)]
        [Category("Layout"), DisplayName("ArcSegment"), Description("Layoutinformationen bezogen auf den ArcPanel.")]
        static public SiSArcSegment GetArcSegment(UIElement control)
        {
            return (SiSArcSegment)control.GetValue(ArcSegmentProperty);
        }
        /// <summary>
        /// Carries the slice a parent assigns to a child during arrange; the panel also reads its
        /// own value as input for CalcArcSegment. The change callback reaches any SiIArc element,
        /// so a new slice makes a nested panel or decorator recompute itself; on other elements the
        /// callback has no effect.
        /// </summary>
        public static readonly DependencyProperty ArcSegmentProperty = DependencyProperty.RegisterAttached("ArcSegment", typeof(SiSArcSegment),
            typeof(SiCArcPanel), new FrameworkPropertyMetadata(SiSArcSegment.Empty, SiCArcPanel.OnArcPropertyChanged));

        /// <summary>
        /// Chooses how a child is placed. Default defers first to the child's own
        /// DefaultArcPosition and then to the panel's ChildrenDefaultArcPosition, as
        /// GetArcPositionInternal resolves it. A change re-arranges the parent.
        /// </summary>
        public static readonly DependencyProperty ArcPositionProperty = DependencyProperty.RegisterAttached("ArcPosition",
            typeof(SiEArcPosition), typeof(SiCArcPanel), new FrameworkPropertyMetadata(SiEArcPosition.Default, FrameworkPropertyMetadataOptions.AffectsParentArrange));
        [AttachedPropertyBrowsableForChildren]
        [Category("Layout"), DisplayName("ArcPosition"), Description("Gibt an ob der Mittelpunkt des Children im Mittelpunkt oder auf dem Kreisbogen des Parent ist.")]
        static public SiEArcPosition GetArcPosition(DependencyObject obj)
        {
            return (SiEArcPosition)obj.GetValue(ArcPositionProperty);
        }
        static public void SetArcPosition(DependencyObject obj, SiEArcPosition value)
        {
            obj.SetValue(ArcPositionProperty, value);
        }

        public static readonly DependencyProperty ChildrenDefaultArcPositionProperty = DependencyProperty.Register("ChildrenDefaultArcPosition",
            typeof(SiEArcPosition), typeof(SiCArcPanel), new FrameworkPropertyMetadata(SiEArcPosition.Default, OnArcPropertyChanged));
        [Category("Layout"), Description("Die Standard-Positionierung der Kind-Elemente auf den Kreisbogen radial.")]
        public SiEArcPosition ChildrenDefaultArcPosition
        {
            get { return (SiEArcPosition)GetValue(ChildrenDefaultArcPositionProperty); }
            set { SetValue(ChildrenDefaultArcPositionProperty, value); }
        }

        /// <summary>
        /// Slice size in degrees for one child. NaN means the child takes either
        /// DefaultChildSweepAngle or an equal share of what the fixed slices leave over, depending
        /// on _sweepAuto.
        /// </summary>
        public static readonly DependencyProperty DesiredSweepAngleProperty = DependencyProperty.RegisterAttached("DesiredSweepAngle",
            typeof(double), typeof(SiCArcPanel), new FrameworkPropertyMetadata(double.NaN, DesiredSweepAnglePropertyChanged));
        static private void DesiredSweepAnglePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Only the direct visual parent is notified, and only when it implements SiIArc; a
            // change on an element inside another kind of container has no layout effect here.
            var parent = VisualTreeHelper.GetParent(sender) as SiIArc;
            if (parent != null)
                parent.UpdateActualArcSegment();
        }
        [AttachedPropertyBrowsableForChildren]
        [TypeConverter(typeof(LengthConverter)), Category("Layout"), DisplayName("DesiredSweepAngle"), Description("Gibt den gewünschten Sweep-Winkel an.")]
        static public double GetDesiredSweepAngle(DependencyObject obj)
        {
            return (double)obj.GetValue(DesiredSweepAngleProperty);
        }
        static public void SetDesiredSweepAngle(DependencyObject obj, double value)
        {
            obj.SetValue(DesiredSweepAngleProperty, value);
        }

        /// <summary>
        /// Fallback slice size for children without DesiredSweepAngle. UpdateSweepAngle always
        /// applies it when summing, but ArrangeOverride applies it only while _sweepAuto is true.
        /// </summary>
        public static readonly DependencyProperty DefaultChildSweepAngleProperty = DependencyProperty.Register("DefaultChildSweepAngle",
            typeof(double), typeof(SiCArcPanel), new FrameworkPropertyMetadata(double.NaN, OnArcPropertyChanged));
        [TypeConverter(typeof(LengthConverter)), Category("Layout"), Description("Gibt den gewünschten Default-Sweep-Winkel an.")]
        public double DefaultChildSweepAngle
        {
            get { return (double)GetValue(DefaultChildSweepAngleProperty); }
            set { SetValue(DefaultChildSweepAngleProperty, value); }
        }

        /// <summary>
        /// Mirrors the SweepAngle of the latest ActualArcSegment so it can be read or bound. It
        /// starts at 360 and changes only in UpdateActualArcSegment.
        /// </summary>
        private static readonly DependencyPropertyKey CurrentSweepAnglePropertyKey =
            DependencyProperty.RegisterReadOnly("CurrentSweepAngle",
            typeof(double), typeof(SiCArcPanel), new PropertyMetadata(360.0));
        public static readonly DependencyProperty CurrentSweepAngleProperty = CurrentSweepAnglePropertyKey.DependencyProperty;

        public double CurrentSweepAngle
        {
            get { return (double)GetValue(CurrentSweepAnglePropertyKey.DependencyProperty); }
            private set { SetValue(CurrentSweepAnglePropertyKey, value); }
        }

        /// <summary>
        /// Shared change callback for most arc properties. The type check lets the same handler
        /// serve the attached ArcSegment, which can be set on any element.
        /// </summary>
        static private void OnArcPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var parent = sender as SiIArc;
            if (parent != null)
                parent.UpdateActualArcSegment();
        }

        #endregion Arc-Properties
        #region Size-Handling & Layout
        /// <summary>
        /// The computed ring depends on RenderSize, so a size change rebuilds the segment.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            UpdateActualArcSegment();
        }
        /// <summary>
        /// Adding or removing a child changes the sum in UpdateSweepAngle, so the segment is
        /// rebuilt.
        /// </summary>
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            UpdateActualArcSegment();
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            UIElementCollection children = InternalChildren;
            // With no children the panel reports an empty size.
            if (children.Count == 0)
            {
                return new Size();
            }
            Size infSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

            SiSArcSegment segment = ActualArcSegment;
            int unkownSwpAngCnt = 0;
            int childCnt = children.Count;
            double knownSwpAng = 0.0;
            // First pass: add up the desired sweep of each participating child, and count the
            // children whose sweep is unknown.
            for (int i = 0; i < childCnt; i++)
            {
                UIElement uie = children[i];
                if (uie != null)
                {
                    // Collapsed children and children resolved to Ignore get no slice and use up
                    // no angle.
                    if (!(uie.Visibility == Visibility.Collapsed || GetArcPositionInternal(this, uie) == SiEArcPosition.Ignore))
                    {
                        // While _sweepAuto is true, a missing DesiredSweepAngle is replaced by
                        // DefaultChildSweepAngle. Otherwise it stays NaN and the child joins the
                        // unknown count.
                        double v = GetDesiredSweepAngleInternal(uie, _sweepAuto);
                        if (!SiCArcGeometry.IsNaN(v))
                            knownSwpAng += v;
                        else
                            unkownSwpAngCnt++;
                    }
                }
            }
            double sweepScale = SweepScale;
            knownSwpAng *= sweepScale;
            double sweepAngle = segment.SweepAngle;
            // Children with an unknown sweep share the rest of the panel's sweep equally. Example:
            // panel sweep 180, scale 1, children 30, NaN and NaN give 30 known and (180 - 30) / 2
            // = 75 degrees for each of the other two. With no unknown children the share is 0 and
            // no division happens.
            double unknownSwpAng = unkownSwpAngCnt > 0 ? ((sweepAngle - knownSwpAng) / unkownSwpAngCnt) : 0.0;
            if (unkownSwpAngCnt > 0)
                knownSwpAng = sweepAngle;

            // Second pass: slices are laid end to end from the panel segment's StartAngle in child
            // order, so the 30/75/75 example yields start angles of start, start + 30 and start +
            // 105.
            double startAngle = segment.StartAngle;
            for (int i = 0; i < childCnt; i++)
            {
                UIElement uie = children[i];
                if (uie != null)
                {
                    // Each child starts from a copy of the panel segment and keeps its radii.
                    // Collapsed and ignored children are arranged with the whole unsliced segment,
                    // and their attached ArcSegment is left as it was.
                    SiSArcSegment childSeg = segment;
                    if (!(uie.Visibility == Visibility.Collapsed || GetArcPositionInternal(this, uie) == SiEArcPosition.Ignore))
                    {
                        double swpAng = GetDesiredSweepAngleInternal(uie, _sweepAuto) * sweepScale;
                        if (SiCArcGeometry.IsNaN(swpAng))
                            swpAng = unknownSwpAng;
                        childSeg.StartAngle = startAngle;
                        childSeg.SweepAngle = swpAng;
                        startAngle += swpAng;
                        // Writing the slice fires OnArcPropertyChanged on the child, so a nested
                        // SiIArc recomputes its own segment from it.
                        SetArcSegment(uie, childSeg);
                    }

                    // Runs for every non-null child, including collapsed and ignored ones.
                    ArrangChild(this, finalSize, uie, childSeg);
                }
            }

            return finalSize;
        }

        /// <summary>
        /// Resolves a child's position in three steps: its attached ArcPosition, then its own
        /// DefaultArcPosition if it is an SiIArc, then the parent's ChildrenDefaultArcPosition if
        /// the parent is an SiCArcPanel. The result can still be Default, which ArrangChild treats
        /// like Arc.
        /// </summary>
        static private SiEArcPosition GetArcPositionInternal(FrameworkElement parent, UIElement uie)
        {
            SiEArcPosition pos = GetArcPosition(uie);
            if (pos == SiEArcPosition.Default)
            {
                var i = uie as SiIArc;
                if (i != null)
                    pos = i.DefaultArcPosition;
            }
            if (pos == SiEArcPosition.Default)
            {
                var pnl = parent as SiCArcPanel;
                if (pnl != null)
                    pos = pnl.ChildrenDefaultArcPosition;
            }
            return pos;
        }
        /// <summary>
        /// Arranges the child over a rect of the parent's full final size at the origin. For Arc or
        /// Default, the rect is shifted by GetArcCenterPoint's offset of the slice middle from the
        /// ring center. Only axes on which the child is centered are shifted: a centered child sits
        /// at the parent's center, so shifting the rect moves it onto the slice middle.
        /// Non-FrameworkElements are shifted on both axes. SiCArcSegment uses this too.
        /// </summary>
        internal static void ArrangChild(FrameworkElement parent, Size finalSize, UIElement child, SiSArcSegment childSeg)
        {
            Rect r = new Rect(finalSize);
            SiEArcPosition pos = GetArcPositionInternal(parent, child);
            if (pos == SiEArcPosition.Arc || pos == SiEArcPosition.Default)
            {
                FrameworkElement fe = child as FrameworkElement;
                bool horz = true, vert = true;
                if (fe != null)
                {
                    horz = fe.HorizontalAlignment == System.Windows.HorizontalAlignment.Center;
                    vert = fe.VerticalAlignment == System.Windows.VerticalAlignment.Center;
                }
                if (horz || vert)
                {
                    Point c = childSeg.GetArcCenterPoint(new Point());
                    if (horz)
                        r.X = c.X;
                    if (vert)
                        r.Y = c.Y;
                }
            }
            child.Arrange(r);
        }

        public bool IsSubElement(DependencyObject child)
        {
            return SiCVisualTreeTools.IsChildOf(this, child);
        }
        #endregion Size-Handling
        #region SiIArc-Members
        /// <summary>
        /// A panel nested in another SiCArcPanel with no ArcPosition set is placed at Center rather
        /// than on the arc.
        /// </summary>
        public SiEArcPosition DefaultArcPosition
        {
            get
            {
                return SiEArcPosition.Center;
            }
        }
        /// <summary>
        /// Recomputes the panel's ring segment by passing SiCArcGeometry.CalcArcSegment the
        /// resolved sweep, the panel's own attached ArcSegment, RenderSize and the radius, ring
        /// width, start, scale and alignment properties. Calls made before loading are ignored; the
        /// Loaded handler covers them.
        /// </summary>
        public void UpdateActualArcSegment()
        {
            if (this.IsLoaded)
            {
                double swpAng = UpdateSweepAngle();
                SiSArcSegment seg = SiCArcGeometry.CalcArcSegment(GetArcSegment(this), RenderSize, this.OutlineRadius, this.RingWidth, this.StartAngle, swpAng, SweepScale, ArcAlignment);
                this.CurrentSweepAngle = seg.SweepAngle;
                ActualArcSegment = seg;
                InvalidateArrange();
            }
        }
        #endregion
        #region Implementation
        /// <summary>
        /// Resolves the total sweep in degrees and sets _sweepAuto. An explicit SweepAngle wins.
        /// Otherwise the children's desired angles are summed, with DefaultChildSweepAngle as
        /// fallback; if the sum is NaN, the panel's own ArcSegment sweep is used. Example: children
        /// of 40, 50 and one falling back to a default of 30 give 120, returned as 120 clockwise or
        /// -120 counterclockwise.
        /// </summary>
        private double UpdateSweepAngle()
        {
            double sweepAngle = SweepAngle;
            if (double.IsNaN(sweepAngle))
            {
                sweepAngle = 0.0;
                UIElementCollection children = InternalChildren;
                for (int i = 0; i < children.Count; i++)
                {
                    UIElement uie = children[i];
                    if (uie != null)
                    {
                        // Every non-null child is summed, including collapsed and ignored ones;
                        // the first NaN ends the loop.
                        sweepAngle += GetDesiredSweepAngleInternal(uie, true);
                        if (double.IsNaN(sweepAngle))
                            break;
                    }
                }
                // The assignment both stores and tests the result: _sweepAuto becomes true exactly
                // when the children's sum is NaN, and then the inherited slice sweep is used.
                if (_sweepAuto = double.IsNaN(sweepAngle))
                    sweepAngle = GetArcSegment(this).SweepAngle;
            }
            bool isNaN = double.IsNaN(sweepAngle);
            // NaN and +infinity mean a full clockwise circle, and -infinity a full
            // counterclockwise one. Only a finite angle clears _sweepAuto; the other cases leave
            // it unchanged.
            if (isNaN || double.IsPositiveInfinity(sweepAngle))
                sweepAngle = 360.0;
            else if (double.IsNegativeInfinity(sweepAngle))
                sweepAngle = -360.0;
            else
                _sweepAuto = false;
            // Angles are clamped to one turn either way, e.g. 400 becomes 360 and -500 becomes
            // -360.
            if (sweepAngle > +360)
                sweepAngle = +360.0;
            else if (sweepAngle < -360)
                sweepAngle = -360.0;

            // The sign is flipped after clamping, so a counterclockwise 120 becomes -120.
            if (this.SweepDirection == SweepDirection.Counterclockwise)
                sweepAngle = -sweepAngle;


            // No sweep angle anywhere: NaN keeps the full clockwise circle, a counterclockwise one needs -360.
            if (isNaN && this.SweepDirection == SweepDirection.Clockwise)
                return double.NaN;

            return sweepAngle;
        }
        /// <summary>
        /// Reads a child's attached DesiredSweepAngle. With useDefault, a NaN falls back to
        /// DefaultChildSweepAngle, which may itself be NaN.
        /// </summary>
        double GetDesiredSweepAngleInternal(UIElement uie, bool useDefault)
        {
            double sweepAngle = GetDesiredSweepAngle(uie);
            if (useDefault && double.IsNaN(sweepAngle))
                sweepAngle = DefaultChildSweepAngle;

            return sweepAngle;
        }
        /// <summary>
        /// True while children lacking DesiredSweepAngle should take DefaultChildSweepAngle in
        /// ArrangeOverride; false makes them share the remaining sweep instead. After construction
        /// only UpdateSweepAngle changes it.
        /// </summary>
        private bool _sweepAuto; 
        #endregion
    } // End SiCArcPanel
}
