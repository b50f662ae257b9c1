using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace FenraNo.CustomControls
{
    public class SiCResizableContentControl : System.Windows.Controls.ContentControl
    {
        #region Fields

        private FenraNo.Adorners.SiCResizeAdorner _adorner;

        #endregion

        #region DependencyProperties

        /// <summary>
        /// Legt fest, an welchen horizontalen Kanten dieses Element in der Größe geändert werden kann.
        /// </summary>
        public static readonly DependencyProperty HorizontalResizeModesProperty = DependencyProperty.Register
            ("HorizontalResizeModes", typeof (SiEHorizontalResizeModes), typeof (SiCResizableContentControl),
             new FrameworkPropertyMetadata(SiEHorizontalResizeModes.Right));


        /// <summary>
        /// Legt fest, an welchen vertikalen Kanten dieses Element in der Größe geändert werden kann.
        /// </summary>
        public static readonly DependencyProperty VerticalResizeModesProperty = DependencyProperty.Register
            ("VerticalResizeModes", typeof (SiEVerticalResizeModes), typeof (SiCResizableContentControl),
             new FrameworkPropertyMetadata(SiEVerticalResizeModes.Bottom));


        /// <summary>
        /// Legt fest, an welchen Ecken dieses Element in der Größe geändert werden kann.
        /// </summary>
        public static readonly DependencyProperty DiagonalResizeModesProperty = DependencyProperty.Register
            ("DiagonalResizeModes", typeof (SiEDiagonalResizeModes), typeof (SiCResizableContentControl),
             new FrameworkPropertyMetadata(SiEDiagonalResizeModes.BottomRight));

        #endregion

        #region Properties

        /// <summary>
        /// Legt fest, an welchen horizontalen Kanten dieses Element in der Größe geändert werden kann.
        /// </summary>
        [System.ComponentModel.Description("Legt fest, an welchen horizontalen Kanten dieses Element in der Größe geändert werden kann.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        public SiEHorizontalResizeModes HorizontalResizeModes
        {
            get { return (SiEHorizontalResizeModes) GetValue(HorizontalResizeModesProperty); }
            set { SetValue(HorizontalResizeModesProperty, value); }
        }


        /// <summary>
        /// Legt fest, an welchen vertikalen Kanten dieses Element in der Größe geändert werden kann.
        /// </summary>
        [System.ComponentModel.Description("Legt fest, an welchen vertikalen Kanten dieses Element in der Größe geändert werden kann.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        public SiEVerticalResizeModes VerticalResizeModes
        {
            get { return (SiEVerticalResizeModes) GetValue(VerticalResizeModesProperty); }
            set { SetValue(VerticalResizeModesProperty, value); }
        }


        /// <summary>
        /// Legt fest, an welchen Ecken dieses Element in der Größe geändert werden kann.
        /// </summary>
        [System.ComponentModel.Description("Legt fest, an welchen Ecken dieses Element in der Größe geändert werden kann.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        public SiEDiagonalResizeModes DiagonalResizeModes
        {
            get { return (SiEDiagonalResizeModes) GetValue(DiagonalResizeModesProperty); }
            set { SetValue(DiagonalResizeModesProperty, value); }
        }
        #endregion

        #region Events

        /// <summary>
        /// Der Loaded-Event
        /// </summary>
        /// <param name="sender">Der Auslöser.</param>
        /// <param name="e">Die EventArgs</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null)
            {
                _adorner = new FenraNo.Adorners.SiCResizeAdorner(this);
                Binding hResize = new Binding();
                hResize.Source = this;
                hResize.Path = new PropertyPath("HorizontalResizeModes");
                BindingOperations.SetBinding(_adorner, Adorners.SiCResizeAdorner.HorizontalResizeModesProperty, hResize);
                Binding vResize = new Binding();
                vResize.Source = this;
                vResize.Path = new PropertyPath("VerticalResizeModes");
                BindingOperations.SetBinding(_adorner, Adorners.SiCResizeAdorner.VerticalResizeModesProperty, vResize);
                Binding dResize = new Binding();
                dResize.Source = this;
                dResize.Path = new PropertyPath("DiagonalResizeModes");
                BindingOperations.SetBinding(_adorner, Adorners.SiCResizeAdorner.DiagonalResizeModesProperty, dResize);
                layer.Add(_adorner);
            }
        }


        /// <summary>
        /// Der Unloaded-Event
        /// </summary>
        /// <param name="sender">Der Auslöser.</param>
        /// <param name="e">Die EventArgs</param>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_adorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
                if (layer != null)
                {
                    layer.Remove(_adorner);
                }
                _adorner = null;
            }
        }

        #endregion


        #region Constructor

        /// <summary>
        /// Erstellt eine neue Instanz des SiCResizableContentControl.
        /// </summary>
        public SiCResizableContentControl()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion
    }
}
