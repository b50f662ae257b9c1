/*
 * Moves keyboard focus when the mouse is pressed. An element marked through the attached Focusable
 * or FocusedElement properties gets its own manager instance, stored in a hidden attached
 * property, and that instance listens to PreviewMouseDown. A change to either public property runs
 * UpdateHandler, which creates or clears the manager, and setting the hidden property is what
 * attaches or detaches the handler. On a press, FindFocusableElement starts from the
 * FocusedElement target or the marked element and follows nested elements that carry their own
 * settings. The element it returns receives Focus().
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace FenraNo.Behaviors
{
    /// <summary>
    /// Verwaltung der Focussierung bei MausClick.
    /// Es kann ein Element in einem Visual Tree bestimmt werden, das beim Drücken der Mausstaste
    /// in einem anderen Element des VisualTrees den Focus erhalten soll.
    /// </summary>
    public class SiCFocusOnMouseClickManager
    {
        #region FocusedElement

        /// <summary>
        /// Element, das den Focus erhalten soll
        /// </summary>
        public static readonly DependencyProperty FocusedElementProperty =
            DependencyProperty.RegisterAttached(
            "FocusedElement",
            typeof(IInputElement),
            typeof(SiCFocusOnMouseClickManager),
            new FrameworkPropertyMetadata(
                null,
                new PropertyChangedCallback(FocusedElementPropertyChanged)
            )
        );

        /// <summary>
        /// UpdateHandler reads this value together with Focusable, so setting it while Focusable is
        /// null is enough to turn the mouse handling on.
        /// </summary>
        [Description("Element auf das der Focus bei MouseDown gesetzt wird")]
        public static IInputElement GetFocusedElement(DependencyObject obj)
        {
            return (IInputElement)obj.GetValue(FocusedElementProperty);
        }

        public static void SetFocusedElement(DependencyObject obj, IInputElement value)
        {
            obj.SetValue(FocusedElementProperty, value);
        }

        private static void FocusedElementPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            UpdateHandler(sender, GetFocusable(sender), args.NewValue);
        }

        #endregion

        #region Focusable

        /// <summary>
        /// Ist das aktuelle Element Ziel eines MausClicks?
        /// Mit dieser Property wird bestimmt, ob das aktuelle Element Ziel einer Focussierung ist.
        /// Über die Property FocusedElement wird ein anderes Element des VisualTrees festgelegt,
        /// das seinen Focus erhalten soll.
        /// </summary>
        public static readonly DependencyProperty FocusableProperty =
            DependencyProperty.RegisterAttached(
                "Focusable",
                typeof(Nullable<Boolean>),
                typeof(SiCFocusOnMouseClickManager),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(FocusablePropertyChanged))
            );

        /// <summary>
        /// Focusable has three states: true forces the handling on, false suppresses it even when
        /// FocusedElement is set, and null leaves the decision to whether FocusedElement is set.
        /// </summary>
        [Description("Bestimmt ob Focus bei MouseDown hier gesetzt wird")]
        public static Nullable<Boolean> GetFocusable(DependencyObject obj)
        {
            return (Nullable<Boolean>)obj.GetValue(FocusableProperty);
        }

        public static void SetFocusable(DependencyObject obj, Nullable<Boolean> value)
        {
            obj.SetValue(FocusableProperty, value);
        }

        private static void FocusablePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            UpdateHandler(sender, (Nullable<Boolean>)args.NewValue, GetFocusedElement(sender));
        }

        #endregion

        #region FocusOnMouseClickManager

        /// <summary>
        /// Hidden slot on each element that holds its manager instance. Its change callback is the
        /// only place that subscribes to or unsubscribes from PreviewMouseDown, so the handler is
        /// present exactly while this value is non-null.
        /// </summary>
        private static readonly DependencyProperty FocusOnMouseClickManagerProperty =
            DependencyProperty.RegisterAttached(
                "FocusOnMouseClickManager",
                typeof(SiCFocusOnMouseClickManager),
                typeof(SiCFocusOnMouseClickManager),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(FocusOnMouseClickManagerPropertyChanged)
                )
            );

        private static SiCFocusOnMouseClickManager GetFocusOnMouseClickManager(DependencyObject obj)
        {
            return (SiCFocusOnMouseClickManager)obj.GetValue(FocusOnMouseClickManagerProperty);
        }

        private static void SetFocusOnMouseClickManager(DependencyObject obj, SiCFocusOnMouseClickManager value)
        {
            obj.SetValue(FocusOnMouseClickManagerProperty, value);
        }

        private static void FocusOnMouseClickManagerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue == args.NewValue)
                return;

            DependencyObject senderDependencyObject = sender as DependencyObject;
            
            if(senderDependencyObject == null)
                throw new InvalidCastException("Type of sender must be a DependencyObject");

            // The old instance is detached before the new one is attached, so swapping instances
            // does not leave the element with two subscriptions.
            if (args.OldValue != null)
                ((SiCFocusOnMouseClickManager)args.OldValue).Detach(senderDependencyObject);

            if (args.NewValue != null)
                ((SiCFocusOnMouseClickManager)args.NewValue).Attach(senderDependencyObject);
        }

        /// <summary>
        /// Only the first matching element kind is subscribed. A DependencyObject that is none of
        /// UIElement, UIElement3D or ContentElement gets no handler, and mouse presses on it are
        /// ignored.
        /// </summary>
        private void Attach(DependencyObject attachObject)
        {
            UIElement uiElement = attachObject as UIElement;
            if (uiElement != null)
            {
                uiElement.PreviewMouseDown += new MouseButtonEventHandler(this.element_PreviewMouseDown);
                return;
            }

            UIElement3D uiElement3D = attachObject as UIElement3D;
            if (uiElement3D != null)
            {
                uiElement3D.PreviewMouseDown += new MouseButtonEventHandler(this.element_PreviewMouseDown);
                return;
            }

            ContentElement contentElement = attachObject as ContentElement;
            if (contentElement != null)
            {
                contentElement.PreviewMouseDown += new MouseButtonEventHandler(this.element_PreviewMouseDown);
            }
        }

        private void Detach(DependencyObject attachObject)
        {
            UIElement uiElement = attachObject as UIElement;
            if (uiElement != null)
            {
                // Removing with a fresh delegate works because delegates compare equal when their
                // target and method match, so this instance's earlier subscription is found.
                uiElement.PreviewMouseDown -= new MouseButtonEventHandler(this.element_PreviewMouseDown);
                return;
            }

            UIElement3D uiElement3D = attachObject as UIElement3D;
            if (uiElement3D != null)
            {
                uiElement3D.PreviewMouseDown -= new MouseButtonEventHandler(this.element_PreviewMouseDown);
                return;
            }

            ContentElement contentElement = attachObject as ContentElement;
            if (contentElement != null)
            {
                contentElement.PreviewMouseDown -= new MouseButtonEventHandler(this.element_PreviewMouseDown);
            }
        }

        private static void UpdateHandler(DependencyObject sender, Nullable<Boolean> focusable, object focusedElement)
        {
            Boolean isFocusable = false;

            Nullable<Boolean> val = focusable;
            // Examples: Focusable null with FocusedElement set gives true; Focusable false gives
            // false whatever FocusedElement holds; Focusable null with no FocusedElement gives
            // false.
            if ((val == true && val != null) || (focusable == null && focusedElement != null))
            {
                isFocusable = true;
            }

            Boolean hasHandler = (GetFocusOnMouseClickManager(sender) != null);

            // Only a mismatch changes anything, so repeated updates with the same outcome neither
            // create a second manager nor resubscribe. Clearing the slot to null runs Detach
            // through the hidden property's callback.
            if (isFocusable != hasHandler)
            {
                if (isFocusable == true)
                {
                    SetFocusOnMouseClickManager(sender, new SiCFocusOnMouseClickManager());
                }
                else
                {
                    SetFocusOnMouseClickManager(sender, null);
                }
            }
        }

        /// <summary>
        /// Focus bei MouseDown setzen
        /// </summary>
        private void element_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The sender is the element that carries the handler, so the search starts from the
            // marked element. The event is not marked handled, so the press keeps routing after
            // focus moves.
            DependencyObject fromElement = sender as DependencyObject;

            if(fromElement == null)
                return;

            IInputElement focusableElement = FindFocusableElement(fromElement);

            if(focusableElement == null)
                return;

            focusableElement.Focus();
        }

        private IInputElement FindFocusableElement(DependencyObject element)
        {
            // Elemente gefunden
            IInputElement res = GetFocusedElement(element);
            // The FocusedElement target is kept only when it is a DependencyObject and
            // SiCVisualTreeTools.IsChildOf(element, target) returns true. Otherwise the marked
            // element itself becomes the start, and that start is null when the element is no
            // IInputElement.
            if (!(res is DependencyObject && SiCVisualTreeTools.IsChildOf(element, (DependencyObject)res)))
                res = element as IInputElement;

            // FocusedElement-Property gefunden??
            if(res != null)
            {
                // Elemente ermitteln
                DependencyObject deResult = res as DependencyObject;

                // Elemente ok??
                if(deResult != null)
                {
                    // Alle Knoten des Baums abarbeiten
                    foreach (DependencyObject subElement in SiCVisualTreeTools.GetChildrenRecursive(deResult))
                    {
                        // FocusedElement-Property vorhanden
                        IInputElement subResult = GetFocusedElement(subElement);
                        // The first descendant, in the order GetChildrenRecursive yields them,
                        // that passes either test below wins, and the search restarts from it.
                        // Nested settings are therefore followed level by level.
                        if (subResult != null)
                        {
                            // Nur die Elemente untersuchen, die einen FocusOnMouseClick-Manager haben UND
                            // vom äußeren Knoten aus im aktuellen Pfad liegen.
                            Nullable<bool> subFocusable = GetFocusable(subElement);
                            // A descendant with its own FocusedElement is followed when its
                            // Focusable is not false and IsChildOf(deResult, subElement) holds.
                            // This test runs before the plain focusable test for the same node.
                            if ((subFocusable == null || subFocusable == true) && SiCVisualTreeTools.IsChildOf(deResult, subElement))
                            {
                                // rekursiver Aufruf
                                return this.FindFocusableElement(subElement);
                            }
                        }

                        // IInputElement gefunden
                        subResult = subElement as IInputElement;
                        if (subResult != null)
                        {
                            // Nur wenn es als focusierbar gekennzeichnet ist
                            Nullable<bool> subFocusable = GetFocusable(subElement);
                            // Otherwise the descendant is taken only when Focusable is explicitly
                            // true. Null is not enough here, unlike the test above.
                            if (subFocusable == true && subFocusable != null)
                            {
                                // rekursiver Aufruf
                                return this.FindFocusableElement(subElement);
                            }
                        }
                    }
                }
            }

            // Reached when no descendant matched, so the start element is returned. A null result
            // makes the press do nothing.
            return res;
        }

        #endregion
    }
}
