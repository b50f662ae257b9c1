/*
 * Builds the cell content of a DataGrid action column as one button flanked by vertical
 * separators. GenerateActionControl creates a fresh DockPanel on each call: a left separator, a
 * right separator whose visibility follows the column's HasAdditionalActionOnTheRight or its
 * binding, and a stretched SiCButton that fills the remaining width. Each value the button shows
 * comes either from a binding set on the base column, used when present, or from the matching
 * column property through SiCDataGridHelper.SyncColumnProperty. Display and editing both get a
 * newly built control of the same shape.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

using FenraNo.Converter;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Eine Button-Column, die in DataGrid benützt werden kann.
    /// </summary>
    public class SiCDataGridButtonColumn : SiCDataGridActionColumn
    {
        #region Member

        /// <summary>
        /// Wert von StylePattern.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty;

        #region Getter/Setter

        /// <summary>
        /// Gets or Sets the <see cref="SiEStylePatternButton"/> of the <see cref="SiCButton"/> that will be generated.
        /// </summary>
        [Description("Gibt zurück oder setzt das visuelle Pattern welches dieser SiCButton annehmen soll.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public SiEStylePatternButton StylePattern
        {
            get { return (SiEStylePatternButton)this.GetValue(StylePatternProperty); }
            set { this.SetValue(StylePatternProperty, value); }
        }

        #endregion Getter/Setter

        #endregion Member

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCDataGridButtonColumn"/> class.
        /// </summary>
        public SiCDataGridButtonColumn()
        {
        }

        /// <summary>
        /// Registered in the static constructor so the identifier is assigned once per type; the
        /// default SiEStylePatternButton.Default is what each generated button receives through
        /// SyncColumnProperty when nothing else is set.
        /// </summary>
        static SiCDataGridButtonColumn()
        {
            StylePatternProperty = DependencyProperty.Register("StylePattern", typeof(SiEStylePatternButton), typeof(SiCDataGridButtonColumn), new FrameworkPropertyMetadata(SiEStylePatternButton.Default));
        }

        #endregion Ctor

        #region Methoden

        /// <summary>
        /// Generiert das Steuerelement, welches die Action-Spalte benutzt.
        /// </summary>
        private FrameworkElement GenerateActionControl()
        {
            // Child order matters: LastChildFill stays at its default true, so the button, added
            // last, fills the space between the two separators regardless of its own Dock value.
            DockPanel main = new DockPanel();

            // common-setup
            if (IsVisibleBinding != null)
            {
                // Applied to the whole panel, so hiding the action hides the separators too;
                // without a binding the panel keeps its default visibility.
                SiCDataGridHelper.ApplyBinding(main, VisibilityProperty, IsVisibleBinding);
            }

            // Ties the panel height to the ActualHeight of the nearest SiCDataGridRow ancestor, so
            // the button and separators span the row height as it changes.
            Binding tmpDynamicHeightBinding = new Binding("ActualHeight");
            tmpDynamicHeightBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(SiCDataGridRow), 1);
            SiCDataGridHelper.ApplyBinding(main, FrameworkElement.HeightProperty, tmpDynamicHeightBinding);

            // Left separator
            SiCSeparator leftSeparator = new SiCSeparator();
            leftSeparator.CurrentOrientation = Orientation.Vertical;
            leftSeparator.SetValue(DockPanel.DockProperty, Dock.Left);
            main.Children.Add(leftSeparator);

            // Right separator
            SiCSeparator rightSeparator = new SiCSeparator();

            // A supplied binding goes straight onto Visibility, so it must yield a value
            // Visibility accepts; otherwise the fallback binds to the column's own
            // HasAdditionalActionOnTheRight.
            if (this.HasAdditionalActionOnTheRightBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(rightSeparator, SiCButton.VisibilityProperty, this.HasAdditionalActionOnTheRightBinding);
            }

            else
            {
                // The column is not part of the visual tree, so it is named as Source explicitly;
                // the bool then passes through SiCUniversalVisibilityConverterExtension in
                // BoolToVisibilityInverter mode with Collapsed as parameter.
                Binding tmpVisibilityBinding = new Binding(nameof(this.HasAdditionalActionOnTheRight));
                tmpVisibilityBinding.Mode = BindingMode.OneWay;
                tmpVisibilityBinding.Source = this;
                tmpVisibilityBinding.Converter = new SiCUniversalVisibilityConverterExtension(VisibilityConverterMode.BoolToVisibilityInverter);
                tmpVisibilityBinding.ConverterParameter = Visibility.Collapsed;
								SiCDataGridHelper.ApplyBinding(rightSeparator, VisibilityProperty, tmpVisibilityBinding);
            }

						rightSeparator.CurrentOrientation = Orientation.Vertical;
            rightSeparator.SetValue(DockPanel.DockProperty, Dock.Right);
            
						main.Children.Add(rightSeparator);

            // Action-Button setup
            SiCButton actionButton = new SiCButton();
            actionButton.IsContentQuadratic = false;
            actionButton.HorizontalAlignment = HorizontalAlignment.Stretch;
            actionButton.VerticalAlignment = VerticalAlignment.Stretch;
            actionButton.SetValue(SiCFrameworkElementService.PreventVisualEnabledStackingProperty, true);

            // Command and parameter come only from bindings; with neither set, the button carries
            // no command.
            if (CommandBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(actionButton, ButtonBase.CommandProperty, CommandBinding);
            }

            if (CommandParameterBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(actionButton, ButtonBase.CommandParameterProperty, CommandParameterBinding);
            }

            // overriding ContentGeometry-Property with Binding...
            if (ContentGeometryBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(actionButton, SiCButton.ContentGeometryProperty, ContentGeometryBinding);
            }

            // normally we should directly derive this actionButton from the actionColumn via Binding...
            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, actionButton, SiCButton.ContentGeometryProperty, ContentGeometryProperty);
            }

            // StylePattern has no binding alternative and is always taken from the column's
            // StylePattern.
            SiCDataGridHelper.SyncColumnProperty(this, actionButton, SiCButton.StylePatternProperty, StylePatternProperty);

            // The path is "Foreground", read one-way from the nearest DataGridCell, so the
            // button's foreground tracks the cell's foreground whenever it changes.
            Binding actionButtonBinding = new Binding(TextElement.ForegroundProperty.Name);
            actionButtonBinding.Mode = BindingMode.OneWay;
            actionButtonBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridCell), 1);
            SiCDataGridHelper.ApplyBinding(actionButton, Control.ForegroundProperty, actionButtonBinding);

            // Tooltip-Setup
            SiCToolTip toolTip = new SiCToolTip();
            // Each generated control gets its own tooltip; its Content is bound or synced below
            // once the button has been added.
            actionButton.ToolTip = toolTip;
            actionButton.SetValue(DockPanel.DockProperty, Dock.Left);

            main.Children.Add(actionButton);

            // DescriptionBinding takes precedence; without it the tooltip shows the column's
            // Description.
            if (DescriptionBinding != null)
            {
                SiCDataGridHelper.ApplyBinding(toolTip, ContentControl.ContentProperty, DescriptionBinding);
            }

            else
            {
                SiCDataGridHelper.SyncColumnProperty(this, toolTip, ContentControl.ContentProperty, DescriptionProperty);
            }

            return main;
        }

        /// <summary>
        /// Erzeugt den Inhalt der Zelle wenn die Zelle null ist.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // Builds a new control on every call; cell and dataItem are not used, so per-row data
            // reaches the button only through the bindings, which resolve against the DataContext
            // the cell provides.
            return this.GenerateActionControl();
        }

        /// <summary>
        /// Erzeugt den Inhalt der Zelle wenn die Zelle bereits einen Inhalt hat
        /// und in den Editiermodus wechselt.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // Returns the same kind of control as GenerateElement, so switching a cell into edit
            // mode keeps showing the action button.
            return this.GenerateActionControl();
        }
        #endregion Methoden
    }
}
