/*
 * Forwards layout changes of a root visual to SiCContextManager so that context positions are
 * recomputed. EnsureLayoutChanged attaches one instance to the root of a given element through an
 * attached property. Its change callback moves the LayoutUpdated subscription from the old
 * instance to the new one. Each burst of LayoutUpdated events is coalesced into a single
 * dispatcher call at Render priority.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace FenraNo.Position
{
    internal class SiCLayoutChangedToContextMessager
    {
        internal static readonly DependencyProperty LayoutChangedToContextMessagerProperty = DependencyProperty.RegisterAttached("LayoutChangedToContextMessager", typeof(SiCLayoutChangedToContextMessager), typeof(SiCLayoutChangedToContextMessager), new FrameworkPropertyMetadata(null, LayoutChangedToContextMessagerPropertyChanged));

        internal static SiCLayoutChangedToContextMessager GetLayoutChangedToContextMessager(Visual obj)
        {
            return (SiCLayoutChangedToContextMessager)obj.GetValue(LayoutChangedToContextMessagerProperty);
        }

        internal static void SetLayoutChangedToContextMessager(Visual obj, SiCLayoutChangedToContextMessager value)
        {
            obj.SetValue(LayoutChangedToContextMessagerProperty, value);
        }

        private static void LayoutChangedToContextMessagerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var ui = sender as UIElement;
            // Only UIElements raise LayoutUpdated, so on other objects the value is stored but
            // nothing is hooked.
            if (ui != null)
            {
                var oldmsg = (SiCLayoutChangedToContextMessager)args.OldValue;
                if (oldmsg != null)
                    ui.LayoutUpdated -= oldmsg.OnLayoutUpdated;
                var newmsg = (SiCLayoutChangedToContextMessager)args.NewValue;
                if (newmsg != null)
                    ui.LayoutUpdated += newmsg.OnLayoutUpdated;
            }
        }

        bool _waitOnUpdate;

        [SuppressMessage("Microsoft.Usage", "CA1801")]
        void OnLayoutUpdated(object sender, EventArgs e)
        {
            // erst alle pending LayoutVorgänge abarbeiten
            if (!_waitOnUpdate)
            {
                // The flag stays set until UpdateContextPositions runs, so further LayoutUpdated
                // events before then queue no second call.
                _waitOnUpdate = true;
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(UpdateContextPositions), DispatcherPriority.Render);
            }
        }

        void UpdateContextPositions()
        {
            ContextFx.SiCContextManager.Instance.UpdateContextPositions();
            _waitOnUpdate = false;
        }

        internal static void EnsureLayoutChanged(DependencyObject uie)
        {
            if (uie == null)
                return;
            var root = SiCVisualTreeTools.GetRootVisual(uie);
            // The null check keeps an existing instance, so repeated calls attach at most one per
            // root.
            if (root != null && GetLayoutChangedToContextMessager(root) == null)
                SetLayoutChangedToContextMessager(root, new SiCLayoutChangedToContextMessager());
        }
    }
}
