/*
 * Builds the cell content for a DataGrid column: a DockPanel with a vertical separator on each
 * side and a SiCToggleButton filling the rest. For the button's command, command parameter, icons,
 * checked state and tooltip, GenerateActionControl uses the column's Binding property when it is
 * set. For icons and tooltip it otherwise falls back to syncing the matching column dependency
 * property. Display and editing both get a freshly built copy of the same control. The column is
 * coerced to read-only when the IsChecked or CheckedContentGeometry binding is one-way.
 */
using FenraNo.Converter;
using FenraNo.Extensions;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Integrates a SiCToggleButton in a DataGridColumn.
    /// </summary>
    public class SiCDataGridToggleButtonColumn : SiCDataGridActionColumn
    {
        public const string PropIsChecked = "IsChecked";
        public const string PropCheckedContentGeometry = "CheckedContentGeometry";

        /// <summary>
        /// Property names passed to NotifyPropertyChanged when the plain CLR binding properties
        /// below are replaced.
        /// </summary>
        public const string PropIsCheckedBinding = "IsCheckedBinding";
        public const string PropCheckedContentGeometryBinding = "CheckedContentGeometryBinding";

        /// <summary>
        /// Backing fields for binding properties that are ordinary CLR properties, not dependency
        /// properties, so change notification goes through the virtual On…Changed hooks instead of
        /// metadata callbacks.
        /// </summary>
        private BindingBase _isCheckedBinding;
        private BindingBase _checkedContentGeometryBinding;

        #region Dependency properties

        public static readonly DependencyProperty StylePatternProperty;
        public static readonly DependencyProperty CheckedContentGeometryProperty;

        /// <summary>
        /// Gibt zurück oder setzt das visuelle Pattern welches dieser SiCButton annehmen soll.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt das visuelle Pattern welches dieser SiCButton annehmen soll.")]
        public SiEStylePatternToggleButton StylePattern
        {
            get { return (SiEStylePatternToggleButton)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }
        #endregion

        #region Properties

        public virtual BindingBase IsCheckedBinding
        {
            get { return _isCheckedBinding; }
            // Compares by reference; assigning the same BindingBase instance again raises no
            // notification, while a different instance with equal settings does.
            set
            {
                if (_isCheckedBinding != value)
                {
                    BindingBase oldValue = _isCheckedBinding;
                    _isCheckedBinding = value;
                    OnIsCheckedBindingChanged(oldValue, _isCheckedBinding);
                }
            }
        }

        public virtual BindingBase CheckedContentGeometryBinding
        {
            get { return _checkedContentGeometryBinding; }
            set
            {
                if (_checkedContentGeometryBinding != value)
                {
                    BindingBase oldValue = _checkedContentGeometryBinding;
                    _checkedContentGeometryBinding = value;
                    OnCheckedContentGeometryBindingChanged(oldValue, _checkedContentGeometryBinding);
                }
            }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property Content leer ist. Wird von CheckedContentGeometryBinding überschrieben.")]
        public Geometry CheckedContentGeometry
        {
            get { return (Geometry)GetValue(CheckedContentGeometryProperty); }
            set { SetValue(CheckedContentGeometryProperty, value); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCDataGridToggleButtonColumn" /> class.
        /// </summary>
        public SiCDataGridToggleButtonColumn() : base()
        {

        }
        #endregion

        #region Static-Constructor
        /// <summary>
        /// Registers the dependency properties once per type; StylePattern defaults to
        /// SiEStylePatternToggleButton.Default, and CheckedContentGeometry has no default metadata,
        /// so it starts as null.
        /// </summary>
        static SiCDataGridToggleButtonColumn()
        {
            StylePatternProperty = DependencyProperty.Register(nameof(StylePattern), typeof(SiEStylePatternToggleButton), typeof(SiCDataGridToggleButtonColumn), new FrameworkPropertyMetadata(SiEStylePatternToggleButton.Default));
            CheckedContentGeometryProperty = DependencyProperty.Register(PropCheckedContentGeometry, typeof(Geometry), typeof(SiCDataGridToggleButtonColumn));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Called for every generated cell, so each cell gets its own element tree; the bindings
        /// set here resolve against the cell's data context or the column itself.
        /// </summary>
        private FrameworkElement GenerateActionControl()
        {
            DockPanel dock = new DockPanel()
            {
            };

            #region DockPanel-Visibility
            // Without IsVisibleBinding the panel's Visibility is left at its default, so the cell
            // content is always shown.
            if (IsVisibleBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(dock, UIElement.VisibilityProperty, IsVisibleBinding);
            }
            // Binds the panel's Height to the ActualHeight of the nearest SiCDataGridRow ancestor,
            // so the separators and button stretch over the full row height instead of sizing to
            // content.
            Binding doccHeightBinding = new Binding(nameof(FrameworkElement.ActualHeight))
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(SiCDataGridRow), 1)
            };

            SiCDataGridHelper.ApplyBinding(dock, FrameworkElement.HeightProperty, doccHeightBinding);
            #endregion

            #region Separator
            // Added before the button so that DockPanel reserves the left edge for it first;
            // DockPanel lays out children in insertion order.
            SiCSeparator spLeft = new SiCSeparator()
            {
                CurrentOrientation = Orientation.Vertical
            };
            spLeft.SetValue(DockPanel.DockProperty, Dock.Left);
            dock.Children.Add(spLeft);
            #endregion

            #region Separator2
            SiCSeparator spRight = new SiCSeparator();

            // An explicit row-level binding wins; otherwise visibility follows the column-wide
            // HasAdditionalActionOnTheRight value.
            if (HasAdditionalActionOnTheRightBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(spRight, UIElement.VisibilityProperty, HasAdditionalActionOnTheRightBinding);
            }
            else
            {
                // Source = this makes the binding read the column object rather than the row's
                // data item; the converter runs in BoolToVisibilityInverter mode with
                // Visibility.Collapsed as parameter.
                Binding spRightVisibilityBinding = new Binding(nameof(HasAdditionalActionOnTheRight))
                {
                    Mode = BindingMode.OneWay,
                    Source = this,
                    Converter = new SiCUniversalVisibilityConverterExtension(VisibilityConverterMode.BoolToVisibilityInverter),
                    ConverterParameter = Visibility.Collapsed
                };

                SiCDataGridHelper.ApplyBinding(spRight, UIElement.VisibilityProperty, spRightVisibilityBinding);
            }

            spRight.CurrentOrientation = Orientation.Vertical;
            spRight.SetValue(DockPanel.DockProperty, Dock.Right);
            dock.Children.Add(spRight);
            #endregion

            #region Actual-Button
            // CheckedContentAsContent false and IsContentQuadratic false, with Stretch alignment,
            // let the button take the width left between the separators.
            SiCToggleButton button = new SiCToggleButton()
            {
                CheckedContentAsContent = false,
                IsContentQuadratic = false,
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            // Ohne diese Property werden bei Farbcodierung bis zu 4 Farben übereinander gestackt.
            button.SetValue(SiCFrameworkElementService.PreventVisualEnabledStackingProperty, true);

            if (CommandBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(button, ButtonBase.CommandProperty, CommandBinding);
            }

            if (CommandParameterBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(button, ButtonBase.CommandParameterProperty, CommandParameterBinding);
            }

            // Each optional visual uses the same rule: a per-row binding if one is set, otherwise
            // the column's own dependency property value through SyncColumnProperty.
            if (ContentGeometryBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(button, SiCToggleButton.ContentGeometryProperty, ContentGeometryBinding);
            }
            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, button, SiCToggleButton.ContentGeometryProperty, ContentGeometryProperty);
            }

            if (CheckedContentGeometryBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(button, SiCToggleButton.CheckedContentGeometryProperty, CheckedContentGeometryBinding);
            }
            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, button, SiCToggleButton.CheckedContentGeometryProperty, CheckedContentGeometryProperty);
            }

            // With no IsCheckedBinding the checked state is not bound to anything, so it only
            // changes through user clicks on that cell instance.
            if (IsCheckedBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(button, ToggleButton.IsCheckedProperty, IsCheckedBinding);
            }

            // StylePattern has no binding variant; every button takes the column's pattern.
            SiCDataGridHelper.SyncColumnProperty(this, button, SiCToggleButton.StylePatternProperty, StylePatternProperty);

            #region GET Foreground from Cell
            // Takes Foreground from the nearest DataGridCell ancestor, so cell-level foreground
            // changes, for example from selection styles, also recolor the button.
            Binding foregroundBinding = new Binding(nameof(Control.Foreground))
            {
                Mode = BindingMode.OneWay,
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridCell), 1)
            };

            SiCDataGridHelper.ApplyBinding(button, Control.ForegroundProperty, foregroundBinding);
            #endregion

            #region Tooltip
            // A new tooltip is built per button; its content comes from DescriptionBinding or,
            // failing that, the column's Description property.
            SiCToolTip toolTip = new SiCToolTip();

            if (DescriptionBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(toolTip, ContentControl.ContentProperty, DescriptionBinding);
            }
            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, toolTip, ContentControl.ContentProperty, DescriptionProperty);
            }

            button.ToolTip = toolTip;
            #endregion

            // The button is the last child, and DockPanel's default LastChildFill makes it fill
            // the space left after both separators, whatever its Dock value.
            button.SetValue(DockPanel.DockProperty, Dock.Left);
            dock.Children.Add(button);
            #endregion

            return dock;
        }

        /// <summary>
        /// A one-way binding on either IsChecked or CheckedContentGeometry forces the column to
        /// read-only, whatever baseValue is; only when neither is one-way does the base class
        /// decide. Null bindings are passed to IsOneWay as they are.
        /// </summary>
        protected override bool OnCoerceIsReadOnly(bool baseValue)
        {
            if (SiCDataGridHelper.IsOneWay(_isCheckedBinding))
            {
                return true;
            }

            if (SiCDataGridHelper.IsOneWay(_checkedContentGeometryBinding))
            {
                return true;
            }

            return base.OnCoerceIsReadOnly(baseValue);
        }

        /// <summary>
        /// Display and editing use the same layout, so switching a cell into edit mode replaces it
        /// with an identical, newly built control.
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
        /// Only raises the name-based notification; it does not rebuild cells that are already
        /// generated.
        /// </summary>
        protected virtual void OnIsCheckedBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            NotifyPropertyChanged(PropIsCheckedBinding);
        }

        protected virtual void OnCheckedContentGeometryBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            NotifyPropertyChanged(PropCheckedContentGeometryBinding);
        }
        #endregion
    }
}
