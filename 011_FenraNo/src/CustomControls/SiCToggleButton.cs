using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace FenraNo.CustomControls
{
    /// <summary>
    /// Bei diesem Control handelt es sich, wie der Name schon vermuten lässt, um ein spezialisiertes ToggleButton Control.
    /// <para>Das SiCToggleButton-Control verfügt über die Standard-'ToggleButton Eigenschaften sowie eine Reihe an neuen Properties um verschiedene Sichtweisen und Funktionalitäten umsetzen zu können.</para>
    /// </summary>
    /// 
    public class SiCToggleButton : ToggleButton
    {
        #region Dependency Properties

        /// <summary>
        /// Identifiziert das IsContentHidden Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            IsContentHiddenProperty = DependencyProperty.Register("IsContentHidden", typeof(bool), typeof(SiCToggleButton), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifiziert das IsContentTextOutside Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            IsContentTextOutsideProperty = DependencyProperty.Register("IsContentTextOutside", typeof(bool), typeof(SiCToggleButton), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifiziert das IsOutsideContentHitTestVisible Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            IsOutsideContentHitTestVisibleProperty = DependencyProperty.Register("IsOutsideContentHitTestVisible", typeof(bool), typeof(SiCToggleButton), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Identifiziert das IsContentQuadratic Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            IsContentQuadraticProperty = DependencyProperty.Register("IsContentQuadratic", typeof(bool), typeof(SiCToggleButton), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifiziert das AutoToggle Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            AutoToggleProperty = DependencyProperty.Register("AutoToggle", typeof(bool), typeof(SiCToggleButton), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Identifiziert das StylePattern Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            StylePatternProperty = DependencyProperty.Register("StylePattern", typeof(SiEStylePatternToggleButton), typeof(SiCToggleButton), new FrameworkPropertyMetadata(SiEStylePatternToggleButton.Default));

        /// <summary>
        /// Identifiziert das ContentGeometry Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            ContentGeometryProperty = DependencyProperty.Register("ContentGeometry", typeof(Geometry), typeof(SiCToggleButton));

        /// <summary>
        /// Identifiziert das ContentGeometryWidthProperty Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            ContentGeometryWidthProperty = DependencyProperty.Register("ContentGeometryWidth", typeof(double), typeof(SiCToggleButton), new FrameworkPropertyMetadata(15.00d));

        /// <summary>
        /// Identifiziert das ContentGeometryHeight Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            ContentGeometryHeightProperty = DependencyProperty.Register("ContentGeometryHeight", typeof(double), typeof(SiCToggleButton), new FrameworkPropertyMetadata(15.00d));

        /// <summary>
        /// Identifiziert das ContentText Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            ContentTextProperty = DependencyProperty.Register("ContentText", typeof(string), typeof(SiCToggleButton));

        /// <summary>
        /// Identifiziert das CheckedContent Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CheckedContentProperty = DependencyProperty.Register("CheckedContent", typeof(object), typeof(SiCToggleButton));

        /// <summary>
        /// Identifiziert das CheckedContentGeometry Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CheckedContentGeometryProperty = DependencyProperty.Register("CheckedContentGeometry", typeof(Geometry), typeof(SiCToggleButton));

        /// <summary>
        /// Identifiziert das CheckedContentGeometryWidth Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CheckedContentGeometryWidthProperty = DependencyProperty.Register("CheckedContentGeometryWidth", typeof(double), typeof(SiCToggleButton), new FrameworkPropertyMetadata(15.00d));

        /// <summary>
        /// Identifiziert das CheckedContentGeometryHeight Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CheckedContentGeometryHeightProperty = DependencyProperty.Register("CheckedContentGeometryHeight", typeof(double), typeof(SiCToggleButton), new FrameworkPropertyMetadata(15.00d));

        /// <summary>
        /// Identifiziert das CheckedContentText Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CheckedContentTextProperty = DependencyProperty.Register("CheckedContentText", typeof(string), typeof(SiCToggleButton));

        /// <summary>
        /// Identifiziert das CheckedContentAsContent Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CheckedContentAsContentProperty = DependencyProperty.Register("CheckedContentAsContent", typeof(bool), typeof(SiCToggleButton), new FrameworkPropertyMetadata(false));
        #endregion

        #region Properties

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, mit dem der komplette Inhalt des Controls ausgeblendet werden kann.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, mit dem der komplette Inhalt des Controls ausgeblendet werden kann.")]
        public bool IsContentHidden
        {
            get { return (bool)GetValue(IsContentHiddenProperty); }
            set { SetValue(IsContentHiddenProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, mit der festgelegt werden kann, ob der ContentText innerhalb des Buttons oder außerhalb dargestellt wird. 
        /// <para>Wenn dieser außerhalb dargestellt wird, kann man trotzdem noch auf den Text klicken und den Button damit betätigen.</para>
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, mit der festgelegt werden kann, ob der ContentText innerhalb des Buttons oder außerhalb dargestellt wird.  Wenn dieser außerhalb dargestellt wird, kann man trotzdem noch auf den Text klicken und den Button damit betätigen.")]
        public bool IsContentTextOutside
        {
            get { return (bool)GetValue(IsContentTextOutsideProperty); }
            set { SetValue(IsContentTextOutsideProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, mit der festgelegt werden kann, ob der ContentText, sollte dieser außerhalb dargestellt werden, auf HitTests reagiert oder nicht.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der ContentText, sollte dieser außerhalb dargestellt werden, auf HitTests reagiert oder nicht.")]
        public bool IsOutsideContentHitTestVisible
        {
            get { return (bool)GetValue(IsOutsideContentHitTestVisibleProperty); }
            set { SetValue(IsOutsideContentHitTestVisibleProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.")]
        public bool IsContentQuadratic
        {
            get { return (bool)GetValue(IsContentQuadraticProperty); }
            set { SetValue(IsContentQuadraticProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der die Toggle-Funktionalität sperrt (False) oder nicht (True)>. 
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der die Toggle-Funktionalität sperrt (False) oder nicht (True)>.")]
        public bool AutoToggle
        {
            get { return (bool)GetValue(AutoToggleProperty); }
            set { SetValue(AutoToggleProperty, value); }
        }

        /// <summary>
        /// Bitte schauen Sie auch unter SiEStylePatternToggleButton.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt das visuelle Pattern welches dieser ToggleButton annehmen soll.")]
        public SiEStylePatternToggleButton StylePattern
        {
            get { return (SiEStylePatternToggleButton)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll.
        /// <para>Diese Geometry wird nur angezeigt wenn die Property Content leer ist.</para>
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property Content leer ist.")]
        public Geometry ContentGeometry
        {
            get { return (Geometry)GetValue(ContentGeometryProperty); }
            set { SetValue(ContentGeometryProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die entsprechende Breite für die ContentGeometry.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt die entsprechende Breite für die ContentGeometry.")]
        public double ContentGeometryWidth
        {
            get { return (double)GetValue(ContentGeometryWidthProperty); }
            set { SetValue(ContentGeometryWidthProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die entsprechende Höhe für die ContentGeometry.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt die entsprechende Höhe für die ContentGeometry.")]
        public double ContentGeometryHeight
        {
            get { return (double)GetValue(ContentGeometryHeightProperty); }
            set { SetValue(ContentGeometryHeightProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Text, der neben der ContentGeometry dargestellt werden soll. 
        /// <para>Diese Geometry wird nur angezeigt wenn die Property Content leer ist. </para>
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Text, der neben der ContentGeometry dargestellt werden soll.  Diese Geometry wird nur angezeigt wenn die Property Content leer ist. ")]
        public string ContentText
        {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den visuellen Inhalt der angezeigt werden soll, wenn der SiCToggleButton gecheckt ist. 
        /// <para>Wenn der SiCToggleButton nicht gecheckt (unchecked) ist, dann wird der Inhalt aus der Property Content angezeigt.</para>
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den visuellen Inhalt der angezeigt werden soll, wenn der SiCToggleButton gecheckt ist. Wenn der SiCToggleButton nicht gecheckt (unchecked) ist, dann wird der Inhalt aus der Property Content angezeigt.")]
        public object CheckedContent
        {
            get { return GetValue(CheckedContentProperty); }
            set { SetValue(CheckedContentProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. 
        /// <para>Diese Geometry wird nur angezeigt wenn die Property CheckedContent leer ist.</para>
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property CheckedContent leer ist.")]
        public Geometry CheckedContentGeometry
        {
            get { return (Geometry)GetValue(CheckedContentGeometryProperty); }
            set { SetValue(CheckedContentGeometryProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die entsprechende Breite für die CheckedContentGeometry.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt die entsprechende Breite für die CheckedContentGeometry.")]
        public double CheckedContentGeometryWidth
        {
            get { return (double)GetValue(CheckedContentGeometryWidthProperty); }
            set { SetValue(CheckedContentGeometryWidthProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die entsprechende Höhe für die CheckedContentGeometry.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt die entsprechende Höhe für die CheckedContentGeometry.")]
        public double CheckedContentGeometryHeight
        {
            get { return (double)GetValue(CheckedContentGeometryHeightProperty); }
            set { SetValue(CheckedContentGeometryHeightProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Text, der neben der CheckedContentGeometry dargestellt werden soll. 
        /// <para>Diese Geometry wird nur angezeigt wenn die Property CheckedContent leer ist. </para>
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Text, der neben der CheckedContentGeometry dargestellt werden soll.  Diese Geometry wird nur angezeigt wenn die Property CheckedContent leer ist. ")]
        public string CheckedContentText
        {
            get { return (string)GetValue(CheckedContentTextProperty); }
            set { SetValue(CheckedContentTextProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der CheckedContent mit dem Content gleich gesetzt wird.
        /// <para>Default ist false.</para>
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der CheckedContent mit dem Content gleich gesetzt wird. Default ist false.")]
        public bool CheckedContentAsContent
        {
            get { return (bool)GetValue(CheckedContentAsContentProperty); }
            set { SetValue(CheckedContentAsContentProperty, value); }
        }
        #endregion

        #region OverrideMetadata
        static SiCToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCToggleButton), new FrameworkPropertyMetadata(typeof(SiCToggleButton)));
        }
        #endregion

        #region protected Methoden

        /// <summary>
        /// Diese Methode ist auch bereits im übergeordneten Control ToggleButton zu finden.
        /// <para>Die von mir vorgenommene Änderung hat zum Ziel, dass das ToggleButton Control auf Wunsch auch ganz "normal" als Button funktionieren kann
        /// und erst, wenn die Property AutoToggle auf true gesetzt wird, dann in den Zustand eines ToggleButtons gerät.</para>
        /// </summary>
        protected override void OnToggle()
        {
            if (AutoToggle)
            { base.OnToggle(); }
        }
        #endregion
    }
}
