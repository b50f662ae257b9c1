using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls
{
    public class SiCResizeChrome : System.Windows.Controls.Control
    {
        #region DependencyProperties

        public static readonly DependencyProperty ElementToResizeProperty = DependencyProperty.Register
            ("ElementToResize", typeof (FrameworkElement), typeof (SiCResizeChrome),
             new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HorizontalResizeModesProperty = DependencyProperty.Register
            ("HorizontalResizeModes", typeof (SiEHorizontalResizeModes), typeof (SiCResizeChrome),
             new FrameworkPropertyMetadata(SiEHorizontalResizeModes.Right));

        public static readonly DependencyProperty VerticalResizeModesProperty = DependencyProperty.Register
            ("VerticalResizeModes", typeof (SiEVerticalResizeModes), typeof (SiCResizeChrome),
             new FrameworkPropertyMetadata(SiEVerticalResizeModes.Bottom));

        public static readonly DependencyProperty DiagonalResizeModesProperty = DependencyProperty.Register
            ("DiagonalResizeModes", typeof (SiEDiagonalResizeModes), typeof (SiCResizeChrome),
             new FrameworkPropertyMetadata(SiEDiagonalResizeModes.BottomRight));

        #endregion

        #region Properties

        /// <summary>
        /// Das FrameworkElement, welches in seiner Größe mit diesem Chrome verändert werden kann.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("MyDescription")]
        [System.ComponentModel.Browsable(true)]
        public FrameworkElement ElementToResize
        {
            get { return (FrameworkElement) GetValue(ElementToResizeProperty); }
            set { SetValue(ElementToResizeProperty, value); }
        }


        /// <summary>
        /// Gibt die Anzeigeart für die einzelnen Seiten und Ecken der Bereich zurück oder legt sie fest.
        /// </summary>
        public SiEHorizontalResizeModes HorizontalResizeModes
        {
            get { return (SiEHorizontalResizeModes) GetValue(HorizontalResizeModesProperty); }
            set { SetValue(HorizontalResizeModesProperty, value); }
        }
        /// <summary>
        /// Gibt die Anzeigeart für die einzelnen Seiten und Ecken der Bereich zurück oder legt sie fest.
        /// </summary>
        public SiEVerticalResizeModes VerticalResizeModes
        {
            get { return (SiEVerticalResizeModes) GetValue(VerticalResizeModesProperty); }
            set { SetValue(VerticalResizeModesProperty, value); }
        }
        /// <summary>
        /// Gibt die Anzeigeart für die einzelnen Seiten und Ecken der Bereich zurück oder legt sie fest.
        /// </summary>
        public SiEDiagonalResizeModes DiagonalResizeModes
        {
            get { return (SiEDiagonalResizeModes) GetValue(DiagonalResizeModesProperty); }
            set { SetValue(DiagonalResizeModesProperty, value); }
        }
        #endregion

        #region Constructor

        static SiCResizeChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCResizeChrome),
                                                     new FrameworkPropertyMetadata(typeof(SiCResizeChrome)));
        }

        #endregion
    }
}
