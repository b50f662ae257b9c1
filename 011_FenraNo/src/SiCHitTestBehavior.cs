/*
 * Lets a freezable behavior object be attached to a UIElement through the HitTestBehavior attached
 * property and then take part in that element's hit testing. When the property changes, the old
 * behavior is detached, and the new one records the element and subscribes its HitTest method to
 * the element's HitTestRequired event, provided the element implements SiIHitTestCallback. The
 * base HitTest does nothing; subclasses override it to change the hit-test result, and may
 * override GetHitTestTarget to subscribe to a different event source. A behavior holds one element
 * at a time, so attaching it elsewhere first unsubscribes it from the earlier one.
 */
using System;
using System.Windows;

namespace FenraNo
   {
    public class SiCHitTestBehavior : Freezable
       {
        UIElement uiElement;

        SiIHitTestCallback hitTestTarget;

        /// <summary>
        /// Gets the UIElement whitch defines the Behavior
        /// </summary>
        public UIElement ReferecedUIElement
           {
            get
               {
                return this.uiElement;
                }
            }

        /// <summary>
        /// Returning false makes the behavior report that it cannot be frozen, so it stays mutable
        /// and can keep its per-element state and event subscription.
        /// </summary>
        protected override bool FreezeCore (bool isChecking)
           {
            return false;
            }

        #region HitTestBehaviorProperty
        public static readonly DependencyProperty HitTestBehaviorProperty = DependencyProperty.RegisterAttached ("HitTestBehavior", typeof(SiCHitTestBehavior), typeof(SiCHitTestBehavior), 
                                                                                                                  new FrameworkPropertyMetadata (null, HitTestBehaviorPropertyChanged));

        /// <summary>
        /// Creates the runtime type rather than this base type, so clones of a subclass stay
        /// subclasses; that type needs a public parameterless constructor.
        /// </summary>
        protected override Freezable CreateInstanceCore ()
           {
            return (Freezable) Activator.CreateInstance (this.GetType ());
            }

        public static SiCHitTestBehavior GetHitTestBehavior (DependencyObject obj)
           {
            return (SiCHitTestBehavior) obj.GetValue (HitTestBehaviorProperty);
            }

        public static void SetHitTestBehavior (DependencyObject obj, SiCHitTestBehavior value)
           {
            obj.SetValue (HitTestBehaviorProperty, value);
            }

        static void HitTestBehaviorPropertyChanged (DependencyObject sender, DependencyPropertyChangedEventArgs args)
           {
            UIElement uiElement = sender as UIElement;
            SiCHitTestBehavior behavior = args.OldValue as SiCHitTestBehavior;
            // The old behavior is detached only if it still points at this element; if it was
            // meanwhile attached elsewhere, that newer attachment is left alone.
            if (behavior != null && behavior.uiElement == uiElement)
               {
                behavior.OnUIElementChanged (null);
                }
            behavior = args.NewValue as SiCHitTestBehavior;
            if (behavior != null)
               {
                behavior.OnUIElementChanged (uiElement);
                }
            }

        #endregion HitTestBehaviorProperty

        void OnUIElementChanged (UIElement uie)
           {
            if (this.uiElement != null)
               {
                this.UnregisterHitTestEvent ();
                }
            this.uiElement = uie;
            if (uie != null)
               {
                this.RegisterHitTestEvent ();
                }
            }

        void RegisterHitTestEvent ()
           {
            this.hitTestTarget = this.GetHitTestTarget ();
            if (this.hitTestTarget != null)
               {
                this.hitTestTarget.HitTestRequired += this.HitTest;
                }
            }

        void UnregisterHitTestEvent ()
           {
            if (this.hitTestTarget != null)
               {
                this.hitTestTarget.HitTestRequired -= this.HitTest;
                }
            this.hitTestTarget = null;
            }

        protected virtual void HitTest(object sender, SiCHitTestEventArgs e)
           {
            return;
            }

        protected virtual SiIHitTestCallback GetHitTestTarget ()
           {
            return this.uiElement as SiIHitTestCallback;
            }
        }
    }
