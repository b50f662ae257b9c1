/*
 * A ContentControl that forwards ContentBackground, ContentOpacity and ContentRenderTransform onto
 * a same-named property of a target element, by default its Content when that is a UIElement. For
 * each change, GetObjectInfo raises ContentUIElementNeeded so a handler may swap the target or
 * supply the exact DependencyProperty, then keeps one ObjectInfo per property name in infoStore.
 * An ObjectInfo remembers the target's original value, writes forwarded values and restores the
 * original when the target changes. TransformInfo composes a forwarded transform with the original
 * one and reapplies it when a mutable transform changes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;
using System.ComponentModel;


namespace FenraNo
{
    public class SiCContentProxyControl : ContentControl
    {
        #region Ctor

        public SiCContentProxyControl()
            : base()
        { }

        #endregion //Ctor

        #region  ContentBackground

        /// <summary>
        /// Default null; a change pushes the new brush onto the target's property named Background.
        /// </summary>
        public static readonly DependencyProperty ContentBackgroundProperty
            = DependencyProperty.Register("ContentBackground", typeof(Brush), typeof(SiCContentProxyControl),
              new FrameworkPropertyMetadata((Brush)null, new PropertyChangedCallback(ContentBackgroundPropertyChanged)));

        public Brush ContentBackground
        {
            get { return (Brush)GetValue(ContentBackgroundProperty); }
            set { SetValue(ContentBackgroundProperty, value); }
        }

        /// <summary>
        /// The inherited BackgroundProperty only carries the name Background here; the property
        /// actually written is resolved on the target element in GetObjectInfo.
        /// </summary>
        private static void ContentBackgroundPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCContentProxyControl proxy = sender as SiCContentProxyControl;
            if (proxy != null)
            {
                proxy.SetContentProperty(BackgroundProperty, args.NewValue);
            }
        }

        #endregion //ContentBackground

        #region ContentOpacity

        /// <summary>
        /// The registered default 0.0 is never forwarded, because the change callback runs only
        /// when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty ContentOpacityProperty
            = DependencyProperty.Register("ContentOpacity", typeof(double), typeof(SiCContentProxyControl),
              new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(ContentOpacityPropertyChanged)));

        [Category("Content Properties"), Description("Steuert das Opacity - Property vom selektierten Content - Element")]
        public double ContentOpacity
        {
            get { return (double)GetValue(ContentOpacityProperty); }
            set { SetValue(ContentOpacityProperty, value); }
        }

        private static void ContentOpacityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCContentProxyControl proxy = sender as SiCContentProxyControl;
            if (proxy != null)
            {
                proxy.SetContentProperty(OpacityProperty, args.NewValue);
            }
        }

        #endregion //ContentOpacity

        #region ContentRenderTransform

        /// <summary>
        /// Default Transform.Identity; TransformInfo composes the forwarded transform with the
        /// target's original one instead of replacing it.
        /// </summary>
        public static readonly DependencyProperty ContentRenderTransformProperty
            = DependencyProperty.Register("ContentRenderTransform", typeof(Transform), typeof(SiCContentProxyControl),
              new FrameworkPropertyMetadata(Transform.Identity, new PropertyChangedCallback(ContentRenderTransformPropertyChanged)));

        [Category("Content Properties"),
         Description("Steuert das RenderTransform - Property vom selektierten Content - Element")]
        public Transform ContentRenderTransform
        {
            get { return (Transform)GetValue(ContentRenderTransformProperty); }
            set { SetValue(ContentRenderTransformProperty, value); }
        }

        private static void ContentRenderTransformPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCContentProxyControl proxy = sender as SiCContentProxyControl;
            if (proxy != null)
            {
                proxy.SetContentProperty(RenderTransformProperty, (Transform)args.NewValue);
            }
        }

        #endregion //ContentRenderTransform

        #region  SetContentProperty

        /// <summary>
        /// Does nothing when no target element or property is found; otherwise assigning Value
        /// writes to the target only if it differs from the last forwarded value.
        /// </summary>
        protected void SetContentProperty(DependencyProperty property, object value)
        {
            ObjectInfo info = GetObjectInfo(property);
            if (info != null)
            {
                info.Value = value;
            }
        }

        #endregion SetContentProperty


        #region GetObjectInfo

        /// <summary>
        /// The event args start with Content as element and no property, and a handler may replace
        /// either. A cached info for the same name is returned as is if it targets the same
        /// element. For a new element the old one first gets its original value back, then the info
        /// is rebound with Init. Without a handler-supplied property, the name is resolved on the
        /// element through SiCWpfTools.GetProperty, and null there means nothing is forwarded.
        /// </summary>
        protected ObjectInfo GetObjectInfo(DependencyProperty property)
        {
            // Goes by property.Name, so both the cache and the lookup on the target use the name
            // rather than the proxy's DependencyProperty instance.
            ContentUIElementNeededEventArgs eargs = new ContentUIElementNeededEventArgs(property.Name);
            eargs.UIElement = Content as UIElement;
            OnContentUIElementNeeded(eargs);

            DependencyObject element = eargs.UIElement;

            if (element == null)
            {
                return null;
            }

            DependencyProperty property2 = eargs.Property;

            ObjectInfo info;
            if (infoStore.TryGetValue(property.Name, out info))
            {
                if (info.Element == element)
                {
                    return info;
                } 
              
                // Restores the previous element and clears the stored original before rebinding to
                // the new element.
                info.ResetValue(true);
            }

            if (property2 == null)
            { 
                property2 = SiCWpfTools.GetProperty(element, property.Name);
            }

            if (property2 == null)
            {
                return null;
            }

            // An info is created once per property name; later element switches reuse and rebind
            // that instance.
            if (info == null)
            {
                info = CreateInfoObject(property2);
                infoStore.Add(property.Name, info);
            }

            info.Init(property2, element);

            return info;
        }

        #endregion GetObjectInfo

        #region CreateInfoObject

        /// <summary>
        /// RenderTransform and LayoutTransform get the composing TransformInfo; every other
        /// property gets the plain ObjectInfo that overwrites the target value.
        /// </summary>
        private ObjectInfo CreateInfoObject(DependencyProperty property)
        {
            if (property == RenderTransformProperty || property == LayoutTransformProperty)
            {
                return new TransformInfo();
            }
            else
            {
                return new ObjectInfo();
            }
        }

        #endregion CreateInfoObject

        #region  EventHandling

        /// <summary>
        /// Handlers run synchronously and edit the args in place; GetObjectInfo reads UIElement and
        /// Property back after this returns.
        /// </summary>
        protected virtual void OnContentUIElementNeeded(ContentUIElementNeededEventArgs e)
        {
            EventHandler<ContentUIElementNeededEventArgs> handler = ContentUIElementNeeded;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<ContentUIElementNeededEventArgs> ContentUIElementNeeded;

        #endregion //EventHandling

        #region Nested Types

        /// <summary>
        /// Binds one target element and property: OriginalValue is what the element held when
        /// bound, Value is the last forwarded value, and UpdateValue performs the write.
        /// </summary>
        protected class ObjectInfo
        {
            protected object OriginalValue
            {
                get;
                private set;
            }

            public DependencyObject Element
            {
                get;
                set;
            }

            public DependencyProperty Property
            {
                get;
                private set;
            }

            private object value;
            public object Value
            {
                get { return value; }
                set
                {
                    // Equal values are skipped, so setting the same value twice writes to the
                    // element once.
                    if (Object.Equals(this.value, value)) return;

                    object oldValue = Value;
                    this.value = value;
                    UpdateValue(oldValue, value);
                }
            }

            protected virtual void UpdateValue(object oldValue, object newValue)
            {
                Element.SetValue(Property, newValue);
            }

            /// <summary>
            /// Writes OriginalValue back onto the element; with deleteOrginal the stored original
            /// is cleared as well, as GetObjectInfo requests before rebinding.
            /// </summary>
            public virtual void ResetValue(bool deleteOrginal)
            {
                Element.SetValue(Property, OriginalValue);

                if (deleteOrginal)
                {
                    OriginalValue = null;
                }
            }

            /// <summary>
            /// On the first bind Property is still null, so the forwarded value starts as the
            /// property's DefaultMetadata default; later rebinds keep the last forwarded value. The
            /// element's current value is saved as original, then the kept value is written, so a
            /// rebound element at once shows what the previous one showed.
            /// </summary>
            public void Init(DependencyProperty property, DependencyObject element)
            {
                this.Element = element;

                if (this.Property == null)
                {
                    this.value = property.DefaultMetadata.DefaultValue;
                }

                this.Property = property;

                SaveOriginalValue(element.GetValue(property));
                // Same object as old and new value, so TransformInfo skips its handler swap and
                // only rewrites the combined transform.
                UpdateValue(value, value);
            }

            protected virtual void SaveOriginalValue(object value)
            {
                OriginalValue = value;
            }

        }

        /// <summary>
        /// The target gets a TransformGroup with its original transform first and the forwarded one
        /// second, so the original applies first. Unfrozen forwarded transforms are watched through
        /// Changed so their edits are reapplied.
        /// </summary>
        private class TransformInfo : ObjectInfo
        {
            private bool hasChangedHandler;

            protected override void UpdateValue(object oldValue, object newValue)
            {
                Transform transform;

                // Reference comparison: the Changed handler is moved only when a different
                // transform object arrives.
                if (oldValue != newValue)
                {
                    transform = oldValue as Transform;
                    if (hasChangedHandler && transform != null && !transform.IsFrozen)
                    {
                        transform.Changed -= new EventHandler(Transform_Changed);
                    }

                    // Records whether Changed is hooked on the current value, so later swaps and
                    // ResetValue unhook only what was hooked; frozen transforms are not hooked.
                    hasChangedHandler = false;

                    transform = newValue as Transform;
                    if (transform != null && !transform.IsFrozen)
                    {
                        transform.Changed += new EventHandler(Transform_Changed);
                        hasChangedHandler = true;
                    }
                }

                transform = newValue as Transform;
                // A null forwarded transform puts the original back.
                if (transform == null)
                {
                    base.UpdateValue(oldValue, OriginalValue);
                    return;
                }

                Transform originalTransform = OriginalValue as Transform;
                // Without an original transform the forwarded one is used alone.
                if (originalTransform == null)
                {
                    base.UpdateValue(oldValue, newValue);
                    return;
                }

                // A new group is built on each update; an original ScaleTransform and a forwarded
                // RotateTransform give a group that scales, then rotates.
                TransformGroup tg = new TransformGroup();
                tg.Children.Add(originalTransform);
                tg.Children.Add(transform);

                base.UpdateValue(oldValue, tg);
            }

            private void Transform_Changed(object sender, EventArgs e)
            {
                // Passes the changed transform as both old and new, so no handler is swapped and
                // only the group is rebuilt.
                UpdateValue(sender, sender);
            }

            /// <summary>
            /// Unhooks Changed only when the original is discarded, which GetObjectInfo requests
            /// before rebinding to another element.
            /// </summary>
            public override void ResetValue(bool deleteOrginal)
            {
                if (deleteOrginal && hasChangedHandler)
                {
                    Transform transform = Value as Transform;
                    if (transform != null)
                    {
                        transform.Changed -= new EventHandler(Transform_Changed);
                    }

                    hasChangedHandler = false;
                }

                base.ResetValue(deleteOrginal);
            }
        }

        #endregion //Nested Types

        #region Berechnungshilfen

        /// <summary>
        /// One ObjectInfo per forwarded property name, kept across element switches for the
        /// control's lifetime.
        /// </summary>
        private readonly Dictionary<string, ObjectInfo> infoStore = new Dictionary<string, ObjectInfo>();

        #endregion //Berechnungshilfen

    } //SiCContentProxyControl


    /// <summary>
    /// PropertyName is fixed at construction, while a handler may fill in or replace Property and
    /// UIElement.
    /// </summary>
    public class ContentUIElementNeededEventArgs : EventArgs
    {
        public ContentUIElementNeededEventArgs(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public ContentUIElementNeededEventArgs(DependencyProperty property)
        {
            this.Property = property;
            this.PropertyName = property.Name;
        }

        public string PropertyName
        {
            get;
            private set;
        }

        public DependencyProperty Property
        {
            get;
            set;
        }

        public UIElement UIElement
        {
            get;
            set;
        }
    }

}
