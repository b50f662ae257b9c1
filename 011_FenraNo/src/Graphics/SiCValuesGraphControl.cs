/*
 * Draws a list of doubles by handing it, with the size and a value limit, to a replaceable drawer
 * in OnRender. Changing Values, MaxValues or Drawer invalidates the visual. If the list raises
 * collection-change notifications, edits inside it do too. A null Values is coerced to a
 * per-instance empty list, and the read-only LastValue follows the list's last element after every
 * change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo.Graphics
{
    public class SiCValuesGraphControl : Control
    {




        public IList<double> Values
        {
            get { return (IList<double>)GetValue(ValuesProperty); }
            set { SetValue(ValuesProperty, value); }
        }

        /// <summary>
        /// Created on the first coercion of null and reused afterwards, so each instance hands out
        /// the same empty list.
        /// </summary>
        private IList<double> _defaultList;

        // Using a DependencyProperty as the backing store for Values.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ValuesProperty =
            DependencyProperty.Register("Values", typeof(IList<double>), typeof(SiCValuesGraphControl), 
            new FrameworkPropertyMetadata(null, ValuesPropertyChanged, ValuesCoerceValueCallback));

        /// <summary>
        /// Non-null lists pass unchanged. The default is a List&lt;double&gt;, which raises no
        /// change notifications, so adding items to it does not trigger OnValuesChanged.
        /// </summary>
        private static object ValuesCoerceValueCallback(DependencyObject sender, object value)
        {
            if (value != null)
                return value;

            SiCValuesGraphControl con = (SiCValuesGraphControl)sender;
            if (con._defaultList == null)
            {
                con._defaultList = new List<double>();
            }
            return con._defaultList;
        }

        private static void ValuesPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SiCValuesGraphControl)sender).OnValuesChanged((IList<double>)args.OldValue, (IList<double>)args.NewValue);
        }

        /// <summary>
        /// Detaches from the previous list before attaching to the new one. Without detaching, a
        /// replaced list that is still edited elsewhere would keep redrawing this control.
        /// Overrides should call the base method to keep this wiring.
        /// </summary>
        protected virtual void OnValuesChanged(IList<double> oldValue, IList<double> newValue)
        {
            {
                INotifyCollectionChanged ncc = oldValue as INotifyCollectionChanged;
                if (ncc != null)
                    ncc.CollectionChanged -= Values_CollectionChanged;
            }
            {
                INotifyCollectionChanged ncc = newValue as INotifyCollectionChanged;
                if (ncc != null)
                    ncc.CollectionChanged += Values_CollectionChanged;
            }
            OnValuesChanged();
        }

        private void Values_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnValuesChanged();
        }

        /// <summary>
        /// For values {1, 4, 2}, LastValue becomes 2; an empty list gives 0. A redraw is requested
        /// in every case.
        /// </summary>
        private void OnValuesChanged()
        {
            IList<double> values = this.Values;
            if (values != null && values.Count > 0)
                LastValue = values[values.Count - 1];
            else
                LastValue = 0;

            InvalidateVisual();
        }

        /// <summary>
        /// Can be set only through the private key; its metadata marks it as affecting rendering.
        /// </summary>
        public double LastValue
        {
            get { return (double)GetValue(LastValuePropertyKey.DependencyProperty); }
            private set { SetValue(LastValuePropertyKey, value); }
        }
        // Using a DependencyProperty as the backing store for  LastValue.  This enables animation, styling, binding, etc...
        private static readonly DependencyPropertyKey LastValuePropertyKey =
            DependencyProperty.RegisterReadOnly("LastValue", typeof(double), typeof(SiCValuesGraphControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Public identifier for binding and styling, without write access.
        /// </summary>
        public static readonly DependencyProperty LastValueProperty = LastValuePropertyKey.DependencyProperty;



        /// <summary>
        /// Passed to the drawer unchanged; the default is 30.
        /// </summary>
        public int MaxValues
        {
            get { return (int)GetValue(MaxValuesProperty); }
            set { SetValue(MaxValuesProperty, value); }
        }

        // Using a DependencyProperty as the backing store for MaxValues.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MaxValuesProperty =
            DependencyProperty.Register("MaxValues", typeof(int), typeof(SiCValuesGraphControl), 
            new FrameworkPropertyMetadata(30, MaxValuesPropertyChanged));

        private static void MaxValuesPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SiCValuesGraphControl)sender).OnMaxValuesChanged((int)args.OldValue, (int)args.NewValue);
        }

        protected virtual void OnMaxValuesChanged(int oldValue, int newValue)
        {
            InvalidateVisual();
        }



        /// <summary>
        /// The default is SiCVectorDrawer.DefaultDrawer, one value shared by every instance that
        /// does not set its own.
        /// </summary>
        public SiIValueListDrawer<double> Drawer
        {
            get { return (SiIValueListDrawer<double>)GetValue(DrawerProperty); }
            set { SetValue(DrawerProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Drawer.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DrawerProperty =
            DependencyProperty.Register("Drawer", typeof(SiIValueListDrawer<double>), typeof(SiCValuesGraphControl), 
            new FrameworkPropertyMetadata(SiCVectorDrawer.DefaultDrawer, DrawerPropertyChanged));

        private static void DrawerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SiCValuesGraphControl)sender).OnDrawerChanged((SiIValueListDrawer<double>)args.OldValue, (SiIValueListDrawer<double>)args.NewValue);
        }

        protected virtual void OnDrawerChanged(SiIValueListDrawer<double> oldValue, SiIValueListDrawer<double> newValue)
        {
            InvalidateVisual();
        }





        /// <summary>
        /// Makes a theme style keyed to this type the control's default look.
        /// </summary>
        static SiCValuesGraphControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCValuesGraphControl), 
                new FrameworkPropertyMetadata(typeof(SiCValuesGraphControl)));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // No minimum or maximum is set here: NaN leaves the scale to the drawer.
            SiIValueListDrawer<double> drawer = Drawer;
            // The drawer receives a rectangle at the origin covering the current render size. With
            // a null drawer, only the base rendering happens.
            if (drawer != null)
                drawer.DrawList(drawingContext, new Rect(RenderSize), Values, MaxValues, double.NaN, double.NaN);
        }
    }
}
