using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

// ReSharper disable once CheckNamespace
namespace FenraNo {
  /// <summary>
  /// Base class for a wpf geometry (Radarsweep, polydata, linedata)
  /// </summary>
  public abstract class SiCShape: FrameworkElement {
    #region geometry
    private static readonly DependencyPropertyKey GeometryPropertyKey = DependencyProperty.RegisterReadOnly("Geometry", typeof(Geometry), typeof(SiCShape), new FrameworkPropertyMetadata(Geometry.Empty));
    /// <summary>
    /// Encapsulates the Geometry and defines patterns for different shapes (wide arc, small arc, arc segment and so on
    /// </summary>
    public static readonly DependencyProperty GeometryProperty = GeometryPropertyKey.DependencyProperty;

    /// <summary>
    /// The geometry the shape is drawn with
    /// </summary>
    public Geometry Geometry => (Geometry) GetValue(GeometryPropertyKey.DependencyProperty);

    /// <summary>
    /// Creates a geometry
    /// </summary>
    /// <returns></returns>
    protected abstract Geometry CreateGeometry();

    /// <summary>
    /// ensures the existens of a geometry
    /// </summary>
    protected void EnsureGeometry(bool force) {
      if (EnsureGeometryInternal(force)) {
        InvalidateVisual();
      }
    }

    private bool EnsureGeometryInternal(bool force) {
      var g = Geometry;
      if (force || g == null || g == Geometry.Empty) {
        SetValue(GeometryPropertyKey, CreateGeometry());
        return true;
      }
      return false;
    }

    // ReSharper disable once UnusedParameter.Local
    /// <summary>
    /// Callback for geometry relevant parameter change
    /// </summary>
    protected static void OnGeomertyParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      ((SiCShape) d).EnsureGeometry(true);
    }

    #endregion

    #region drawing
    /// <summary>
    ///   Backgroundbrush, the radarsweep is draw with
    /// </summary>
    public static readonly DependencyProperty FillProperty = Shape.FillProperty.AddOwner(typeof(SiCShape), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

    /// <summary>
    /// DP for Stroke brush
    /// </summary>
    public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(SiCShape), new FrameworkPropertyMetadata(null,
                                                                                                                                                 FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender, OnPenChanged));
    /// <summary>
    /// DP for Stroke thickness
    /// </summary>
    public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(SiCShape), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender, OnPenChanged));


    /// <summary>
    ///   Backgroundbrush, the radarsweep is draw with
    /// </summary>
    public Brush Fill {
      get { return (Brush) GetValue(FillProperty); }
      set { SetValue(FillProperty, value); }
    }

    /// <summary>
    /// Stroke brush
    /// </summary>
    public Brush Stroke {
      get { return (Brush) GetValue(StrokeProperty); }
      set { SetValue(StrokeProperty, value); }
    }

    /// <summary>
    /// Stroke thickness
    /// </summary>
    public double StrokeThickness {
      get { return (double) GetValue(StrokeThicknessProperty); }
      set { SetValue(StrokeThicknessProperty, value); }
    }

    private static void OnPenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      ((SiCShape) d)._pen = null;
    }

    #endregion
    #region render

    private Pen _pen;

    /// <summary>
    /// Shortcut when the pen is not used
    /// </summary>
    protected bool IsPenNoOp {
      get {
        var st = StrokeThickness;
        return Stroke == null ||
               double.IsNaN(st) ||
               Math.Abs(st) < 2.220446049250313e-15;
      }
    }

    /// <summary>
    /// Creates a pen if all needed storkecomponents are given
    /// </summary>
    /// <returns>pen</returns>
    protected Pen GetPen() {
      if (IsPenNoOp) {
        return null;
      }
      if (_pen == null) {
        double t = 0;
        t = Math.Abs(StrokeThickness);
        _pen = new Pen();
        _pen.Thickness = t;
        _pen.Brush = Stroke;
      }
      return _pen;
    }

    /// <summary>
    /// Defines whether a shape is funktion of its size.
    /// </summary>
    public virtual bool IsSizeDepended => false;

    /// <summary>
    /// Determines the render size based on the parents layout parameters.
    /// </summary>
    /// <param name="finalSize">The final size the parent computed</param>
    /// <returns></returns>
    protected override Size ArrangeOverride(Size finalSize) {
      return base.ArrangeOverride(finalSize);
    }

    /// <summary>
    ///   Draws the shape
    /// </summary>
    /// <param name="drawingContext"></param>
    protected override void OnRender(DrawingContext drawingContext) {
      EnsureGeometryInternal(IsSizeDepended);
      var geo = Geometry;
      if (geo != null && geo != Geometry.Empty) {
        drawingContext.DrawGeometry(Fill, GetPen(), geo);
      }
    }
    #endregion
  }
}
