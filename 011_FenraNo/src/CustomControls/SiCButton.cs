/*
 * Defines a Button subclass whose extra options are all registered dependency properties, so a
 * style or template can bind to them and react to them with triggers. The class adds no behaviour
 * of its own beyond pointing WPF at its own default style. Text placement, hit testing of outside
 * text, a square content area, an optional vector icon with its size, a caption and a visual
 * pattern are stored here. They take effect only through the template that style supplies.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;

namespace FenraNo.CustomControls
{
    public class SiCButton : Button
    {
        #region Dependencyproperties

        /// <summary>
        /// Each registered name must match its CLR wrapper exactly, because XAML and bindings find
        /// the property by that string. The default is false, so the text stays inside the button
        /// unless a caller changes it.
        /// </summary>
        public static readonly DependencyProperty IsContentTextOutsideProperty =
            DependencyProperty.Register("IsContentTextOutside", typeof(bool), typeof(SiCButton),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Defaults to true, so text drawn outside the button still receives clicks unless this is
        /// turned off.
        /// </summary>
        public static readonly DependencyProperty IsOutsideContentHitTestVisibleProperty =
          DependencyProperty.Register("IsOutsideContentHitTestVisible", typeof(bool), typeof(SiCButton),
          new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty IsContentQuadraticProperty =
             DependencyProperty.Register("IsContentQuadratic", typeof(bool), typeof(SiCButton),
             new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ShowContentGeometryProperty =
            DependencyProperty.Register("ShowContentGeometry", typeof(bool), typeof(SiCButton),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Registered without metadata, so the default is null and a template reading it gets no
        /// geometry until one is set.
        /// </summary>
        public static readonly DependencyProperty ContentGeometryProperty =
            DependencyProperty.Register("ContentGeometry", typeof(Geometry), typeof(SiCButton));


        /// <summary>
        /// The default must be written as a double (15d), because a plain integer 15 would make
        /// registration fail: the default value's type would not match the property type.
        /// </summary>
        public static readonly DependencyProperty ContentGeometryWidthProperty =
            DependencyProperty.Register("ContentGeometryWidth", typeof(double), typeof(SiCButton), new FrameworkPropertyMetadata(15d));

        public static readonly DependencyProperty ContentGeometryHeightProperty =
            DependencyProperty.Register("ContentGeometryHeight", typeof(double), typeof(SiCButton), new FrameworkPropertyMetadata(15d));

        public static readonly DependencyProperty ContentTextProperty =
            DependencyProperty.Register("ContentText", typeof(string), typeof(SiCButton));

        /// <summary>
        /// Defaults to SiEStylePatternButton.Default, so every button starts with that pattern
        /// unless a style or caller sets another.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty =
DependencyProperty.Register("StylePattern", typeof(SiEStylePatternButton), typeof(SiCButton), new FrameworkPropertyMetadata(SiEStylePatternButton.Default));


        #endregion

        #region Properties

        /// <summary>
        /// Category and Browsable group these properties in the designer's property grid, and the
        /// Description text is the help that grid shows.
        /// </summary>
        [Description("Gibt zurück oder setzt einen Wert, mit der festgelegt werden kann, ob der ContentText innerhalb des Buttons" +
            " oder außerhalb dargestellt wird.  Wenn dieser außerhalb dargestellt wird, kann man trotzdem noch auf den Text klicken und den Button damit betätigen.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public bool IsContentTextOutside
        {
            // WPF sets dependency properties from XAML, styles and bindings by calling SetValue
            // directly and skips these wrappers. Logic added to a getter or setter would not run
            // in those cases, so it belongs in metadata callbacks.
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

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann," +
            " ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.")]
        public bool IsContentQuadratic
        {
            get { return (bool)GetValue(IsContentQuadraticProperty); }
            set { SetValue(IsContentQuadraticProperty, value); }
        }

        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann," +
            " ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool ShowContentGeometry
        {
            get { return (bool)GetValue(ShowContentGeometryProperty); }
            set { SetValue(ShowContentGeometryProperty, value); }
        }

        [Browsable(true)]
        [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property Content leer ist.")]
        [Category("Evvovik")]
        public Geometry ContentGeometry
        {
            get { return (Geometry)GetValue(ContentGeometryProperty); }
            set { SetValue(ContentGeometryProperty, value); }
        }

        [Description("Gibt zurück oder setzt die entsprechende Breite für die ContentGeometry.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public double ContentGeometryWidth
        {
            get { return (double)GetValue(ContentGeometryWidthProperty); }
            set { SetValue(ContentGeometryWidthProperty, value); }
        }

        [Description("Gibt zurück oder setzt die entsprechende Höhe für die ContentGeometry.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public double ContentGeometryHeight
        {
            get { return (double)GetValue(ContentGeometryHeightProperty); }
            set { SetValue(ContentGeometryHeightProperty, value); }
        }

        [Description("Gibt zurück oder setzt einen Text, der neben der ContentGeometry dargestellt werden soll. " +
            " Diese Geometry wird nur angezeigt wenn die Property Content leer ist. ")]
        [Category("Evvovik")]
        [Browsable(true)]
        public string ContentText
        {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt das visuelle Pattern welches dieser SiCButton annehmen soll.")]
        public SiEStylePatternButton StylePattern
        {
            get { return (SiEStylePatternButton)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Overriding the default style key makes WPF look up a style keyed by typeof(SiCButton) in
        /// the theme dictionaries. Without it, the plain Button style would apply, and its template
        /// never reads the properties above.
        /// </summary>
        static SiCButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCButton),
                new FrameworkPropertyMetadata(typeof(SiCButton)));
        }

        #endregion


    }
}
