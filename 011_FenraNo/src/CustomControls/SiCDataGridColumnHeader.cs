/*
 * A column header that carries IsFirstItem and IsLastItem flags, which are set from inside the
 * assembly by SiCDataGridColumnHeadersPresenter. It can also swallow double-clicks on its right
 * resize gripper. When the template supplies a SiCThumb named PART_RightHeaderGripper, a preview
 * double-click handler is attached to it. If this header is the last one and
 * PreventDoubleClickOnLastColumn reads as true on it, the event is marked handled.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using FenraNo.CustomControls.Primitives;

namespace FenraNo.CustomControls
{
    [TemplatePart(Name = TemplatePartNameRightHeaderGripper, Type = typeof(SiCThumb))]
    public class SiCDataGridColumnHeader : DataGridColumnHeader
    {
        #region Static Fields

        private const string TemplatePartNameRightHeaderGripper = "PART_RightHeaderGripper";
        /// <summary>
        /// Holds the gripper found in the current template; it stays null when the template has no
        /// matching SiCThumb part.
        /// </summary>
        private SiCThumb _rightHeaderGripper;
        public static readonly DependencyProperty IsFirstItemProperty =
            DependencyProperty.Register("IsFirstItem", typeof(bool), typeof(SiCDataGridColumnHeader),
                new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsLastItemProperty =
            DependencyProperty.Register("IsLastItem", typeof(bool), typeof(SiCDataGridColumnHeader),
                new FrameworkPropertyMetadata(false));

        #endregion

        #region Properties
        [Description("Gibt einen Wert zurück, der festlegt, ob diese Column die Erste in der Liste ist")]
        [Browsable(true), Category("Evvovik")]
        public bool IsFirstItem
        {
            get { return (bool)GetValue(IsFirstItemProperty); }
            // The internal setter lets the headers presenter maintain the flag, while outside code
            // can only read it or use it in triggers.
            internal set { SetValue(IsFirstItemProperty, value); }
        }

        [Description("Gibt einen Wert zurück, der festlegt, ob diese Column die Letzte in der Liste ist")]
        [Category("Evvovik"), Browsable(true)]
        public bool IsLastItem
        {
            get { return (bool)GetValue(IsLastItemProperty); }
            internal set { SetValue(IsLastItemProperty, value); }
        }
        #endregion

        public SiCDataGridColumnHeader()
        {
        }

        static SiCDataGridColumnHeader()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDataGridColumnHeader), new FrameworkPropertyMetadata(typeof(SiCDataGridColumnHeader)));
        }

        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _rightHeaderGripper = (GetTemplateChild(TemplatePartNameRightHeaderGripper) as SiCThumb);
            if (_rightHeaderGripper != null)
            {
                _rightHeaderGripper.PreviewMouseDoubleClick += HeaderGripper_PreviewMouseDoubleClick;
            }
        }

        private void HeaderGripper_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The value is read on this header rather than on the grid. The bool check treats an
            // unset or non-bool value as false, so double-clicks pass through by default.
            var value = GetValue(SiCDataGrid.PreventDoubleClickOnLastColumnProperty);
            if (IsLastItem && value is bool && (bool)value)
            {
                // Marking the preview event handled stops later double-click handlers that ignore
                // handled events. In the standard DataGrid, such a handler auto-sizes the column
                // from the gripper.
                e.Handled = true;
            }
        }
        #endregion
    }
}
