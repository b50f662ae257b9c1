using System.Windows;
using System.ComponentModel;
using System.Windows.Media;

namespace FenraNo.Arc {
  /// <summary>
  /// generates a ring or circle segment in the form of a geometry
  /// </summary>
  public class SiCArc : SiCShape, SiIArc {
    /// <summary>
    /// DP for StartAngle
    /// </summary>
    public static readonly DependencyProperty StartAngleProperty = SiCArcPanel.StartAngleProperty.AddOwner(typeof(SiCArc),
                                                                                                            new FrameworkPropertyMetadata(OnGeomertyParameterChanged));
    /// <summary>
    /// DP for SweepAngle
    /// </summary>
    public static readonly DependencyProperty SweepAngleProperty = SiCArcPanel.SweepAngleProperty.AddOwner(typeof(SiCArc),
                                                                                                            new FrameworkPropertyMetadata(OnGeomertyParameterChanged));
    /// <summary>
    /// DP for OutlineRadius
    /// </summary>
    public static readonly DependencyProperty OutlineRadiusProperty = SiCArcPanel.OutlineRadiusProperty.AddOwner(typeof(SiCArc), new FrameworkPropertyMetadata(OnGeomertyParameterChanged));
    /// <summary>
    /// DP for RingWidth
    /// </summary>
    public static readonly DependencyProperty RingWidthProperty = SiCArcPanel.RingWidthProperty.AddOwner(typeof(SiCArc),
                                                                                                          new FrameworkPropertyMetadata(double.NaN, OnGeomertyParameterChanged));
    /// <summary>
    /// DP for SweepScale
    /// </summary>
    public static readonly DependencyProperty SweepScaleProperty = SiCArcPanel.SweepScaleProperty.AddOwner(typeof(SiCArc), new FrameworkPropertyMetadata(1.0, OnGeomertyParameterChanged));
    /// <summary>
    /// DP for ArcAlignment
    /// </summary>
    public static readonly DependencyProperty ArcAlignmentProperty = SiCArcPanel.ArcAlignmentProperty.AddOwner(typeof(SiCArc),
                                                                                                                new FrameworkPropertyMetadata(HorizontalAlignment.Stretch, OnGeomertyParameterChanged));

    private static readonly DependencyPropertyKey ActualArcSegmentPropertyKey = DependencyProperty.RegisterReadOnly("ActualArcSegment", typeof(SiSArcSegment), typeof(SiCArc), new PropertyMetadata(SiSArcSegment.Empty));
    /// <summary>
    ///   DP for ActualArcSegment
    /// </summary>
    public static readonly DependencyProperty ActualArcSegmentProperty = ActualArcSegmentPropertyKey.DependencyProperty;

    /// <summary>
    /// Specifies the start angle in polar coordinates
    /// </summary>
    [Description("Definiert den Startwinkel des Segments.")]
    [Category("Layout")]
    [TypeConverter(typeof(LengthConverter))]
    public double StartAngle {
      get { return (double)GetValue(StartAngleProperty); }
      set { SetValue(StartAngleProperty, value); }
    }

    /// <summary>
    /// Specifies the sweep angle of a circle segment in polar coordinates
    /// </summary>
    [TypeConverter(typeof(LengthConverter))]
    [Category("Layout")]
    [Description("Definiert den Winkel über über das Segment.")]
    public double SweepAngle {
      get { return (double)GetValue(SweepAngleProperty); }
      set { SetValue(SweepAngleProperty, value); }
    }

    /// <summary>
    /// Specifies the outer radius of the circle segment
    /// </summary>
    [Description("Definiert den äußeren Radius des Segments.")]
    [Category("Layout")]
    [TypeConverter(typeof(LengthConverter))]
    public double OutlineRadius {
      get { return (double) GetValue(OutlineRadiusProperty); }
      set { SetValue(OutlineRadiusProperty, value); }
    }

    /// <summary>
    /// Specifies the width of the circular ring
    /// </summary>
    [Category("Layout")]
    [TypeConverter(typeof(LengthConverter))]
    [Description("Definiert die Breite des Segment-Rings.")]
    public double RingWidth {
      get { return (double) GetValue(RingWidthProperty); }
      set { SetValue(RingWidthProperty, value); }
    }

    /// <summary>
    /// Specifies a factor for the current sweep angle in polar coordinates
    /// </summary>
    [Category("Layout")]
    [Description("Definiert die Scallierung der Winkel. Ist zur Animierung vorgesehen.")]
    public double SweepScale {
      get { return (double) GetValue(SweepScaleProperty); }
      set { SetValue(SweepScaleProperty, value); }
    }

    /// <summary>
    /// Specifies the alignment of a piechart
    /// </summary>
    [Category("Layout")]
    [Description("Definiert den Bezug des Startwinkels.")]
    public HorizontalAlignment ArcAlignment {
      get { return (HorizontalAlignment) GetValue(ArcAlignmentProperty); }
      set { SetValue(ArcAlignmentProperty, value); }
    }

    /// <summary>
    ///   Describes the actual arc segment make it easer to determin the depedent
    ///   parameters
    /// </summary>
    public SiSArcSegment ActualArcSegment => (SiSArcSegment) GetValue(ActualArcSegmentPropertyKey.DependencyProperty);

    /// <summary>
    /// Used, that the geometry is refreshed when the element size changes.
    /// </summary>
    public override bool IsSizeDepended => double.IsNaN(OutlineRadius);

    /// <summary>
    /// create the geometry
    /// </summary>
    /// <returns></returns>
    protected override Geometry CreateGeometry() {
      var segm = SiCArcGeometry.CalcArcSegment(SiCArcPanel.GetArcSegment(this), RenderSize,OutlineRadius, RingWidth, StartAngle, SweepAngle, SweepScale, ArcAlignment);
      SetValue(ActualArcSegmentPropertyKey, segm);
      var sz = RenderSize;
      var geo = SiCArcGeometry.CreateSegmentGeometryInternal(new Point(sz.Width / 2, sz.Height / 2), segm);
      return geo ?? Geometry.Empty;
    }

    /// <summary>
    /// The default position is the center
    /// </summary>
    public SiEArcPosition DefaultArcPosition => SiEArcPosition.Center;

    /// <summary>
    /// Calculates the desired sweep angel by usage of the SweepScale
    /// </summary>
    public double DesiredSweepAngle => SweepAngle*SweepScale;

    /// <summary>
    /// Triggers the re-calculation of the actual arc segment
    /// </summary>
    public void UpdateActualArcSegment() {
      EnsureGeometry(true);
    }
  }
}
