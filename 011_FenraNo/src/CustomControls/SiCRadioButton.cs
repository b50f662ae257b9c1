using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FenraNo.CustomControls;

namespace FenraNo.CustomControls
{
    public class SiCRadioButton : System.Windows.Controls.RadioButton
    {
        #region DependencyProperties

        /// <summary>
        /// Das visuelle Pattern.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty = DependencyProperty.Register
            ("StylePattern", typeof(SiEStylePatternRadioButton), typeof(SiCRadioButton),
             new FrameworkPropertyMetadata(SiEStylePatternRadioButton.Default));


        /// <summary>
        /// Legt fest, ob der ContentText innerhalb oder außerhalb des Radiobuttons dargestellt werden soll. Außerhalb ist der ContentText
        /// trotzdem interaktiv.
        /// </summary>
        public static readonly DependencyProperty IsContentTextOutsideProperty = DependencyProperty.Register
            ("IsContentTextOutside", typeof(bool), typeof(SiCRadioButton),
             new FrameworkPropertyMetadata(false));


        /// <summary>
        /// Gibt einen Wert an, ob der ContentText auf HitTests reagiert (true) oder nicht (false).
        /// </summary>
        public static readonly DependencyProperty IsOutsideContentHitTestVisibleProperty = DependencyProperty.Register
            ("IsOutsideContentHitTestVisible", typeof(bool), typeof(SiCRadioButton),
             new FrameworkPropertyMetadata(true));


        /// <summary>
        /// Legt fest, ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.
        /// </summary>
        public static readonly DependencyProperty IsContentQuadraticProperty = DependencyProperty.Register
            ("IsContentQuadratic", typeof(bool), typeof(SiCRadioButton),
             new FrameworkPropertyMetadata(false));


        /// <summary>
        /// Ein Text der neben der ContentGeometry angezeigt wird.  Diese Geometry wird nur angezeigt wenn die Property Content
        /// leer ist.
        /// </summary>
        public static readonly DependencyProperty ContentTextProperty = DependencyProperty.Register
            ("ContentText", typeof(string), typeof(SiCRadioButton));


        /// <summary>
        /// Ein Text der neben der CheckedContentGeometry angezeigt wird.  Diese Geometry wird nur angezeigt wenn die Property CheckedContent
        /// leer ist.
        /// </summary>
        public static readonly DependencyProperty CheckedContentTextProperty = DependencyProperty.Register
            ("CheckedContentText", typeof(string), typeof(SiCRadioButton));


        /// <summary>
        /// Ein Wert der angibt, ob die Toggle-Eigenschaft aktiv ist (true) oder nicht (false).
        /// </summary>
        public static readonly DependencyProperty AutoToggleProperty = DependencyProperty.Register
            ("AutoToggle", typeof(bool), typeof(SiCRadioButton), new FrameworkPropertyMetadata(true));


        /// <summary>
        /// Der visuelle Inhalt der angezeigt werden soll, wenn der SiCToggleButton gecheckt ist. Wenn der SiCToggleButton nicht
        /// gecheckt (unchecked) ist, dann wird der Inhalt, der in der Property Content steht, angezeigt.
        /// </summary>
        public static readonly DependencyProperty CheckedContentProperty = DependencyProperty.Register
            ("CheckedContent", typeof(object), typeof(SiCRadioButton));


        /// <summary>
        /// Gibt an, ob der CheckedContent auf den gleichen Inhalt, wie er in dem Content steht, gezeichnet werden soll.
        /// Defaultwert dabei ist true.
        /// </summary>
        public static readonly DependencyProperty CheckedContentAsContentProperty = DependencyProperty.Register
            ("CheckedContentAsContent", typeof(bool), typeof(SiCRadioButton),
             new FrameworkPropertyMetadata(true));

        #endregion

        #region Properties

        /// <summary>
        /// Das visuelle Pattern.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt das visuelle Pattern welches dieser RadioButton annehmen soll.")]
        [System.ComponentModel.Browsable(true)]
        public SiEStylePatternRadioButton StylePattern
        {
            get { return (SiEStylePatternRadioButton) GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }


        /// <summary>
        /// Legt fest, ob der ContentText innerhalb oder außerhalb des Radiobuttons dargestellt werden soll. Außerhalb ist der ContentText
        /// trotzdem interaktiv.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, mit der festgelegt werden kann, ob der ContentText innerhalb des Buttons oder außerhalb dargestellt wird.  Wenn dieser außerhalb dargestellt wird, kann man trotzdem noch auf den Text klicken und den Button damit betätigen.")]
        [System.ComponentModel.Browsable(true)]
        public bool IsContentTextOutside
        {
            get { return (bool) GetValue(IsContentTextOutsideProperty); }
            set { SetValue(IsContentTextOutsideProperty, value); }
        }


        /// <summary>
        /// Ein Wert der angibt, ob der Content auf HitTests reagiert (true) oder nicht (false).
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der ContentText, sollte dieser außerhalb dargestellt werden, auf HitTests reagiert oder nicht.")]
        [System.ComponentModel.Browsable(true)]
        public bool IsOutsideContentHitTestVisible
        {
            get { return (bool) GetValue(IsOutsideContentHitTestVisibleProperty); }
            set { SetValue(IsOutsideContentHitTestVisibleProperty, value); }
        }


        /// <summary>
        /// Legt fest, ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der Content-Bereich quadratisch angezeigt werden soll oder nicht.")]
        public bool IsContentQuadratic
        {
            get { return (bool)GetValue(IsContentQuadraticProperty); }
            set { SetValue(IsContentQuadraticProperty, value); }
        }


        /// <summary>
        /// Ein Text der neben der ContentGeometry angezeigt wird.  Diese Geometry wird nur angezeigt wenn die Property Content
        /// leer ist.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Text, der neben der ContentGeometry dargestellt werden soll.  Diese Geometry wird nur angezeigt wenn die Property Content leer ist. ")]
        public string ContentText
        {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }


        /// <summary>
        /// Ein Text der neben der CheckedContentGeometry angezeigt wird.  Diese Geometry wird nur angezeigt wenn die Property CheckedContent
        /// leer ist.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Text, der neben der CheckedContentGeometry dargestellt werden soll.  Diese Geometry wird nur angezeigt wenn die Property CheckedContent leer ist. ")]
        public string CheckedContentText
        {
            get { return (string)GetValue(CheckedContentTextProperty); }
            set { SetValue(CheckedContentTextProperty, value); }
        }


        /// <summary>
        /// Ein Wert der angibt, ob die Toggle-Eigenschaft aktiv ist (true) oder nicht (false).
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der die Toggle-Funktionalität sperrt (False) oder nicht (True)>.")]
        [System.ComponentModel.Browsable(true)]
        public bool AutoToggle
        {
            get { return (bool)GetValue(AutoToggleProperty); }
            set { SetValue(AutoToggleProperty, value); }
        }


        /// <summary>
        /// Der visuelle Inhalt der angezeigt werden soll, wenn der SiCToggleButton gecheckt ist. Wenn der SiCToggleButton nicht
        /// gecheckt (unchecked) ist, dann wird der Inhalt, der in der Property Content steht, angezeigt.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt den visuellen Inhalt der angezeigt werden soll, wenn der SiCToggleButton gecheckt ist. Wenn der SiCToggleButton nicht gecheckt (unchecked) ist, dann wird der Inhalt aus der Property Content angezeigt.")]
        public object CheckedContent
        {
            get { return (object)GetValue(CheckedContentProperty);}
            set { SetValue(CheckedContentProperty, value);}
        }


        /// <summary>
        /// Gibt an, ob der CheckedContent auf den gleichen Inhalt, wie er in dem Content steht, gezeichnet werden soll.
        /// Defaultwert dabei ist true.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, mit dem festgelegt werden kann, ob der CheckedContent mit dem Content gleich gesetzt wird. Default ist true.")]
        public bool CheckedContentAsContent
        {
            get { return (bool) GetValue(CheckedContentAsContentProperty);}
            set { SetValue(CheckedContentAsContentProperty, value); }
        }

        #endregion


        #region Constructors

        static SiCRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCRadioButton),
                                                     new FrameworkPropertyMetadata(typeof(SiCRadioButton)));
        }


        protected override void OnToggle()
        {
            if (AutoToggle)
            {
                base.OnToggle();
            }
        }

        #endregion
    }
}
