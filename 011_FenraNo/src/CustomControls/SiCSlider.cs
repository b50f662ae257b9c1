/*
 * Extends the WPF Slider with a unit suffix, minimum and maximum captions formatted to a set
 * number of decimals, a marker placed under a default value, text labels at chosen tick values,
 * and edge captions that fade as the thumb nears them while the pointer is over the control.
 * OnApplyTemplate picks up the named template parts, and the change hooks then rebuild or move the
 * parts that depend on them: OnPropertyChanged rebuilds tick labels and recoerces the captions,
 * size events and OnRender move labels and the marker, and value changes refresh the caption
 * opacity. Mouse and arrow-key events feed SetCurrentSliderState, which publishes a Started,
 * ValueChanged, Completed sequence through CurrentSliderState. All of this state lives on the one
 * control instance and its template parts.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Each declared part is optional: every use of the matching field checks it for null first, so
    /// a template that omits a part only loses that feature.
    /// </summary>
    [TemplatePart(Name = TemplatePartNameLeftText, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = TemplatePartNameTickTextPanel, Type = typeof(Canvas))]
    [TemplatePart(Name = TemplatePartNameRightText, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = TemplatePartNameTrack, Type = typeof(System.Windows.Controls.Primitives.Track))]
    [TemplatePart(Name = TemplatePartNameDefault, Type = typeof(FrameworkElement))]
    public class SiCSlider : Slider
    {
        #region private Constanten

        /// <summary>
        /// Gap, in device-independent pixels, between thumb and an edge caption below which the
        /// caption starts to fade; 25 means a 10-pixel gap gives opacity 0.4.
        /// </summary>
        private const double OpacityDimmerDistance = 25.0;
        private const string TemplatePartNameTrack = "PART_Track";
        private const string TemplatePartNameDefault = "PART_Default";
        private const string TemplatePartNameLeftText = "PART_LeftText";
        private const string TemplatePartNameRightText = "PART_RightText";
        private const string TemplatePartNameTickTextPanel = "PART_TickTextPanel";

        #endregion

        #region private Felder

        /// <summary>
        /// The template track; its Thumb bounds are compared with the edge captions to compute
        /// their opacity.
        /// </summary>
        private System.Windows.Controls.Primitives.Track _sliderTrack;
        /// <summary>
        /// The default-value marker; its left margin is moved so that its centre sits over
        /// DefaultValue.
        /// </summary>
        private FrameworkElement _defaultElement;
        private FrameworkElement _leftTextElement;
        private FrameworkElement _rightTextElement;
        /// <summary>
        /// Canvas that holds one generated SiCTextBlock per tick label; its ActualWidth is the
        /// scale for label positions.
        /// </summary>
        private Canvas _tickTextCanvas;
        /// <summary>
        /// Set by OnMouseEnter and OnMouseLeave and read by the opacity coerce callbacks; while
        /// false both computed opacities are forced to 1.0.
        /// </summary>
        private bool _isMouseEntered;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Load and unload hooks are attached here, but the size and marker hooks are attached in
        /// SiCSlider_Loaded, so they exist only while the control is loaded.
        /// </summary>
        public SiCSlider()
        {
            Loaded += SiCSlider_Loaded;
            Unloaded += SiCSlider_Unloaded;
        }

        /// <summary>
        /// Registers every dependency property once for the type; coerce callbacks on the captions
        /// and opacities, and change callbacks on DefaultValue and SetFocusSwitch, link them to the
        /// instance methods below.
        /// </summary>
        static SiCSlider()
        {
            #region public Statics

            UnitProperty = DependencyProperty.Register("Unit",
                typeof(string),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(string.Empty));

            // MinimumText and MaximumText start empty and get their real text only when
            // CoerceValue runs, which OnPropertyChanged triggers on Minimum, Maximum, Unit or
            // Precision changes.
            MinimumTextProperty = DependencyProperty.Register("MinimumText",
                typeof(string),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(string.Empty, null, MinimumTextPropertyCoerceValue));

            MaximumTextProperty = DependencyProperty.Register("MaximumText",
                typeof(string),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(string.Empty, null, MaximumTextPropertyCoerceValue));

            HasDefaultProperty = DependencyProperty.Register("HasDefault",
                typeof(bool),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(false));

            // With a default of 5.0 the marker sits at 5 until a caller sets DefaultValue; every
            // change moves the marker again.
            DefaultValueProperty = DependencyProperty.Register("DefaultValue",
                typeof(double),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(5.0, DefaultValuePropertyChanged));

            PrecisionProperty = DependencyProperty.Register("Precision",
                typeof(double),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(0.0));

            CurrentSliderStateProperty = DependencyProperty.Register("CurrentSliderState",
                typeof(SiESliderState),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(SiESliderState.Unknown));

            // Both opacities default to 1.0 and are only ever written through SetCurrentValue in
            // InvalidateFrameworkElementOpacity, so the coerce callback decides the final value.
            ComputedLeftOpacityProperty = DependencyProperty.Register("ComputedLeftOpacity",
                typeof(double),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(1.0, null, ComputedLeftOpacityCoerceValue));

            ComputedRightOpacityProperty = DependencyProperty.Register("ComputedRightOpacity",
                typeof(double),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(1.0, null, ComputedRightOpacityCoerceValue));

            // Binds two-way by default so that resetting the value to false after focusing also
            // reaches the bound source.
            SetFocusSwitchProperty = DependencyProperty.Register("SetFocusSwitch",
                typeof(bool),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(false,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    SetFocusSwitchPropertyChanged));

            ShowMinimumProperty = DependencyProperty.Register("ShowMinimum",
                typeof(bool),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(false));

            ShowMaximumProperty = DependencyProperty.Register("ShowMaximum",
                typeof(bool),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(false));

            // AffectsRender makes a change schedule OnRender, which repositions the tick labels;
            // OnPropertyChanged also rebuilds them.
            DrawStartEndTickProperty = DependencyProperty.Register("DrawStartEndTick",
                typeof(bool),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

            DrawOnlyTextTicksProperty = DependencyProperty.Register("DrawOnlyTextTicks",
                typeof(bool),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(false));

            ShowTickTextProperty = DependencyProperty.Register("ShowTickText",
                typeof(bool),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(false));

            TickTextFormatProperty = DependencyProperty.Register("TickTextFormat",
                typeof(string),
                typeof(SiCSlider));

            TickTextConverterProperty = DependencyProperty.Register("TickTextConverter",
                typeof(IValueConverter),
                typeof(SiCSlider));

            TextTicksProperty = DependencyProperty.Register("TextTicks",
                typeof(System.Windows.Media.DoubleCollection),
                typeof(SiCSlider));

            IsTouchCapableProperty = DependencyProperty.Register("IsTouchCapable",
                typeof(bool),
                typeof(SiCSlider),
                new FrameworkPropertyMetadata(false));
            #endregion

            #region protected Statics

            // Points the default style key at this type, so the theme style for SiCSlider, not the
            // plain Slider style, supplies the template with the named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSlider),
                new FrameworkPropertyMetadata(typeof(SiCSlider)));

            #endregion
        }

        #endregion

        #region Abhängigkeitseigenschaften

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die entsprechende Einheit, die angezeigt werden soll.")]
        [Browsable(true)]
        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }
        /// <summary>
        /// Appended after the number in the captions and in default tick labels; the converter also
        /// receives it as its parameter.
        /// </summary>
        public static readonly DependencyProperty UnitProperty;

        [Description("Gibt zurück oder setzt die String-Repräsentation für Minimum.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public string MinimumText
        {
            get { return (string)GetValue(MinimumTextProperty); }
            private set { SetValue(MinimumTextProperty, value); }
        }
        public static readonly DependencyProperty MinimumTextProperty;
        /// <summary>
        /// Ignores the incoming value whenever the sender is a SiCSlider and builds the text from
        /// Minimum, Precision and Unit; Precision 2, Minimum 0.5 and Unit "V" give the format
        /// "{0:F2}{1}" and the text "0.50V".
        /// </summary>
        private static object MinimumTextPropertyCoerceValue(DependencyObject sender, object baseValue)
        {
            var result = baseValue as string;
            var element = sender as SiCSlider;
            if (element != null)
            {
                result = string.Format("{0:F" + element.Precision + "}{1}", element.Minimum, element.Unit);
            }

            return result;
        }

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die String-Repräsentation für Maximum.")]
        [Browsable(true)]
        public string MaximumText
        {
            get { return (string)GetValue(MaximumTextProperty); }
            private set { SetValue(MaximumTextProperty, value); }
        }
        public static readonly DependencyProperty MaximumTextProperty;
        /// <summary>
        /// Same rule as the minimum caption but with Maximum; Precision 0, Maximum 100 and Unit "%"
        /// give "100%".
        /// </summary>
        private static object MaximumTextPropertyCoerceValue(DependencyObject sender, object baseValue)
        {
            var result = baseValue as string;
            var element = sender as SiCSlider;
            if (element != null)
            {
                result = string.Format("{0:F" + element.Precision + "}{1}", element.Maximum, element.Unit);
            }

            return result;
        }

        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob ein Default-Button angezeigt wird oder nicht.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool HasDefault
        {
            get { return (bool)GetValue(HasDefaultProperty); }
            set { SetValue(HasDefaultProperty, value); }
        }
        public static readonly DependencyProperty HasDefaultProperty;

        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Default-Wert.")]
        [Category("Evvovik")]
        public double DefaultValue
        {
            get { return (double)GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }
        public static readonly DependencyProperty DefaultValueProperty;
        /// <summary>
        /// Moves the marker right away; if the template is not yet applied, _defaultElement is null
        /// and nothing happens until OnApplyTemplate.
        /// </summary>
        private static void DefaultValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCSlider;
            if (element != null)
            {
                element.InvalidateDefaultPosition();
            }
        }

        /// <summary>
        /// Used as the digit count of the "F" numeric format in the caption coerce callbacks, so
        /// whole numbers such as 0, 1 or 2 give the usual fixed-point output.
        /// </summary>
        [Browsable(true)]
        [Description("Gibt zurück oder setzt die Anzahl der Nachkommastellen, die für Max- und MinValue angezeigt werden sollen.")]
        [Category("Evvovik")]
        public double Precision
        {
            get { return (double)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }
        public static readonly DependencyProperty PrecisionProperty;

        /// <summary>
        /// Written only through SetCurrentSliderState with SetCurrentValue, so a binding on it
        /// stays in place while the control publishes interaction steps.
        /// </summary>
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob der Default Wert der vorherige Wert ist oder nicht.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public SiESliderState CurrentSliderState
        {
            get { return (SiESliderState)GetValue(CurrentSliderStateProperty); }
            set { SetValue(CurrentSliderStateProperty, value); }
        }
        public static readonly DependencyProperty CurrentSliderStateProperty;

        [Description("Gibt zurück oder setzt (private) die Sichtbarkeit des Textes, der den Minimalwert in der Regel anzeigt.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public double ComputedLeftOpacity
        {
            get
            {
                return (double)GetValue(ComputedLeftOpacityProperty);
            }
            private set { SetValue(ComputedLeftOpacityProperty, value); }
        }
        public static readonly DependencyProperty ComputedLeftOpacityProperty;
        /// <summary>
        /// Lets the computed opacity through only while the pointer is over the control; otherwise
        /// the caption stays fully visible whatever the thumb distance.
        /// </summary>
        private static object ComputedLeftOpacityCoerceValue(DependencyObject sender, object baseValue)
        {
            var result = (double)baseValue;
            var element = sender as SiCSlider;
            if (element != null && element._isMouseEntered == false)
            {
                result = 1.0;
            }
            return result;
        }

        [Description("Gibt zurück oder setzt (private) die Sichtbarkeit des Textes, der den Maximalwert in der Regel anzeigt.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public double ComputedRightOpacity
        {
            get
            {
                return (double)GetValue(ComputedRightOpacityProperty);
            }
            private set { SetValue(ComputedRightOpacityProperty, value); }
        }
        public static readonly DependencyProperty ComputedRightOpacityProperty;
        /// <summary>
        /// Mirror of the left coerce callback for the maximum-side caption.
        /// </summary>
        private static object ComputedRightOpacityCoerceValue(DependencyObject sender, object baseValue)
        {
            var result = (double)baseValue;
            var element = sender as SiCSlider;
            if (element != null && element._isMouseEntered == false)
            {
                result = 1.0;
            }
            return result;
        }

        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der wie ein Tastschalter zu bedienen ist. Ein Setzen der Property auf True bewirkt die Ausführung der Funktion Focus.")]
        [Category("Evvovik")]
        public bool SetFocusSwitch
        {
            get { return (bool)GetValue(SetFocusSwitchProperty); }
            set { SetValue(SetFocusSwitchProperty, value); }
        }
        public static readonly DependencyProperty SetFocusSwitchProperty;
        /// <summary>
        /// Works like a push button: setting true focuses the control, if it is enabled and
        /// focusable, and then queues a reset to false at Send priority, so the next true is a real
        /// change and fires this callback again. A false value does nothing.
        /// </summary>
        private static void SetFocusSwitchPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCSlider;
            if (element != null)
            {
                if (args.NewValue != null)
                {
                    var flag = (bool)args.NewValue;
                    if (flag == true)
                    {
                        if (element.IsEnabled && element.Focusable)
                        {
                            element.Focus();
                        }

                        element.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // SetCurrentValue keeps any binding on the property, and two-way
                                // binding carries the false back to the source.
                                element.SetCurrentValue(SetFocusSwitchProperty, false);
                            }), DispatcherPriority.Send);
                    }
                }
            }
        }

        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob der Minimum-Wert am Slider angezeigt werden soll.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool ShowMinimum
        {
            get { return (bool)GetValue(ShowMinimumProperty); }
            set { SetValue(ShowMinimumProperty, value); }
        }
        public static readonly DependencyProperty ShowMinimumProperty;

        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob der Maximum-Wert am Slider angezeigt werden soll.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public bool ShowMaximum
        {
            get { return (bool)GetValue(ShowMaximumProperty); }
            set { SetValue(ShowMaximumProperty, value); }
        }
        public static readonly DependencyProperty ShowMaximumProperty;

        [Category("Evvovik")]
        [Browsable(true)]
        [Description(" Gibt zurück oder setzt einen Wert, der festlegt ob der Anfangs- und der Endpunkt in der Tickbar gezeichnet werden soll.")]
        public bool DrawStartEndTick
        {
            get { return (bool)GetValue(DrawStartEndTickProperty); }
            set { SetValue(DrawStartEndTickProperty, value); }
        }
        public static readonly DependencyProperty DrawStartEndTickProperty;

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Ticks nur an den TextTicks gezeichnet werden sollen.")]
        [Browsable(true)]
        public bool DrawOnlyTextTicks
        {
            get { return (bool)GetValue(DrawOnlyTextTicksProperty); }
            set { SetValue(DrawOnlyTextTicksProperty, value); }
        }
        public static readonly DependencyProperty DrawOnlyTextTicksProperty;

        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob an den einzelnen Ticks ein entsprechender Text angezeigt werden soll.")]
        [Category("Evvovik")]
        public bool ShowTickText
        {
            get { return (bool)GetValue(ShowTickTextProperty); }
            set { SetValue(ShowTickTextProperty, value); }
        }
        public static readonly DependencyProperty ShowTickTextProperty;

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Converter, der aus einem Slider-Wert einen formatierten Text erstellen soll. Dies dient letztlich zur formatierten Darstellung der Werte an den einzelnen Ticks. Wird somit nur verwendet wenn ShowTickText auf True gesetzt ist.")]
        public string TickTextFormat
        {
            get { return (string)GetValue(TickTextFormatProperty); }
            set { SetValue(TickTextFormatProperty, value); }
        }
        public static readonly DependencyProperty TickTextFormatProperty;

        [Description("Gibt zurück oder setzt einen Converter, mit dem aus einem Slider-Wert ein formatierter Text erstellt werden soll. Dies dient letztlich zur formatierten Darstellung der Werte an den einzelnen Ticks. Wird somit nur verwendet wenn ShowTickText auf True gesetzt ist.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public IValueConverter TickTextConverter
        {
            get { return (IValueConverter)GetValue(TickTextConverterProperty); }
            set { SetValue(TickTextConverterProperty, value); }
        }
        public static readonly DependencyProperty TickTextConverterProperty;

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt ein Liste mit double-Werten als an denen ein Text angezeigt werden soll.")]
        [Browsable(true)]
        public System.Windows.Media.DoubleCollection TextTicks
        {
            get { return (System.Windows.Media.DoubleCollection)GetValue(TextTicksProperty); }
            set { SetValue(TextTicksProperty, value); }
        }
        public static readonly DependencyProperty TextTicksProperty;

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob der SiCSlider visuell touch-fähig ist.")]
        public bool IsTouchCapable
        {
            get { return (bool)GetValue(IsTouchCapableProperty); }
            set { SetValue(IsTouchCapableProperty, value); }
        }
        public static readonly DependencyProperty IsTouchCapableProperty;

        #endregion

        #region private Methoden

        /// <summary>
        /// Builds one label for a tick value and places it at the value's fraction of the range,
        /// scaled to the canvas width. The fraction is kept in Tag so InvalidateTickTextPosition
        /// can centre the label later without recomputing it.
        /// </summary>
        private void AddTickTextBlock(double value, Canvas parent)
        {
            // Range length; for Minimum -10 and Maximum 10 both this line and the branch below
            // give 20.
            var width = Math.Abs(Minimum - Maximum);
            if (Minimum < 0 && Maximum > 0)
            {
                width = Math.Abs(Minimum) + Math.Abs(Maximum);
            }

            // Text source in rising priority: value plus unit, then TickTextFormat with the value
            // as argument 0, then TickTextConverter with Unit as its parameter, each later one
            // overwriting the earlier.
            var text = value.ToString() + " " + Unit.ToString();
            if (string.IsNullOrWhiteSpace(TickTextFormat) == false)
            {
                text = string.Format(TickTextFormat, value);
            }

            if (TickTextConverter != null)
            {
                text = (string)TickTextConverter.Convert(value, null, Unit, null);
            }

            // Fraction of the range from Minimum; this unbranched form is kept when Minimum is
            // exactly zero, where value divided by range is the same measure.
            var percWidgth = value / width;

            if (this.Minimum > 0 && this.Maximum > 0)
            {
                // All-positive range: Minimum 20, Maximum 120 and value 70 give 50 / 100 = 0.5.
                percWidgth = Math.Abs(value - this.Minimum) / width;
            }
            else if (this.Minimum < 0 && this.Maximum <= 0)
            {
                percWidgth = Math.Abs(value - this.Minimum) / width;
            }
            else if (this.Minimum < 0 && this.Maximum > 0)
            {
                if (value >= 0)
                {
                    // Range across zero: Minimum -10, Maximum 10 and value 5 give (5 + 10) / 20 =
                    // 0.75.
                    percWidgth = (value + Math.Abs(this.Minimum)) / width;
                }
                else
                {
                    percWidgth = Math.Abs(value - this.Minimum) / width;
                }
            }

            // First placement puts the label's left edge at the tick point; centring needs the
            // label's measured width, which comes later.
            var left = percWidgth * parent.ActualWidth;

            var textBlock = new SiCTextBlock();
            textBlock.Text = text;
            textBlock.Tag = percWidgth;
            textBlock.SetValue(Canvas.LeftProperty, left);
            // The first size change of the block, once it has been measured, triggers centring;
            // the handler then detaches itself.
            textBlock.SizeChanged += TickTextBlock_SizeChanged;
            parent.Children.Add(textBlock);
        }
        /// <summary>
        /// Throws away all tick labels and builds them again; it runs only when labels are wanted
        /// and the canvas has a real width, since positions are fractions of that width.
        /// </summary>
        private void InvalidateTickText()
        {
            if (TextTicks != null && TextTicks.Count > 0 && ShowTickText == true)
            {
                if (_tickTextCanvas != null && _tickTextCanvas.ActualWidth != 0 && double.IsNaN(_tickTextCanvas.ActualWidth) == false && double.IsInfinity(_tickTextCanvas.ActualWidth) == false)
                {
                    _tickTextCanvas.Children.Clear();
                    if (DrawStartEndTick == true)
                    {
                        // With DrawStartEndTick the range ends get labels too, added before the
                        // TextTicks entries.
                        this.AddTickTextBlock(Minimum, _tickTextCanvas);
                        this.AddTickTextBlock(Maximum, _tickTextCanvas);
                    }

                    foreach (double tick in TextTicks)
                    {
                        var value = (double)tick;
                        this.AddTickTextBlock(value, _tickTextCanvas);
                    }
                }
            }
        }
        /// <summary>
        /// Shifts each existing label left by half its width so it is centred on its tick, clamped
        /// inside the canvas; labels not yet measured keep their first position.
        /// </summary>
        private void InvalidateTickTextPosition()
        {
            if (TextTicks != null && TextTicks.Count > 0 && ShowTickText == true)
            {
                if (_tickTextCanvas != null && _tickTextCanvas.ActualWidth != 0 && double.IsNaN(_tickTextCanvas.ActualWidth) == false && double.IsInfinity(_tickTextCanvas.ActualWidth) == false)
                {
                    foreach (var child in _tickTextCanvas.Children)
                    {
                        var textBlock = child as SiCTextBlock;
                        if (textBlock != null)
                        {
                            var percWidth = Convert.ToDouble(textBlock.Tag);
                            var left = percWidth * _tickTextCanvas.ActualWidth;

                            if (textBlock.ActualWidth != 0 && double.IsNaN(textBlock.ActualWidth) == false && double.IsInfinity(textBlock.ActualWidth) == false)
                            {
                                // Right edge the centred label would have; used only to test
                                // overflow past the canvas end.
                                var rightBorder = percWidth * _tickTextCanvas.ActualWidth + textBlock.ActualWidth / 2.0;

                                left -= textBlock.ActualWidth / 2.0;

                                // Clamp example: canvas 200, label 30 wide, fraction 1.0 gives
                                // left 185 and right edge 215, so left becomes 170; fraction 0
                                // gives -15, so left becomes 0.
                                if (left < 0)
                                {
                                    left = 0.0;
                                }
                                else if (rightBorder > _tickTextCanvas.ActualWidth)
                                {
                                    left = _tickTextCanvas.ActualWidth - textBlock.ActualWidth;
                                }

                                textBlock.SetValue(Canvas.LeftProperty, left);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Centres the marker on DefaultValue by setting only the left margin, keeping the other
        /// three margin sides.
        /// </summary>
        private void InvalidateDefaultPosition()
        {
            if (_defaultElement != null && double.IsNaN(_defaultElement.ActualWidth) == false && double.IsInfinity(_defaultElement.ActualWidth) == false)
            {
                var left = this.GetDefaultOffset();
                // Half the marker's width is subtracted so its centre, not its left edge, sits on
                // the value; offset 150 and width 20 give margin 140.
                left -= _defaultElement.ActualWidth / 2.0;
                Thickness currentMargin = _defaultElement.Margin;
                currentMargin.Left = left;
                _defaultElement.Margin = currentMargin;
            }
        }

        /// <summary>
        /// Recomputes both edge-caption opacities from the current thumb position; called on value
        /// changes and on mouse enter and leave.
        /// </summary>
        private void InvalidateTextOpacity()
        {
            InvalidateFrameworkElementOpacity(ComputedLeftOpacityProperty, _leftTextElement);
            InvalidateFrameworkElementOpacity(ComputedRightOpacityProperty, _rightTextElement);
        }
        /// <summary>
        /// Maps the gap between thumb and caption to an opacity: 0 when they overlap, gap /
        /// OpacityDimmerDistance below that distance, and 1.0 otherwise or when track or caption is
        /// missing. Both rectangles are taken in this control's coordinates so they can be
        /// compared.
        /// </summary>
        private void InvalidateFrameworkElementOpacity(DependencyProperty currentProperty, FrameworkElement element)
        {
            var opacity = 1.0;
            if (_sliderTrack != null)
            {
                var transformThumb = _sliderTrack.Thumb.TransformToVisual(this);
                var boundsThumb = transformThumb.TransformBounds(new Rect(0, 0, _sliderTrack.Thumb.ActualWidth, _sliderTrack.Thumb.ActualHeight));

                if (element != null)
                {
                    var transformFrameworkElement = element.TransformToVisual(this);
                    var boundsFrameworkElement = transformFrameworkElement.TransformBounds(new Rect(0, 0, element.ActualWidth, element.ActualHeight));

                    if (Rect.Intersect(boundsThumb, boundsFrameworkElement).IsEmpty)
                    {
                        var distance = 0.0;
                        if (this.Orientation == Orientation.Horizontal)
                        {
                            // Horizontal: a caption left of the thumb is measured from its right
                            // edge to the thumb's left edge, otherwise from its left edge to the
                            // thumb's right edge.
                            if (boundsFrameworkElement.X < boundsThumb.X)
                            {
                                distance = Math.Abs(boundsFrameworkElement.TopRight.X - boundsThumb.TopLeft.X);
                            }
                            else
                            {
                                distance = Math.Abs(boundsFrameworkElement.TopLeft.X - boundsThumb.TopRight.X);
                            }
                        }
                        else
                        {
                            // Vertical: a caption above the thumb is measured from its bottom to
                            // the thumb's top, otherwise from its top to the thumb's bottom.
                            if (boundsFrameworkElement.Y < boundsThumb.Y)
                            {
                                distance = Math.Abs(boundsFrameworkElement.BottomLeft.Y - boundsThumb.TopLeft.Y);
                            }
                            else
                            {
                                distance = Math.Abs(boundsFrameworkElement.TopLeft.Y - boundsThumb.BottomLeft.Y);
                            }
                        }

                        if (distance < OpacityDimmerDistance)
                        {
                            opacity = distance / OpacityDimmerDistance;
                        }
                    }
                    else
                    {
                        opacity = 0.0;
                    }
                }
            }

            // SetCurrentValue goes through ComputedLeftOpacityCoerceValue or
            // ComputedRightOpacityCoerceValue, so the stored result is 1.0 while the pointer is
            // outside.
            SetCurrentValue(currentProperty, opacity);
        }

        /// <summary>
        /// Linear map of DefaultValue onto the control's full width: width 300, Minimum 0, Maximum
        /// 10 and DefaultValue 5 give 30 per unit, so 150. An empty range (Maximum equal to
        /// Minimum) or a width that is not finite gives 0.
        /// </summary>
        private double GetDefaultOffset()
        {
            double result = 0.0;

            if (double.IsInfinity(ActualWidth) == false && double.IsNaN(ActualWidth) == false)
            {
                var dif = Maximum - Minimum;
                if (dif != 0.0)
                {
                    var percWidth = ActualWidth / dif;
                    result = percWidth * (DefaultValue - Minimum);
                }
            }

            return result;
        }

        /// <summary>
        /// Accepts a new state only along the allowed path and ignores a repeat of the current
        /// state, so a drag firing many value changes reports ValueChanged once. Started follows
        /// Unknown or Completed; ValueChanged follows Unknown or Started; Completed follows Unknown
        /// or ValueChanged and only when the left button and all arrow keys are reported up;
        /// Unknown and any other value are always taken.
        /// </summary>
        private void SetCurrentSliderState(SiESliderState currentState)
        {
            if (currentState != CurrentSliderState)
            {
                var state = true;
                switch (currentState)
                {
                    case SiESliderState.Started:
                        // A Started while already in ValueChanged is rejected, so pressing again
                        // mid-change does not restart the sequence.
                        if (CurrentSliderState == SiESliderState.Unknown || CurrentSliderState == SiESliderState.Completed)
                        {
                            state = false;
                        }
                        break;
                    case SiESliderState.ValueChanged:
                        // A value change after Completed is rejected, so a programmatic or
                        // right-click change after an interaction leaves the state at Completed.
                        if (CurrentSliderState == SiESliderState.Unknown || CurrentSliderState == SiESliderState.Started)
                        {
                            state = false;
                        }
                        break;
                    case SiESliderState.Completed:
                        // Completed straight after Started, with no value change between, is
                        // rejected, so a click that does not move the value leaves the state at
                        // Started.
                        if (CurrentSliderState == SiESliderState.Unknown || CurrentSliderState == SiESliderState.ValueChanged)
                        {
                            // While the left button or any arrow key is still reported down, the
                            // interaction is treated as ongoing and Completed is held back.
                            if (System.Windows.Input.Mouse.LeftButton != System.Windows.Input.MouseButtonState.Pressed &&
                                !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Up) &&
                                !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Down) &&
                                !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Left) &&
                                !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Right))
                            {
                                state = false;
                            }
                        }

                        break;
                    case SiESliderState.Unknown:
                        state = false;
                        break;
                    default:
                        state = false;
                        break;
                }

                if (state == false)
                {
                    SetCurrentValue(CurrentSliderStateProperty, currentState);
                }
            }
        }

        #endregion

        #region protected Methoden

        /// <summary>
        /// Collects the template parts and positions whatever is already measurable; the marker is
        /// placed before the other parts are read and the tick labels are built last.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _defaultElement = this.GetTemplateChild(TemplatePartNameDefault) as FrameworkElement;

            if (_defaultElement != null)
            {
                this.InvalidateDefaultPosition();
            }

            _leftTextElement = this.GetTemplateChild(TemplatePartNameLeftText) as FrameworkElement;
            _rightTextElement = this.GetTemplateChild(TemplatePartNameRightText) as FrameworkElement;
            _sliderTrack = this.GetTemplateChild(TemplatePartNameTrack) as System.Windows.Controls.Primitives.Track;

            _tickTextCanvas = this.GetTemplateChild(TemplatePartNameTickTextPanel) as Canvas;
            if (_tickTextCanvas != null)
            {
                // Canvas width changes rebuild all labels, since their positions are fractions of
                // that width.
                _tickTextCanvas.SizeChanged += _tickTextCanvas_SizeChanged;
            }
            // Often exits without labels because the canvas has no width yet; the canvas
            // SizeChanged hook builds them once it does.
            this.InvalidateTickText();
        }

        private void _tickTextCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.InvalidateTickText();
        }

        /// <summary>
        /// Every value change, from the user or from code, both tries to move the state to
        /// ValueChanged and refreshes the caption fading.
        /// </summary>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            SetCurrentSliderState(SiESliderState.ValueChanged);
            InvalidateTextOpacity();
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // The flag is set before the refresh so the coerce callbacks already see the pointer
            // as inside.
            this._isMouseEntered = true;
            InvalidateTextOpacity();
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Clearing the flag lets the coerce callbacks force both captions back to full
            // opacity.
            this._isMouseEntered = false;
            InvalidateTextOpacity();
        }

        /// <summary>
        /// Preview stage, so Started is recorded even when the track or thumb handles the press
        /// itself.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            SetCurrentSliderState(SiESliderState.Started);
        }

        protected override void OnPreviewMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            SetCurrentSliderState(SiESliderState.Completed);
        }

        /// <summary>
        /// Arrows across the slider's axis are marked handled so later handlers do not act on them;
        /// arrows along the axis start an interaction.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (((e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Right) && this.Orientation == System.Windows.Controls.Orientation.Vertical) ||
                ((e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down) && this.Orientation == System.Windows.Controls.Orientation.Horizontal))
            {
                e.Handled = true;
            }

            if (((e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Right) && this.Orientation == System.Windows.Controls.Orientation.Horizontal) ||
                ((e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down) && this.Orientation == System.Windows.Controls.Orientation.Vertical))
            {
                SetCurrentSliderState(SiESliderState.Started);
            }
        }

        /// <summary>
        /// Releasing any arrow key asks for Completed; SetCurrentSliderState still waits until no
        /// arrow key is down.
        /// </summary>
        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
            if (e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Right || e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down)
            {
                SetCurrentSliderState(SiESliderState.Completed);
            }
        }

        /// <summary>
        /// Right-click resets to DefaultValue; this goes through OnValueChanged like any other
        /// change.
        /// </summary>
        protected override void OnMouseRightButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            this.Value = DefaultValue;
        }

        /// <summary>
        /// A value at Maximum jumps to Minimum; every other value, including Minimum, jumps to
        /// Maximum.
        /// </summary>
        protected override void OnMouseDoubleClick(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (this.Value == this.Maximum)
            {
                this.Value = this.Minimum;
            }
            else if (this.Value == this.Minimum)
            {
                this.Value = this.Maximum;
            }
            else
            {
                this.Value = this.Maximum;
            }
        }

        /// <summary>
        /// Each render pass re-centres the tick labels, which covers layout changes that resize
        /// labels without rebuilding them.
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            this.InvalidateTickTextPosition();
        }
        /// <summary>
        /// Routes property changes to the parts they affect: tick-related properties rebuild the
        /// labels, and range ends, Unit or Precision rerun the caption coerce callbacks. Unit
        /// appears in all three groups because it is part of both label and caption text.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == TicksProperty ||
                e.Property == TextTicksProperty ||
                e.Property == ShowTickTextProperty ||
                e.Property == TickTextConverterProperty ||
                e.Property == TickTextFormatProperty ||
                e.Property == UnitProperty ||
                e.Property == DrawStartEndTickProperty ||
                e.Property == DrawOnlyTextTicksProperty)
            {
                this.InvalidateTickText();
            }

            if (e.Property == MinimumProperty ||
                e.Property == UnitProperty ||
                e.Property == PrecisionProperty)
            {
                this.CoerceValue(SiCSlider.MinimumTextProperty);
            }

            if (e.Property == MaximumProperty ||
                e.Property == UnitProperty ||
                e.Property == PrecisionProperty)
            {
                this.CoerceValue(SiCSlider.MaximumTextProperty);
            }
        }
        #endregion

        #region private EventHandler

        /// <summary>
        /// Removes the hooks added in SiCSlider_Loaded, so a control that is loaded again holds one
        /// of each.
        /// </summary>
        private void SiCSlider_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_defaultElement != null)
            {
                _defaultElement.Loaded -= DefaultElement_Loaded;
            }
            this.SizeChanged -= SiCSlider_SizeChanged;
        }
        /// <summary>
        /// The marker's Loaded hook is added only if the template was already applied, since
        /// _defaultElement is null before OnApplyTemplate.
        /// </summary>
        private void SiCSlider_Loaded(object sender, RoutedEventArgs e)
        {
            if (_defaultElement != null)
            {
                _defaultElement.Loaded += DefaultElement_Loaded;
            }
            this.SizeChanged += SiCSlider_SizeChanged;
            this.InvalidateDefaultPosition();
        }
        private void SiCSlider_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.InvalidateDefaultPosition();
        }
        /// <summary>
        /// The marker's ActualWidth is only reliable once it has loaded, so centring runs again
        /// here.
        /// </summary>
        private void DefaultElement_Loaded(object sender, RoutedEventArgs e)
        {
            this.InvalidateDefaultPosition();
        }
        /// <summary>
        /// Runs once per label: after its first measured size it detaches and lets every label
        /// re-centre, since centring needs the width.
        /// </summary>
        private void TickTextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var textBlock = sender as SiCTextBlock;
            textBlock.SizeChanged -= TickTextBlock_SizeChanged;

            this.InvalidateTickTextPosition();
        }

        #endregion
    }
}
