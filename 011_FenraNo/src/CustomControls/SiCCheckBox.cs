/*
 * Extends CheckBox with dependency properties that a default style can bind to. These cover
 * placement and hit testing of text outside the box, a square content area, a visual pattern,
 * separate text and content for the checked state, and brushes for the checked look. Only
 * AutoToggle changes behaviour in code: OnToggle skips the base toggle when it is false. All other
 * properties act solely through the template the default style supplies.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    public class SiCCheckBox : CheckBox
    {
        #region DependencyProperties
        /// <summary>
        /// Registered names must equal the wrapper property names, because XAML, styles and
        /// bindings address the property by that string.
        /// </summary>
        public static readonly DependencyProperty IsContentTextOutsideProperty =
              DependencyProperty.Register("IsContentTextOutside", typeof(bool), typeof(SiCCheckBox),
             new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Defaults to true, so content shown outside the box still takes clicks unless this is
        /// turned off.
        /// </summary>
        public static readonly DependencyProperty IsOutsideContentHitTestVisibleProperty =
          DependencyProperty.Register("IsOutsideContentHitTestVisible", typeof(bool), typeof(SiCCheckBox),
          new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty IsContentQuadraticProperty =
             DependencyProperty.Register("IsContentQuadratic", typeof(bool), typeof(SiCCheckBox),
             new FrameworkPropertyMetadata(false));


        /// <summary>
        /// Starts at SiEStylePatternCheckBox.Default for every checkbox unless a style or caller
        /// sets another value.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty =
DependencyProperty.Register("StylePattern", typeof(SiEStylePatternCheckBox), typeof(SiCCheckBox), new FrameworkPropertyMetadata(SiEStylePatternCheckBox.Default));

        public static readonly DependencyProperty ContentTextProperty =
            DependencyProperty.Register("ContentText", typeof(string), typeof(SiCCheckBox));

        /// <summary>
        /// CheckedContentText and CheckedContent have no registered default, so both read null
        /// until set.
        /// </summary>
        public static readonly DependencyProperty CheckedContentTextProperty =
            DependencyProperty.Register("CheckedContentText", typeof(string), typeof(SiCCheckBox));

        /// <summary>
        /// The default of true keeps normal CheckBox toggling; setting it to false makes OnToggle
        /// below ignore user clicks.
        /// </summary>
        public static readonly DependencyProperty AutoToggleProperty =
  DependencyProperty.Register("AutoToggle", typeof(bool), typeof(SiCCheckBox), new FrameworkPropertyMetadata(true));


        public static readonly DependencyProperty CheckedContentProperty =
            DependencyProperty.Register("CheckedContent", typeof(object), typeof(SiCCheckBox));

        /// <summary>
        /// Defaults to true. The value is only stored here, so the template decides what true means
        /// for the displayed content.
        /// </summary>
        public static readonly DependencyProperty CheckedContentAsContentProperty =
DependencyProperty.Register("CheckedContentAsContent", typeof(bool), typeof(SiCCheckBox), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// The default brush is looked up once, under the key IDGB_Selection, when the type is
        /// first initialised. TryFindResource returns null when the key is missing, which makes the
        /// default null. Resources added later never change this default.
        /// </summary>
        public static readonly DependencyProperty CheckedBrushProperty =
DependencyProperty.Register("CheckedBrush", typeof(SolidColorBrush), typeof(SiCCheckBox), new FrameworkPropertyMetadata(System.Windows.Application.Current.TryFindResource("IDGB_Selection") as SolidColorBrush));

        /// <summary>
        /// Uses the same resource key as CheckedBrush, so by default both properties hold the same
        /// brush object, shared by every SiCCheckBox.
        /// </summary>
        public static readonly DependencyProperty CheckedForegroundProperty =
DependencyProperty.Register("CheckedForeground", typeof(System.Windows.Media.SolidColorBrush), typeof(SiCCheckBox), new FrameworkPropertyMetadata(System.Windows.Application.Current.TryFindResource("IDGB_Selection") as SolidColorBrush));


        #endregion

        #region Properties

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, mit der festgelegt werden kann, ob der ContentText innerhalb des Buttons" +
            " oder außerhalb dargestellt wird.  Wenn dieser außerhalb dargestellt wird, kann man trotzdem noch auf den Text klicken und den Button damit betätigen.")]
        public bool IsContentTextOutside
        {
            // WPF bypasses these wrappers when it sets values from XAML, styles or bindings, so
            // logic placed in a getter or setter would not run then. Put such logic in metadata
            // callbacks.
            get { return (bool)GetValue(IsContentTextOutsideProperty); }
            set { SetValue(IsContentTextOutsideProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der ContentText, sollte dieser außerhalb dargestellt werden," +
            " auf HitTests reagiert oder nicht.")]
        public bool IsOutsideContentHitTestVisible
        {
            get { return (bool)GetValue(IsOutsideContentHitTestVisibleProperty); }
            set { SetValue(IsOutsideContentHitTestVisibleProperty, value); }

        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann," +
            " ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.")]
        public bool IsContentQuadratic
        {
            get { return (bool)GetValue(IsContentQuadraticProperty); }
            set { SetValue(IsContentQuadraticProperty, value); }
        }


        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt das visuelle Pattern welches diese CheckBox annehmen soll.")]
        [Browsable(true)]
        public SiEStylePatternCheckBox StylePattern
        {
            get { return (SiEStylePatternCheckBox)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Text, der neben der ContentGeometry dargestellt werden soll. " +
            " Diese Geometry wird nur angezeigt wenn die Property Content leer ist. ")]
        public string ContentText
        {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }


        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Text, der neben der CheckedContentGeometry dargestellt werden soll. " +
        " Diese Geometry wird nur angezeigt wenn die Property CheckedContent leer ist. ")]
        public string CheckedContentText
        {
            get { return (string)GetValue(CheckedContentTextProperty); }
            set { SetValue(CheckedContentTextProperty, value); }
        }



        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der die Toggle-Funktionalität sperrt (False) oder nicht (True)>.")]
        public bool AutoToggle
        {
            get { return (bool)GetValue(AutoToggleProperty); }
            set { SetValue(AutoToggleProperty, value); }
        }


        /// <summary>
        /// Gibt zurück oder setzt den visuellen Inhalt der angezeigt werden soll, wenn der 
        /// SiCToggleButton gecheckt ist. Wenn der SiCToggleButton nicht gecheckt (unchecked) ist, dann
        /// wird der Inhalt aus der Property Content angezeigt.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den visuellen Inhalt der angezeigt werden soll, wenn der SiCToggleButton gecheckt ist. Wenn der SiCToggleButton nicht gecheckt (unchecked) ist, dann wird der Inhalt aus der Property Content angezeigt.")]
        public object CheckedContent
        {
            // Typed as object, so an element, a string or a data item can be assigned, and the
            // template decides how it is shown.
            get { return GetValue(CheckedContentProperty); }
            set { SetValue(CheckedContentProperty, value); }
        }


        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der CheckedContent mit dem Content gleich gesetzt wird. Default ist true.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool CheckedContentAsContent
        {
            get { return (bool)GetValue(CheckedContentAsContentProperty); }
            set { SetValue(CheckedContentAsContentProperty, value); }
        }

        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, wie der CheckedBrush gesetzt wird. Default ist IDGB_Selection.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public SolidColorBrush CheckedBrush
        {
            get { return (SolidColorBrush)GetValue(CheckedBrushProperty); }
            set { SetValue(CheckedBrushProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, wie der CheckedForeground gesetzt wird. Default ist IDGB_Selection.")]
        public SolidColorBrush CheckedForeground
        {
            get { return (SolidColorBrush)GetValue(CheckedForegroundProperty); }
            set { SetValue(CheckedForegroundProperty, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Without this override WPF would apply the standard CheckBox style, whose template does
        /// not read the extra properties.
        /// </summary>
        static SiCCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCheckBox),
                new FrameworkPropertyMetadata(typeof(SiCCheckBox)));
        }

        /// <summary>
        /// ToggleButton's click handling calls OnToggle and then raises Click. With AutoToggle
        /// false, a click leaves IsChecked unchanged, but Click and any bound Command still run.
        /// Setting IsChecked from code or a binding is not affected.
        /// </summary>
        protected override void OnToggle()
        {

            // The base implementation cycles IsChecked only when AutoToggle is true, and that
            // cycle includes the indeterminate state when IsThreeState is set.
            if (this.AutoToggle)
            {
                base.OnToggle();
            }
        }
        #endregion
    }
}
