/*
 * Attached properties that switch a WPF CacheMode on and off across a visual subtree. Changing
 * CacheMode or CacheEnabled on an element runs SetCache, which sets or clears that element's own
 * UIElement.CacheMode and then pushes a CacheEnabled value to its direct visual children with
 * SetCurrentValue. Each child's change callback runs SetCache again, so the change spreads down
 * one level at a time. It stops where an element takes a cache or where a value does not change.
 * The static UseDynamicCache flag gates both callbacks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace FenraNo.Behaviors
{
    public class SiCDynamicCache
    {
        /// <summary>
        /// Cache mode to use when the target elements go out of view.
        /// </summary>
        public static readonly DependencyProperty CacheModeProperty =
            DependencyProperty.RegisterAttached("CacheMode", typeof(CacheMode),
                typeof(SiCDynamicCache),
                new FrameworkPropertyMetadata((CacheMode)null, CacheModePropertyChanged));

        /// <summary>
        /// When set to true this property, enables caching on all visual descendants. 
        /// </summary>
        public static readonly DependencyProperty CacheEnabledProperty =
            DependencyProperty.RegisterAttached("CacheEnabled", typeof(bool),
                typeof(SiCDynamicCache),
                new FrameworkPropertyMetadata(false, CacheEnabledPropertyChanged));


        public static CacheMode GetCacheMode(DependencyObject obj)
        {
            return (CacheMode)obj.GetValue(CacheModeProperty);
        }

        public static void SetCacheMode(DependencyObject obj, CacheMode value)
        {
            obj.SetValue(CacheModeProperty, value);
        }

        private static void CacheModePropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // When UseDynamicCache is false the new mode is stored but not applied, and switching
            // the flag back on does not replay earlier changes.
            if (_useDynamicCache)
            {
                SetCache(sender, (CacheMode)args.OldValue, (CacheMode)args.NewValue, GetCacheEnabled(sender));
            }
        }

        public static bool GetCacheEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(CacheEnabledProperty);
        }

        public static void SetCacheEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(CacheEnabledProperty, value);
        }

        private static void CacheEnabledPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            if (_useDynamicCache)
            {
                CacheMode mode = GetCacheMode(sender);
                // Passing the same mode twice means an existing cache is replaced only when the
                // element has none, because the oldMode != newMode test in SetCache fails.
                SetCache(sender, mode, mode, (bool)args.NewValue);
            }
        }

        private static void SetCache(DependencyObject sender, CacheMode oldMode, CacheMode newMode, bool cacheOn)
        {
            UIElement uiElement = sender as UIElement;
            if (uiElement != null)
            {
                if (newMode != null || oldMode != null)
                {
                    CacheMode oldCache = uiElement.CacheMode;
                    if (cacheOn)
                    {
                        // The element takes newMode if it has no cache, or if it still holds the
                        // previously attached mode and that mode has changed, so a cache set
                        // elsewhere is left alone. Once the element caches, cacheOn turns false
                        // and its descendants are switched off, which avoids nested caches. With a
                        // null mode, the request passes on to the children instead.
                        if (oldCache == null || (oldCache == oldMode && oldMode != newMode))
                        {
                            uiElement.CacheMode = newMode;
                            cacheOn = (newMode == null);
                        }
                    }
                    else if (oldCache == oldMode)
                    {
                        // Only a cache that still equals the attached mode is removed.
                        uiElement.CacheMode = null;
                    }
                }
            }
            
            for (int i = VisualTreeHelper.GetChildrenCount(sender)-1; i >= 0; i--)
            {
                DependencyObject child = VisualTreeHelper.GetChild(sender, i) as DependencyObject;
                
                if (child != null)
                {
                    bool hasValue = false;
                    // When switching off, children that are already false are skipped. Children
                    // that are true are reset only if their value came from SetCurrentValue, so a
                    // locally set true survives.
                    if (!cacheOn)
                    {
                        if (!(hasValue = GetCacheEnabled(child)))
                        {
                            continue;
                        }
                    }

                    if (hasValue)
                    {
                        if (!DependencyPropertyHelper.GetValueSource(child, CacheEnabledProperty).IsCurrent)
                        {
                            continue;
                        }
                    }
                    
                    // SetCurrentValue changes the effective value without replacing a local
                    // value's source, and it raises the child's callback, which recurses into the
                    // child's subtree.
                    child.SetCurrentValue(CacheEnabledProperty, cacheOn);
                }
            }
        }

        private static bool _useDynamicCache = true;

        /// <summary>Gets or sets a value indicating whether changes of the attached properties are applied.</summary>
        /// <value>true if the cache settings are applied; otherwise, <c>false</c>.</value>
        public static bool UseDynamicCache
        {
            get
            {
                return _useDynamicCache;
            }
            set
            {
                _useDynamicCache = value;
            }
        }
    }
}
