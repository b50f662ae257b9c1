/*
 * A column whose cells show an icon, either an image or a vector geometry, inside a DockPanel
 * framed by vertical separators, with a tooltip taken from the description. Each display or
 * editing request builds a fresh panel through GenerateActionControl. For the image, the geometry,
 * the tooltip and the right separator's visibility, a per-row binding wins when set; otherwise the
 * column-level property is synced onto the element by SiCDataGridHelper. The panel height follows
 * the enclosing SiCDataGridRow, and the geometry fill follows the cell's Foreground.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using FenraNo.Converter;
namespace FenraNo.CustomControls
{
    public class SiCDataGridIconColumn : SiCDataGridActionColumn
    {
        #region Static Fields

        /// <summary>
        /// These names are used as the dependency property name and as the change-notification
        /// name.
        /// </summary>
        public const string PropContentImageSource = "ContentImageSource";
        public const string PropContentImageSourceBinding = "ContentImageSourceBinding";

        /// <summary>
        /// Registered without metadata, so the default is null.
        /// </summary>
        public static readonly DependencyProperty ContentImageSourceProperty = DependencyProperty.Register(PropContentImageSource, typeof(ImageSource), typeof(SiCDataGridIconColumn));

        #endregion

        #region Fields

        private BindingBase _contentImageSourceBinding;

        #endregion

        #region Properties

        /// <summary>
        /// Per-row image binding. The setter notifies only when the reference actually changes.
        /// </summary>
        public virtual BindingBase ContentImageSourceBinding
        {
            get
            {
                return this._contentImageSourceBinding;
            }

            set
            {
                if (this._contentImageSourceBinding != value)
                {
                    BindingBase oldBinding = this._contentImageSourceBinding;

                    this._contentImageSourceBinding = value;

                    this.OnContentImageSourceBindingChanged(oldBinding, this._contentImageSourceBinding);
                }
            }
        }

        [Description("Gibt zurück oder setzt eine ImageSource, welche als SiCImage für alle Zellen in der jeweiligen Spalte angezeigt werden soll. Diese Geometry wird nur angezeigt wenn die Property ContentGeometry bzw. ContentGeometryBinding leer ist. Wird von ContentImageSourceBinding überschrieben.")]
        [Browsable(true), Category("Evvovik")]
        public ImageSource ContentImageSource
        {
            get { return (ImageSource)GetValue(ContentImageSourceProperty); }
            set { SetValue(ContentImageSourceProperty, value); }
        }

        #endregion

        public SiCDataGridIconColumn()
        {
        }

        static SiCDataGridIconColumn()
        {
        }

        /// <summary>
        /// Builds the panel children in a fixed order that DockPanel layout depends on: left
        /// separator, right separator, image, path. The image gets no Dock value, so it takes the
        /// default Left. The path is added last, so with DockPanel's default LastChildFill it fills
        /// the remaining space.
        /// </summary>
        private FrameworkElement GenerateActionControl()
        {
            var panel = new DockPanel();
            // Without IsVisibleBinding the panel's visibility is left alone and it stays visible.
            if (IsVisibleBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(panel, UIElement.VisibilityProperty, IsVisibleBinding);
            }

            // Binds Height to the ActualHeight of the nearest SiCDataGridRow ancestor. Outside
            // such a row the binding finds no source and Height keeps its default.
            var binding = new Binding(FrameworkElement.ActualHeightProperty.Name);
            binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(SiCDataGridRow), 1);
            SiCDataGridHelper.ApplyBinding(panel, FrameworkElement.HeightProperty, binding);

            // The left separator has no visibility binding, so it is always shown.
            SiCSeparator separatorLeft = new SiCSeparator();
            separatorLeft.CurrentOrientation = Orientation.Vertical;
            separatorLeft.SetValue(DockPanel.DockProperty, Dock.Left);
            panel.Children.Add(separatorLeft);

            SiCSeparator separatorRight = new SiCSeparator();
            if (HasAdditionalActionOnTheRightBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(separatorRight, UIElement.VisibilityProperty, HasAdditionalActionOnTheRightBinding);
            }
            else
            {
                // Source = this makes the binding read HasAdditionalActionOnTheRight from the
                // column object itself, because columns are not in the visual tree and have no
                // DataContext to bind against.
                binding = new Binding(HasAdditionalActionOnTheRightProperty.Name);
                binding.Mode = BindingMode.OneWay;
                binding.Source = this;
                binding.Converter = new SiCUniversalVisibilityConverterExtension(VisibilityConverterMode.BoolToVisibilityInverter);
                binding.ConverterParameter = Visibility.Collapsed;
                SiCDataGridHelper.ApplyBinding(separatorRight, UIElement.VisibilityProperty, binding);
            }
            separatorRight.CurrentOrientation = Orientation.Vertical;
            separatorRight.SetValue(DockPanel.DockProperty, Dock.Right);
            panel.Children.Add(separatorRight);

            SiCImage imageCrop = new SiCImage();
            separatorLeft.SetValue(DockPanel.DockProperty, Dock.Left);
            imageCrop.Stretch = Stretch.Uniform;
            // These names match the TargetName values used by the setters further down.
            imageCrop.Name = "currentImage";
            imageCrop.SetValue(SiCFrameworkElementService.PreventVisualEnabledStackingProperty, true);
            imageCrop.Visibility = Visibility.Visible;
            // A row-level image binding takes precedence; otherwise every row shows the column's
            // ContentImageSource.
            if (ContentImageSourceBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(imageCrop, Image.SourceProperty, ContentImageSourceBinding);
            }
            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, imageCrop, Image.SourceProperty, ContentImageSourceProperty);
            }
            panel.Children.Add(imageCrop);

            Path pathCrop = new Path();
            separatorLeft.SetValue(DockPanel.DockProperty, Dock.Left);
            pathCrop.Stretch = Stretch.Uniform;
            pathCrop.Name = "currentPath";
            pathCrop.UseLayoutRounding = false;
            pathCrop.SnapsToDevicePixels = true;
            // The same precedence applies to geometry: ContentGeometryBinding first, then the
            // column's ContentGeometry.
            if (ContentGeometryBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(pathCrop, Path.DataProperty, ContentGeometryBinding);
            }
            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, pathCrop, Path.DataProperty, ContentGeometryProperty);
            }
            // One-way binding to the nearest DataGridCell's Foreground, so the vector icon is
            // painted in the same color as the cell's text.
            binding = new Binding(TextElement.ForegroundProperty.Name);
            binding.Mode = BindingMode.OneWay;
            binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridCell), 1);
            SiCDataGridHelper.ApplyBinding(pathCrop, Shape.FillProperty, binding);
            panel.Children.Add(pathCrop);

            SiCToolTip tooltip = new SiCToolTip();
            // The tooltip content comes from the per-row DescriptionBinding when set, otherwise
            // from the column's Description.
            if (DescriptionBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(tooltip, ContentControl.ContentProperty, DescriptionBinding);
            }
            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, tooltip, ContentControl.ContentProperty, DescriptionProperty);
            }
            panel.ToolTip = tooltip;

            MultiTrigger multiTrigger = new MultiTrigger();
            Condition condition = new System.Windows.Condition(ContentGeometryProperty, null);
            Condition condition2 = new System.Windows.Condition(ContentImageSourceProperty, null);
            multiTrigger.Conditions.Add(condition);
            multiTrigger.Conditions.Add(condition2);

            Setter setter1 = new Setter(UIElement.VisibilityProperty, Visibility.Visible, imageCrop.Name);
            Setter setter2 = new Setter(UIElement.VisibilityProperty, Visibility.Visible, pathCrop.Name);
            multiTrigger.Setters.Add(setter1);
            multiTrigger.Setters.Add(setter2);
            return panel;
        }

        /// <summary>
        /// Display and editing both get the same freshly built panel, so entering edit mode shows
        /// no different UI.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return GenerateActionControl();
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateActionControl();
        }

        /// <summary>
        /// Raises the change notification under the ContentImageSourceBinding name.
        /// </summary>
        protected virtual void OnContentImageSourceBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            NotifyPropertyChanged(PropContentImageSourceBinding);
        }
    }
}
