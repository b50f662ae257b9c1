/*
 * Binds a point or number from a source and re-expresses it in the target element's coordinate
 * space, optionally scaled, offset and clamped. BindProperty builds an inner WPF Binding whose
 * converter is the nested TransformConverter. That converter also creates a second one-way binding
 * from the same settings and stores it in one of four attached Source slots on the target, which
 * yields the element whose coordinate space the value is taken from. Layout passes of the target
 * and source visuals, and changes of that slot, make the converter refresh the stored binding
 * expression. Convert transforms the point, picks an X, Y, Width, Height or whole-point result,
 * and passes it to the user converter or a TypeConverter.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Globalization;
using FenraNo.Diagnostics;


namespace FenraNo.Markup
{
  public class SiCPointTransformBinding : SiCBindingBaseOld
  {
    /// <summary>
    /// Forwards to the shared BindingParameters, so the inner binding and the source binding both
    /// receive it through SetPropertiesTo.
    /// </summary>
    public RelativeSource RelativeSource { get { return BindingParameters.RelativeSource; } set { BindingParameters.RelativeSource = value; } }
    public SiEPointReturnPart ReturnPart { get; set; }
    /// <summary>
    /// XOffset and YOffset are added after the visual transform, so they are in the target's
    /// coordinates; both default to 0.
    /// </summary>
    public double XOffset { get; set; }
    public double YOffset { get; set; }
    /// <summary>
    /// RelXOffset and RelYOffset multiply the point before the transform; the constructor sets them
    /// to 1 so an unset value leaves the point unchanged.
    /// </summary>
    public double RelXOffset { get; set; }
    public double RelYOffset { get; set; }
    public Thickness BoundingMargin { get { return this._boundingMargin; } set { this._boundingMargin = value; } }
    /// <summary>
    /// All four sides start as NaN, which Convert treats as unset, so no clamping happens unless a
    /// side is given.
    /// </summary>
    private Thickness _boundingMargin = new Thickness(Double.NaN);


    public SiCPointTransformBinding()
    {
      RelXOffset = 1;
      RelYOffset = 1;
    }

    /// <summary>
    /// The path is required: CreateSourceBinding throws when it is empty or whitespace.
    /// </summary>
    public SiCPointTransformBinding(string path)
      : this()
    {
      this.Path = new PropertyPath(path);
    }

    /// <summary>
    /// Builds the inner binding that WPF evaluates, with a TransformConverter attached to this
    /// target and property.
    /// </summary>
    protected override object BindProperty(DependencyObject targetObject, DependencyProperty targetProperty, IServiceProvider serviceProvider)
    {
      Binding innerBinding = new Binding();

      // SetPropertiesTo copies the settings first, and the next lines replace the inner converter,
      // so a Converter set on this extension is only applied afterwards inside
      // TransformConverter.Convert.
      SetPropertiesTo(innerBinding);
      // Constructing the converter already creates the source binding on the target and hooks its
      // layout event.
      TransformConverter converter = new TransformConverter(targetObject, targetProperty, serviceProvider, this);
      innerBinding.Converter = converter;

      object binding = innerBinding.ProvideValue(serviceProvider);

      // When ProvideValue hands back the Binding itself rather than an expression, as WPF does
      // when there is no concrete dependency target yet, this extension is returned so it can be
      // evaluated again later.
      if (binding == innerBinding)
      {
        return this;
      }

      // Stored so layout and source changes can call UpdateTarget; until this is set, those
      // handlers do nothing.
      converter._bindingExpression = binding as BindingExpression;

      return binding;
    }
    /// <summary>
    /// Per-binding converter that owns one Source slot on the target, tracks the source element and
    /// performs the transform on every evaluation.
    /// </summary>
    private class TransformConverter : IValueConverter
    {
      public TransformConverter(DependencyObject targetObject, DependencyProperty targetProperty, IServiceProvider serviceProvider, SiCPointTransformBinding binding)
      {
        this._targetObject = targetObject;
        this._targetProperty = targetProperty;
        this._serviceProvider = serviceProvider;
        this._binding = binding;

        // Copied so an Auto value can be resolved and cached here without changing the extension.
        this._returnPart = binding.ReturnPart;

        // Every layout pass of the target re-runs Convert, because a move of either element
        // changes the transform without changing the bound value.
        UIElement element = SiCVisualTreeTools.GetVisualOf(targetObject) as UIElement;

        if (element != null)
        {
          element.LayoutUpdated += OnLayoutUpdated;
        }

        CreateSourceBinding();

      }


      private ITypeDescriptorContext TypeDescriptorContext { get { return this._serviceProvider as ITypeDescriptorContext; } }

      /// <summary>
      /// Builds a one-way binding with the same source settings but the base of the path, and parks
      /// it in the first free attached Source slot so the source object is observable.
      /// </summary>
      private void CreateSourceBinding()
      {
        string path = this._binding.Path != null ? this._binding.Path.Path : null;

        if (String.IsNullOrWhiteSpace(path))
        {
          throw new InvalidOperationException("Path is not setted");
        }

        // If the base path comes back empty, the next steps bind to the source object itself
        // rather than to a property.
        path = SiCPathHelper.GetBasePath(path);

        Binding srcBind = new Binding(path);
        _binding.SetPropertiesTo(srcBind);

        if (String.IsNullOrEmpty(path))
        {
          srcBind.Path = null;
        }

        // Converter and FallbackValue are cleared and Mode forced to OneWay so the slot receives
        // the raw source object.
        srcBind.Converter = null;
        srcBind.Mode = BindingMode.OneWay;
        srcBind.FallbackValue = null;

        object binding = srcBind.ProvideValue(this._serviceProvider);

        TransformConverter[] convs = GetTransformConverters(this._targetObject);

        // The array is shared by all TransformConverters on the same target and has one entry per
        // Source property, four in all.
        if (convs == null)
        {
          convs = new TransformConverter[SourceProperties.Length];
          SetTransformConverters(this._targetObject, convs);
        }

        for (int i = 0; i < convs.Length; i++)
        {
          if (convs[i] == null)
          {
            // The slot is claimed before SetValue because SetValue fires SourcePropertyChanged,
            // which looks the converter up by slot index; _sourceProperty is assigned inside the
            // argument, so SourceElement already works during that callback.
            convs[i] = this;
            this._targetObject.SetValue(this._sourceProperty = SourceProperties[i], binding);
            return;
          }
        }

        // A fifth point-transform binding on the same target object finds no free slot and ends
        // here.
        throw new InvalidOperationException("To few Source-Properties on Target " + SiCDebugHelper.IndentifyObject(this._targetObject));


      }

      /// <summary>
      /// Current value of this converter's Source slot, or null before a slot is claimed.
      /// </summary>
      public object SourceElement
      {
        get
        {
          return this._sourceProperty == null ? null : this._targetObject.GetValue(this._sourceProperty);
        }
      }
      /// <summary>
      /// Moves the layout subscription from the old source visual to the new one, then refreshes
      /// the target once if the expression is active.
      /// </summary>
      private void OnSourceObjectChanged(object oldValue, object newValue)
      {
        UIElement element = SiCVisualTreeTools.GetVisualOf(oldValue) as UIElement;

        if (element != null)
        {
          element.LayoutUpdated -= OnLayoutUpdated;
        }

        element = element = SiCVisualTreeTools.GetVisualOf(newValue) as UIElement;

        if (element != null)
        {
          element.LayoutUpdated += OnLayoutUpdated;
        }

        if (this._bindingExpression != null && this._bindingExpression.Status == BindingStatus.Active)
        {
          this._bindingExpression.UpdateTarget();
        }
      }

      /// <summary>
      /// Parameters are optional so the method can serve as a LayoutUpdated handler and also be
      /// called directly.
      /// </summary>
      private void OnLayoutUpdated(object sender = null, EventArgs e = null)
      {
        if (this._bindingExpression != null)
        {
          if (this._bindingExpression.Status == BindingStatus.Active)
          {
            this._bindingExpression.UpdateTarget();
          }

          // Error reporting only runs when development logging is on; otherwise an erroring
          // expression is just refreshed each pass.
          if (SiCLogger.IsDevelopmentLoggingEnabled)
          {
            if (this._bindingExpression.HasError)
            {
              string relativeSourceInfo = String.Empty;

              if (this._binding.ElementName != null)
              {
                relativeSourceInfo = "ElementName = '" + this._binding.ElementName + "'";
              }
              else if (this._binding.RelativeSource != null)
              {
                relativeSourceInfo = "RelativeSource = '" + this._binding.RelativeSource + "'";
              
                if (this._binding.RelativeSource.Mode == RelativeSourceMode.FindAncestor)
                {
                  relativeSourceInfo += string.Format(", AncestorType = '{0}, AncestorLevel = '{1}'", this._binding.RelativeSource.AncestorType, this._binding.RelativeSource.AncestorLevel);
                }

              }


              SiCDebugHelper.ErrorWithSource(SiCCallSiteInfo.Create(), this._binding, "{0} Target = '{1}', Property = '{2}', Source = '{3}', Path = '{4}'{5}"
                    , this._bindingExpression.Status
                    , SiCDebugHelper.IndentifyObject(this._targetObject)
                    , SiCDebugHelper.IndentifyObject(this._targetProperty)
                    , SiCDebugHelper.IndentifyObject(SourceElement)
                    , this._binding.Path != null ? this._binding.Path.Path : null
                    , relativeSourceInfo
                    );

              // Passing null as the new value detaches the handler from the source's visual and
              // refreshes the target once more.
              OnSourceObjectChanged(SourceElement, null);
            }
          }
        }
      }

      /// <summary>
      /// Resolves Auto once from the target property and caches the result in _returnPart. A
      /// Point-typed property gets Point; otherwise the lower-cased name is searched in this order:
      /// width, left or right, height, top or bottom, any x, any y. For example "Left" gives X,
      /// "MaxWidth" gives Width, "Y1" gives Y and "Opacity" gives Y through its letter y.
      /// </summary>
      private SiEPointReturnPart ReturnPart
      {
        get
        {
          if (this._returnPart == SiEPointReturnPart.Auto)
          {
            if (this._targetProperty.PropertyType == typeof(Point))
            {
              this._returnPart = SiEPointReturnPart.Point;
            }
            else
            {
              string lower = this._targetProperty.Name.ToLower();

              if (lower.IndexOf("width", StringComparison.InvariantCulture) >= 0)
              {
                return this._returnPart = SiEPointReturnPart.Width;
              }
              else if (lower.IndexOf("left", StringComparison.InvariantCulture) >= 0 || lower.IndexOf("right", StringComparison.InvariantCulture) >= 0) 
              {
                return this._returnPart = SiEPointReturnPart.X;
              }
              else if (lower.IndexOf("height", StringComparison.InvariantCulture) >= 0)
              {
                return this._returnPart = SiEPointReturnPart.Height;
              }
              else if (lower.IndexOf("top", StringComparison.InvariantCulture) >= 0 || lower.IndexOf("bottom", StringComparison.InvariantCulture) >= 0)
              {
                return this._returnPart = SiEPointReturnPart.Y;
              }
              else if (lower.IndexOf('x') >= 0)
              {
                return this._returnPart = SiEPointReturnPart.X;
              }
              else if (lower.IndexOf('y') >= 0)
              {
                return this._returnPart = SiEPointReturnPart.Y;
              }
              else
              {
                this._returnPart = SiEPointReturnPart.Point;
              }
            }
          }

          return this._returnPart;
        }
      }

      /// <summary>
      /// Starts from a Point value or spreads a number over the chosen axis; any other value leaves
      /// both coordinates NaN.
      /// </summary>
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
        GeneralTransform transform = null;
        Point p = new Point(Double.NaN, Double.NaN);

        if (value is Point)
        {
          p = (Point)value;
        }
        else if (SiCWpfTools.IsNumType(value))
        {
          double d = System.Convert.ToDouble(value);

          // For example, 50 bound to Width becomes (50, 0), so only the X coordinate carries the
          // value through the transform.
          switch (ReturnPart)
          {
            case SiEPointReturnPart.X:
            case SiEPointReturnPart.Width:
              p = new Point(d, 0);
              break;
            case SiEPointReturnPart.Y:
            case SiEPointReturnPart.Height:
              p = new Point(0, d);
              break;
            default:
              p = new Point(d, d);
              break;
          }
        }

        // With no target visual or no source element, transform stays null and only scaling,
        // offsets and clamping apply.
        Visual target = SiCVisualTreeTools.GetVisualOf(this._targetObject) as Visual;

        if (target != null)
        {
          object newSource = this.SourceElement;

          if (newSource != null)
          {
            // The attribute lookup is cached per source object and repeated only when the source
            // reference changes.
            if (!Object.ReferenceEquals(newSource, this._lastSourceObject))
            {
              this._sourceAttribute = SiETranformBindingSourceVisual.Default;

              SiCTranformBindingSourceVisualAttribute att 
                = (SiCTranformBindingSourceVisualAttribute)Attribute.GetCustomAttribute(newSource.GetType(), typeof(SiCTranformBindingSourceVisualAttribute));

              if (att != null)
              {
                this._sourceAttribute = att.TranformBindingSourceVisual;
              }

              this._lastSourceObject = newSource;
            }

            switch (this._sourceAttribute)
            {
              // RootVisual measures from the root of the target's visual tree instead of from the
              // source element.
              case SiETranformBindingSourceVisual.RootVisual:
                Visual source = SiCVisualTreeTools.GetRootVisual(target);

                if (source != null)
                {
                  transform = source.TransformToDescendant(target);
                }
 
                break;
              case SiETranformBindingSourceVisual.Default:
              default:
                source = SiCVisualTreeTools.GetVisualOf(newSource) as Visual;
                
                // A transform is only requested when source and target share a visual ancestor;
                // otherwise the point stays untransformed.
                if ((source != null) && (source.FindCommonVisualAncestor(target) != null))
                {
                  transform = source.TransformToVisual(target);
                }
                
                break;
            }
          }
        }

        // Example: p = (10, 20) with RelXOffset 2 and RelYOffset 1 gives (20, 20), then the
        // transform maps it, then XOffset 5 adds 5 to X.
        p.X *= this._binding.RelXOffset;
        p.Y *= this._binding.RelYOffset;

        if (transform != null)
        {
          p = transform.Transform(p);
        }

        p.X += this._binding.XOffset;
        p.Y += this._binding.YOffset;

        // Clamping uses the width and height of the target's content bounds measured from zero,
        // not the bounds' position.
        Rect bounds = SiCWpfTools.GetContentBounds(target);

        if (!bounds.IsEmpty)
        {
          Thickness boundingMargin = this._binding.BoundingMargin;

          // If Left is set and the point is already past it, the else branch still checks Right.
          // Example: width 200, Right 10 limits X to 190, so 250 becomes 190; Left 5 turns -3 into
          // 5.
          if (!IsNaN(boundingMargin.Left) && p.X < boundingMargin.Left)
          {
            p.X = boundingMargin.Left;
          }
          else if (!IsNaN(boundingMargin.Right))
          {
            double right;
            // The upper limit never drops below 0, even when the margin exceeds the width.
            if (p.X > (right = Math.Max((bounds.Right - bounds.Left) - boundingMargin.Right, 0)))
            {
              p.X = right;
            }
          }

          if (!IsNaN(boundingMargin.Top) && p.Y < boundingMargin.Top)
          {
            p.Y = boundingMargin.Top;
          }
          else if (!IsNaN(boundingMargin.Bottom))
          {
            double bottom;
            if (p.Y > (bottom = Math.Max((bounds.Bottom - bounds.Top) - boundingMargin.Bottom, 0)))
            {
              p.Y = bottom;
            }
          }
        }

        // A Converter set on the extension receives the chosen double or the whole Point; Width
        // and Height results are then floored at zero.
        if (this._binding.Converter != null)
        {
          switch (this.ReturnPart)
          {
            case SiEPointReturnPart.X:
              return this._binding.Converter.Convert(p.X, targetType, parameter, culture);
            case SiEPointReturnPart.Width:
              object width = this._binding.Converter.Convert(p.X, targetType, parameter, culture);
              return this.CheckForNegativeValue(width);
            case SiEPointReturnPart.Y:
              return this._binding.Converter.Convert(p.Y, targetType, parameter, culture);
            case SiEPointReturnPart.Height:
              object height = this._binding.Converter.Convert(p.Y, targetType, parameter, culture);
              return this.CheckForNegativeValue(height);
            default:
              return this._binding.Converter.Convert(p, targetType, parameter, culture);
          }
        }
        else
        {

          // Without a user converter the value is adapted to the target type through
          // ConvertReturnValue.
          switch (ReturnPart)
          {
            case SiEPointReturnPart.X:
              return this.ConvertReturnValue(p.X, targetType, culture);
            case SiEPointReturnPart.Width:
              object width = this.ConvertReturnValue(p.X, targetType, culture);
              return this.CheckForNegativeValue(width);
            case SiEPointReturnPart.Y:
              return this.ConvertReturnValue(p.Y, targetType, culture);
            case SiEPointReturnPart.Height:
              Object height = this.ConvertReturnValue(p.Y, targetType, culture);
              return this.CheckForNegativeValue(height);
            default:
              return this.ConvertReturnValue(p, targetType, culture);

          }
        }
      }

      /// <summary>
      /// The binding is one-way from source to target only.
      /// </summary>
      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
        throw new NotSupportedException();
      }

      /// <summary>
      /// Negative doubles and negative absolute GridLengths become zero; every other value,
      /// including other numeric types, passes unchanged.
      /// </summary>
      private object CheckForNegativeValue(object value)
      {
        object newValue = value;

        if (value is double && (double)value < 0)
        {
          // Negative Double -> 0
          newValue = 0d;
        }
        else if (value is GridLength)
        {
          GridLength length = (GridLength)value;

          if (length.Value < 0 && length.IsAbsolute)
          {
            // Negative Absolute Gridlength -> 0
            newValue = new GridLength(0, GridUnitType.Pixel);
          }
        }

        return newValue;
      }

      /// <summary>
      /// Returns the value as is when no target type is given or it already fits; otherwise
      /// converts with a TypeConverter chosen on the first call.
      /// </summary>
      private object ConvertReturnValue(object value, Type targetType, CultureInfo culture)
      {
        if (targetType == null)
        {
          return value;
        }

        if (targetType.IsInstanceOfType(value))
        {
          return value;
        }

        if (!this._hasTypeConverterInit)
        {
          // The property descriptor's converter is preferred because it can carry a
          // property-specific converter that the type alone does not.
          if (targetType == _targetProperty.PropertyType)
          {
            var props = TypeDescriptor.GetProperties(this._targetObject);
            var p = props.Find(this._targetProperty.Name, false);
            if (p != null)
            {
              this._typeConverter = p.Converter;
            }
          }

          if (this._typeConverter == null)
          {
            this._typeConverter = TypeDescriptor.GetConverter(targetType);
          }

          // The converter is kept only if it accepts the first value's type; since ReturnPart is
          // fixed after resolution, later values have the same type.
          if (this._typeConverter != null && !this._typeConverter.CanConvertFrom(this.TypeDescriptorContext, value.GetType()))
          {
            this._typeConverter = null;
          }

          // Set even when no converter was found, so the lookup is not repeated and later values
          // are returned unconverted.
          this._hasTypeConverterInit = true;
        }

        if (this._typeConverter != null)
        {
          value = this._typeConverter.ConvertFrom(this.TypeDescriptorContext, culture, value);
        }

        return value;
      }
      /// <summary>
      /// Treats infinity like NaN, so an infinite margin side is also ignored.
      /// </summary>
      private bool IsNaN(double value)
      {
        return Double.IsNaN(value) || Double.IsInfinity(value);
      }

      #region Attached Properties

      /// <summary>
      /// Set by BindProperty after ProvideValue, and null when ProvideValue returned the Binding
      /// itself.
      /// </summary>
      internal BindingExpression _bindingExpression;

      private DependencyObject _targetObject;
      private DependencyProperty _targetProperty;
      private IServiceProvider _serviceProvider;
      private SiCPointTransformBinding _binding;
      private DependencyProperty _sourceProperty;
      private SiEPointReturnPart _returnPart;
      /// <summary>
      /// Source object for which _sourceAttribute was last read.
      /// </summary>
      private object _lastSourceObject;
      private SiETranformBindingSourceVisual _sourceAttribute;
      private TypeConverter _typeConverter;
      private bool _hasTypeConverterInit;


      /// <summary>
      /// Attached array on the target that maps each Source slot index to the converter owning it.
      /// </summary>
      public static readonly DependencyProperty TransformConvertersProperty = DependencyProperty.RegisterAttached("TransformConverters", typeof(TransformConverter[]), typeof(TransformConverter), new FrameworkPropertyMetadata());

      private static TransformConverter[] GetTransformConverters(DependencyObject obj)
      {
        return (TransformConverter[])obj.GetValue(TransformConvertersProperty);
      }

      private static void SetTransformConverters(DependencyObject obj, TransformConverter[] value)
      {
        obj.SetValue(TransformConvertersProperty, value);
      }

      private static DependencyProperty[] _sourceProperties;

      /// <summary>
      /// Built lazily from the names Source0 to Source3 registered below; its length of 4 sets the
      /// slot count.
      /// </summary>
      private static DependencyProperty[] SourceProperties
      {
        get
        {
          if (_sourceProperties == null)
          {
            _sourceProperties = new DependencyProperty[4];
            for (int i = 0; i < _sourceProperties.Length; i++)
            {
              _sourceProperties[i] = SiCWpfTools.GetProperty(typeof(TransformConverter), "Source" + i);
            }
          }
          return _sourceProperties;
        }
      }

      /// <summary>
      /// Shared change callback of all four Source properties; it routes the change to the
      /// converter in the matching slot.
      /// </summary>
      private static void SourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
      {
        TransformConverter[] convs = GetTransformConverters(sender);

        if (convs == null)
        {
          return;
        }

        // "Source" has six characters, so Substring(6) of "Source2" yields "2" and selects slot 2.
        TransformConverter conv = convs[System.Convert.ToInt32(args.Property.Name.Substring(6))];

        if (conv != null)
        {
          conv.OnSourceObjectChanged(args.OldValue, args.NewValue);
        }
      }

      /// <summary>
      /// Four slots allow up to four point-transform bindings on one target object at a time.
      /// </summary>
      public static readonly DependencyProperty Source0Property = DependencyProperty.RegisterAttached("Source0", typeof(object), typeof(TransformConverter), new FrameworkPropertyMetadata(null, SourcePropertyChanged));
      public static readonly DependencyProperty Source1Property = DependencyProperty.RegisterAttached("Source1", typeof(object), typeof(TransformConverter), new FrameworkPropertyMetadata(null, SourcePropertyChanged));
      public static readonly DependencyProperty Source2Property = DependencyProperty.RegisterAttached("Source2", typeof(object), typeof(TransformConverter), new FrameworkPropertyMetadata(null, SourcePropertyChanged));
      public static readonly DependencyProperty Source3Property = DependencyProperty.RegisterAttached("Source3", typeof(object), typeof(TransformConverter), new FrameworkPropertyMetadata(null, SourcePropertyChanged));

      #endregion Attached Properties
    }




    /// <summary>
    /// Attached Point property whose value reads as (NaN, NaN) until set.
    /// </summary>
    public static readonly DependencyProperty PointProperty = DependencyProperty.RegisterAttached("Point", typeof(Point), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(new Point(double.NaN, double.NaN)));
    public static Point GetPoint(DependencyObject obj)
    {
      return (Point)obj.GetValue(PointProperty);
    }
    public static void SetPoint(DependencyObject obj, Point value)
    {
      obj.SetValue(PointProperty, value);
    }
  
    /// <summary>
    /// The attached X, Y, Width, Height, Left, Top, Right and Bottom values read as NaN until set.
    /// </summary>
    public static readonly DependencyProperty XProperty = DependencyProperty.RegisterAttached("X", typeof(double), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(double.NaN));
    public static double GetX(DependencyObject obj)
    {
      return (double)obj.GetValue(XProperty);
    }
    public static void SetX(DependencyObject obj, double value)
    {
      obj.SetValue(XProperty, value);
    }

    public static readonly DependencyProperty YProperty = DependencyProperty.RegisterAttached("Y", typeof(double), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(double.NaN));
    public static double GetY(DependencyObject obj)
    {
      return (double)obj.GetValue(YProperty);
    }
    public static void SetY(DependencyObject obj, double value)
    {
      obj.SetValue(YProperty, value);
    }

    public static readonly DependencyProperty WidthProperty = DependencyProperty.RegisterAttached("Width", typeof(double), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(double.NaN));
    public static double GetWidth(DependencyObject obj)
    {
      return (double)obj.GetValue(WidthProperty);
    }
    public static void SetWidth(DependencyObject obj, double value)
    {
      obj.SetValue(WidthProperty, value);
    }

    public static readonly DependencyProperty HeightProperty = DependencyProperty.RegisterAttached("Height", typeof(double), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(double.NaN));
    public static double GetHeight(DependencyObject obj)
    {
      return (double)obj.GetValue(HeightProperty);
    }
    public static void SetHeight(DependencyObject obj, double value)
    {
      obj.SetValue(HeightProperty, value);
    }

    public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(double.NaN));
    public static double GetLeft(DependencyObject obj)
    {
      return (double)obj.GetValue(LeftProperty);
    }
    public static void SetLeft(DependencyObject obj, double value)
    {
      obj.SetValue(LeftProperty, value);
    }

    public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(double.NaN));
    public static double GetTop(DependencyObject obj)
    {
      return (double)obj.GetValue(TopProperty);
    }
    public static void SetTop(DependencyObject obj, double value)
    {
      obj.SetValue(TopProperty, value);
    }

    public static readonly DependencyProperty RightProperty = DependencyProperty.RegisterAttached("Right", typeof(double), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(double.NaN));
    public static double GetRight(DependencyObject obj)
    {
      return (double)obj.GetValue(RightProperty);
    }
    public static void SetRight(DependencyObject obj, double value)
    {
      obj.SetValue(RightProperty, value);
    }

    public static readonly DependencyProperty BottomProperty = DependencyProperty.RegisterAttached("Bottom", typeof(double), typeof(SiCPointTransformBinding), new FrameworkPropertyMetadata(double.NaN));
    public static double GetBottom(DependencyObject obj)
    {
      return (double)obj.GetValue(BottomProperty);
    }
    public static void SetBottom(DependencyObject obj, double value)
    {
      obj.SetValue(BottomProperty, value);
    }


  }
}
