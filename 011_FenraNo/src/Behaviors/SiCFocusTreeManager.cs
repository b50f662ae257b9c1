/*
 * Routes keyboard focus that lands on a root element down to the highest-priority marked subtree.
 * Giving an element a FocusPriority above zero attaches a private SiCFocusTreeHelper. On attach
 * and on every LayoutUpdated, that helper finds or creates the manager on its nearest ancestor
 * holding one, or on the root visual, and registers in the manager's priority-sorted list. A class
 * handler for GotKeyboardFocus asks the manager on the newly focused element to focus its best
 * helper, or else its own element. Helpers pick the target via FocusedElement and Focusable, may
 * wait Delay on a timer, and leave a failed attempt in static _newFocus for retry at the next
 * layout.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Collections.Generic;

namespace FenraNo.Behaviors
{
    /// <summary>
    /// Internes Helper-Object zum Verwalten des Focus innerhalb eines VisualTree
    /// Alle Elemente, die ueber die Property FocusPriority eine Priority groesser 0 erhalten sind FocusTreeHelper-Objekte eingebunden.
    /// </summary>
    public class SiCFocusTreeManager
    {

        #region DependencyProperties
        /// <summary>
        ///  DependecyProperty: FocusPriority
        /// <returns>int</returns>
        /// </summary>
        public static readonly DependencyProperty FocusPriorityProperty = DependencyProperty.RegisterAttached(
            "FocusPriority", typeof(int), typeof(SiCFocusTreeManager),
            new FrameworkPropertyMetadata(0, FocusPriorityPropertyChanged));

        /// <summary>
        /// DependecyProperty: FocusedElement
        /// <returns>IInputElement</returns>
        /// </summary>
        public static readonly DependencyProperty FocusedElementProperty
            = DependencyProperty.RegisterAttached(
                "FocusedElement", typeof(IInputElement), typeof(SiCFocusTreeManager),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// DependecyProperty: Focusable
        /// <returns>bool?</returns>
        /// </summary>
        public static readonly DependencyProperty FocusableProperty = DependencyProperty.RegisterAttached(
            "Focusable", typeof(bool?), typeof(SiCFocusTreeManager),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        ///  DependecyProperty: Delay
        /// <returns>TimeSpan</returns>
        /// </summary>
        public static readonly DependencyProperty DelayProperty = DependencyProperty.RegisterAttached(
            "Delay", typeof(TimeSpan), typeof(SiCFocusTreeManager), new FrameworkPropertyMetadata(TimeSpan.Zero));

        /// <summary>
        ///  DependecyProperty: FocusTreeManager
        /// <returns>SiCFocusTreeManager</returns>
        /// </summary>
        private static readonly DependencyProperty FocusTreeManagerProperty
            = DependencyProperty.RegisterAttached(
                "FocusTreeManager", typeof(SiCFocusTreeManager), typeof(SiCFocusTreeManager),
                new FrameworkPropertyMetadata(null, FocusTreeManagerPropertyChanged));

        #endregion DependencyProperties

        #region Members
        /// <summary>
        /// The one element this manager was attached to through the private FocusTreeManager
        /// property; SetChildFocus focuses it when no registered helper takes focus.
        /// </summary>
        private DependencyObject _attachObject;
        /// <summary>
        /// Helpers registered through UpdateRootManager, created on first Register and kept in
        /// ascending FocusPriority order by the Sort in Register, so the highest priority sits at
        /// the end.
        /// </summary>
        private List<SiCFocusTreeHelper> _treeHelperList;
        /// <summary>
        /// Static and shared by every manager and helper: the one helper whose last focus attempt
        /// failed and waits for a retry from a root's LayoutUpdated handler. It is cleared on any
        /// keyboard focus change, on a successful attempt and when that helper detaches.
        /// </summary>
        private static SiCFocusTreeHelper _newFocus;
        #endregion Members

        #region constructor, destructor
        /// <summary>
        /// Runs once before the type is first used; from then on every UIElement in the application
        /// reports GotKeyboardFocus to UIElement_GotFocus, whether or not it uses these properties.
        /// </summary>
        static SiCFocusTreeManager()
        {
            EventManager.RegisterClassHandler(typeof(UIElement), Keyboard.GotKeyboardFocusEvent,
                                              new RoutedEventHandler(UIElement_GotFocus));
        }
        #endregion constructor, destructor

        #region Methods, Attached DependencyProperty FocusPriority

        /// <summary>
        /// Ermitteln der Prioritaet des Focus
        /// </summary>
        public static int GetFocusPriority(DependencyObject obj)
        {
            return (int)obj.GetValue(FocusPriorityProperty);
        }

        /// <summary>
        /// Setzen der Prioritaet des Focus
        /// </summary>
        public static void SetFocusPriority(DependencyObject obj, int value)
        {
            obj.SetValue(FocusPriorityProperty, value);
        }

        /// <summary>
        /// Aufruf beim Update der DependencyProperty FocusPriority
        /// </summary>
        /// <param name="sender"> Element</param>
        /// <param name="args"> DependencyProperty Argumente</param>
        private static void FocusPriorityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            DependencyObject dependencyObject = sender;
            if (dependencyObject != null)
            {
                // Only whether the new value is above zero matters here; the helper reads the
                // current priority itself whenever the manager sorts.
                SiCFocusTreeHelper.UpdateHandler(sender, (int)args.NewValue);
            }
        }

        #endregion Methods, Attached DependencyProperty FocusPriority

        #region Methods, Attached DependencyProperty FocusedElement

        /// <summary>
        /// Ermitteln des Standardelements des Focus im Element
        /// </summary>
        [Description("Element auf das der Focus beim Sichtbar werden des Elements gesetzt wird")]
        public static IInputElement GetFocusedElement(DependencyObject obj)
        {
            // Read by FindFocusableElement, which ignores a value that is not a DependencyObject
            // or that fails the IsChildOf check against this element.
            return (IInputElement)obj.GetValue(FocusedElementProperty);
        }

        /// <summary>
        /// Setzen des Standardelements des Focus im Element
        /// </summary>
        public static void SetFocusedElement(DependencyObject obj, IInputElement value)
        {
            obj.SetValue(FocusedElementProperty, value);
        }
        #endregion Methods, Attached DependencyProperty FocusedElement

        #region Methods, Attached DependencyProperty Focusable

        /// <summary>
        /// Ermitteln der Focusfaehigkeit des Elements
        /// </summary>
        [Description("Bestimmt ob Focus beim Sichtbar werden des Elements auf dieses Element gesetzt wird")]
        public static bool? GetFocusable(DependencyObject obj)
        {
            // Separate from UIElement.Focusable. FindFocusableElement reads null as true for a
            // descendant that has its own FocusedElement, but as false for a plain input
            // descendant, which is therefore chosen only when this is set to true.
            return (bool?)obj.GetValue(FocusableProperty);
        }

        /// <summary>
        /// Setzen der Focusfaehigkeit des Elements
        /// </summary>
        public static void SetFocusable(DependencyObject obj, bool? value)
        {
            obj.SetValue(FocusableProperty, value);
        }

        #endregion Methods, Attached DependencyProperty Focusable

        #region Methods, Attached DependencyProperty Delay

        /// <summary>
        /// Ermitteln der Verzoegerung von Focusaenderungen im Element
        /// </summary>
        [Description("Verzögerungszeit zum setzen des Focus")]
        public static TimeSpan GetDelay(DependencyObject obj)
        {
            // Zero, the default, makes SetFocus call Focus at once; any other value starts the
            // helper's timer and reports success before focus actually moves.
            return (TimeSpan)obj.GetValue(DelayProperty);
        }

        /// <summary>
        /// Setzen der Verzoegerung fuer Focusaenderungen im Element
        /// Der Focus wird nur aktiv, wenn kein anderer Focus innerhalb der Verzoegerungszeit
        /// gesetzt wird. Wichtig fuer Elemente wie Datagrids die bei Auswahl immer ihren Eigenen Focus setzen.
        /// </summary>
        public static void SetDelay(DependencyObject obj, TimeSpan value)
        {
            obj.SetValue(DelayProperty, value);
        }
        #endregion Methods, Attached DependencyProperty Delay

        #region Methods, Attached DependencyProperty FocusTreeManager

        private static SiCFocusTreeManager GetFocusTreeManager(DependencyObject obj)
        {
            // Managers are stored only by FindRootManager, on a root visual, so this returns null
            // for every other element.
            return (SiCFocusTreeManager)obj.GetValue(FocusTreeManagerProperty);
        }

        private static void SetFocusTreeManager(DependencyObject obj, SiCFocusTreeManager value)
        {
            obj.SetValue(FocusTreeManagerProperty, value);
        }

        private static void FocusTreeManagerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Setting the same manager again must not detach and re-attach it.
            if (args.OldValue == args.NewValue) return;

            DependencyObject dependencyObject = sender;

            if (dependencyObject == null)
            {
                throw new InvalidCastException("Type of sender must be a DependencyObject");
            }

            // The old manager is detached before the new one attaches, so its LayoutUpdated
            // handler is removed first.
            if (args.OldValue != null)
            {
                ((SiCFocusTreeManager)args.OldValue).Detach(dependencyObject);
            }
            if (args.NewValue != null)
            {
                ((SiCFocusTreeManager)args.NewValue).Attach(dependencyObject);
            }
        }

        private void Attach(DependencyObject attachObject)
        {
            _attachObject = attachObject;

            var uie = attachObject as UIElement;
            if (uie != null)
            {
                // LayoutUpdated on the root is what drives retries of a pending _newFocus, see
                // uie_LayoutUpdated.
                uie.LayoutUpdated += uie_LayoutUpdated;
            }
        }

        private void Detach(DependencyObject attachObject)
        {
            _attachObject = null;

            var uie = attachObject as UIElement;
            if (uie != null)
            {
                uie.LayoutUpdated -= uie_LayoutUpdated;
            }
        }

        /// <summary>
        /// LayoutUpdated behandeln: wenn ein Layoutupdate unmittelbar auf den "neuen Focus" auftritt, diesem aktiv den Focus geben.
        /// </summary>
        private void uie_LayoutUpdated(object sender, EventArgs e)
        {
            // Copied to a local so the null check and the dispatcher lookup use the same helper
            // even if _newFocus changes meanwhile.
            var focus = _newFocus;
            if (focus != null)
            {
                // Queued on the pending helper's dispatcher at ApplicationIdle, after layout and
                // input work. LayoutUpdated can fire many times, so several retries may be queued;
                // each one re-reads _newFocus when it runs and does nothing once a focus change or
                // a success has cleared it.
                focus.AttachObject.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        // muss noch im Code verankert sein
                        if (_newFocus != null)
                        {
                            // Parameterless SetFocus places no subtree limit; on failure it sets
                            // _newFocus to this helper again, which keeps the retry alive for the
                            // next layout pass.
                            _newFocus.SetFocus();
                        }
                    }),
                    DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Registriert Objekt mit FocusPriority > 0.
        /// Focus auf hoechsten Teilbaum mit FocusPriority > 0 setzen.
        /// </summary>
        private void Register(SiCFocusTreeHelper focusTreeHelper)
        {
            // Created lazily, so a manager without helpers holds no list and SetChildFocus goes
            // straight to its own element.
            if (_treeHelperList == null)
            {
                _treeHelperList = new List<SiCFocusTreeHelper>();
            }

            // Contains keeps the same helper from being listed twice.
            if (!_treeHelperList.Contains(focusTreeHelper))
            {
                _treeHelperList.Add(focusTreeHelper);
                // Sorts by each helper's current FocusPriority through CompareTo, so helpers whose
                // priority changed since they registered are re-placed here as well.
                _treeHelperList.Sort();

                // targeted focus is in child visual tree, focus on our visual
                var parent = focusTreeHelper.AttachObject;
                // True when keyboard focus sits on the new helper's element or on one of its
                // ancestors, for example on the root itself. Focus is then pushed down, with the
                // new element passed as the limit to SetChildFocus.
                if (IsFocusedInParentPath(parent))
                {
                    // move focus to new highest scope
                    SetChildFocus(parent as UIElement);
                }
            }
        }

        private void Unregister(SiCFocusTreeHelper focusTreeHelper)
        {
            if (_treeHelperList == null)
                return;

            // Remove does nothing for a helper that is not in the list.
            _treeHelperList.Remove(focusTreeHelper);
        }

        /// <summary>
        /// Suche den FocusTreeManager im uebergeorndeten Baum.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="create">FocusTreeManager neu erstellen, wenn er nicht gefunden wurde</param>
        private static SiCFocusTreeManager FindRootManager(DependencyObject parent, bool create)
        {
            DependencyObject newParent;

            // Walks up the visual tree and checks each ancestor for a manager; the start element
            // itself is only checked when it has no parent and is its own root.
            for (; parent != null; parent = newParent)
            {
                // get manager of parent element
                newParent = VisualTreeHelper.GetParent(parent);
                if (newParent != null)
                {
                    // The first ancestor that already carries a manager wins, even if it is not
                    // the root.
                    var manager = GetFocusTreeManager(newParent);
                    if (manager != null)
                        return manager;
                }
                else
                {
                    // Top of the visual tree reached. A manager is only read or created if
                    // SiCVisualTreeTools reports this element as its own root visual; otherwise
                    // the loop ends and null is returned.
                    if (SiCVisualTreeTools.GetRootVisual(parent) == parent)
                    {
                        var manager = GetFocusTreeManager(parent);

                        if (manager == null)
                        {
                            // With create false, a root without a manager yields null.
                            if (create)
                            {
                                // create a root manager for parent
                                manager = new SiCFocusTreeManager();
                                // Storing the manager fires FocusTreeManagerPropertyChanged, which
                                // attaches it to the root and hooks its LayoutUpdated handler.
                                SetFocusTreeManager(parent, manager);
                            }
                        }

                        return manager;
                    }
                }
            }

            // Reached only for a null start element, or when the topmost element is not its own
            // root visual.
            return null;
        }

        #region install keyboard focus handler

        /// <summary>
        /// Focus behandeln. Focus auf Element oder Zweig hoher Prioritaet setzen.
        /// </summary>
        private static void UIElement_GotFocus(object sender, RoutedEventArgs e)
        {
            // zuruecksetzen auf null
            _newFocus = null;

            // Cleared before this check, so any focus change cancels a pending retry, even one to
            // an unmanaged element or one with other event data.
            var args = e as KeyboardFocusChangedEventArgs;

            if (args == null)
                return;

            var dependencyObject = args.NewFocus as DependencyObject;
            if (dependencyObject != null)
            {
                // Only elements holding a manager, that is roots, redirect focus; focus landing
                // anywhere else stays where it is.
                var manager = GetFocusTreeManager(dependencyObject);
                if (manager != null)
                {
                    // The focused root is passed as the limit, so any helper passing the check in
                    // SetFocus against it may take focus; the first success in priority order ends
                    // the search.
                    manager.SetChildFocus(args.NewFocus as UIElement);
                }
            }
        }

        /// <summary>
        /// Ueberpruefen, ob der Foucus im Baum enthalten ist.
        /// </summary>
        private static bool IsFocusedInParentPath(DependencyObject element)
        {
            if (element == null)
            {
                return false;
            }

            // Without any keyboard focus the answer is false, so registering a helper does not
            // pull focus into a tree where nothing is focused.
            var focusedElement = Keyboard.FocusedElement;
            if (focusedElement == null)
                return false;

            // Walks from the element upward, so this is true when the focused element is the
            // element itself or one of its visual ancestors, not when it lies below it.
            for (var child = element; child != null; child = VisualTreeHelper.GetParent(child))
            {
                if (child == focusedElement)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Focus an das Standardelement im Baum zurueckgeben.
        /// </summary>
        private void SetChildFocus(UIElement parent)
        {
            // find the first manager that manages an enclosed child visual tree
            if (_treeHelperList != null)
            {
                var count = _treeHelperList.Count;
                if (count > 0)
                {
                    // Iterates from the end of the ascending list, so the highest priority is
                    // tried first; for example, priorities 1, 5 and 3 are sorted to 1, 3, 5 and
                    // tried as 5, 3, 1.
                    for (var i = count - 1; i >= 0; --i)
                    {
                        var child = _treeHelperList[i];
                        // SetFocus returns false for helpers outside the limit, for invisible ones
                        // and for ones without a focusable target, and true once a delayed focus
                        // has been started.
                        if (child.SetFocus(parent))
                            return;
                    }
                }
            }

            // Fallback when no helper takes focus: the root element this manager is stored on
            // receives it, if that element is an IInputElement.
            var inputElement = _attachObject as IInputElement;
            if (inputElement != null)
                inputElement.Focus();
        }

        #endregion install keyboard focus handler

        /// <summary>
        /// Per-element companion created by UpdateHandler for elements with a FocusPriority above
        /// zero. It keeps the element registered with the right manager and performs the actual
        /// focus move, including the delayed variant.
        /// </summary>
        private class SiCFocusTreeHelper : IComparable<SiCFocusTreeHelper>
        {
            #region Members

            private DependencyObject _attachObject;
            /// <summary>
            /// The manager this helper is currently registered with; null before attachment and
            /// after Detach.
            /// </summary>
            private SiCFocusTreeManager _rootManager;
            /// <summary>
            /// Created on the first delayed focus and reused afterwards; it runs at Background
            /// priority on the element's dispatcher.
            /// </summary>
            private DispatcherTimer _timer;

            /// <summary>
            /// Holding the helper in an attached property ties it to the element and lets the
            /// static SetFocus find it again for the delayed path.
            /// </summary>
            private static readonly DependencyProperty FocusTreeHelperProperty
                = DependencyProperty.RegisterAttached(
                    "FocusTreeHelper", typeof(SiCFocusTreeHelper), typeof(SiCFocusTreeHelper),
                    new FrameworkPropertyMetadata(null, FocusTreeHelperPropertyChanged));

            #endregion Members

            #region Methods, Attached Property FocusPriority
            /// <summary>
            /// Anpassung der Mitgliedschaft in FocusTreeManager
            /// </summary>
            internal static void UpdateHandler(DependencyObject sender, int priority)
            {
                // Whether a helper already exists stands for the old state. For example, going
                // from 0 to 3 creates a helper, from 3 to 0 removes it, and from 3 to 7 keeps the
                // existing one.
                var focusTreeHandler = GetFocusTreeHelper(sender);

                bool oldFocusable = focusTreeHandler != null;
                bool newFocusable = priority > 0;

                if (newFocusable != oldFocusable)
                {
                    if (newFocusable)
                        SetFocusTreeHelper(sender, new SiCFocusTreeHelper());
                    else
                        SetFocusTreeHelper(sender, null);
                }
            }
            #endregion Methods, Attached Property FocusPriority

            #region Methods, Attached Property FocusTreeHelper

            private static SiCFocusTreeHelper GetFocusTreeHelper(DependencyObject obj)
            {
                return (SiCFocusTreeHelper)obj.GetValue(FocusTreeHelperProperty);
            }

            private static void SetFocusTreeHelper(DependencyObject obj, SiCFocusTreeHelper value)
            {
                obj.SetValue(FocusTreeHelperProperty, value);
            }

            /// <summary>
            /// DependencyProperty FocusTreeHelper gesetzt
            /// </summary>
            /// <param name="sender">The sender.</param>
            /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
            /// <exception cref="System.InvalidCastException">Type of sender must be a DependencyObject</exception>
            private static void FocusTreeHelperPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
            {
                if (args.OldValue == args.NewValue) return;

                DependencyObject dependencyObject = sender;

                if (dependencyObject == null)
                {
                    throw new InvalidCastException("Type of sender must be a DependencyObject");
                }

                // The old helper is detached, and so unregistered from its manager, before the new
                // one attaches.
                if (args.OldValue != null)
                {
                    ((SiCFocusTreeHelper)args.OldValue).Detach(dependencyObject);
                }
                if (args.NewValue != null)
                {
                    ((SiCFocusTreeHelper)args.NewValue).Attach(dependencyObject);
                }
            }
            #endregion Methods, Attached Property FocusTreeHelper

            #region Properties
            /// <summary>
            /// das Element, an dem das FocusTreeHelper-Objekt verankert ist
            /// </summary>
            public DependencyObject AttachObject
            {
                get
                {
                    return _attachObject;
                }
            }
            #endregion Properties

            #region Methods
            private void Attach(DependencyObject attachObject)
            {
                // Stored before UpdateRootManager runs, because that method returns early while
                // this is null.
                _attachObject = attachObject;

                var uie = attachObject as UIElement;
                if (uie != null)
                {
                    // Every layout pass re-checks the manager, so moving the element into another
                    // visual tree moves its registration along.
                    uie.LayoutUpdated += uie_LayoutUpdated;
                }

                UpdateRootManager();
            }

            private void Detach(DependencyObject attachObject)
            {
                var uie = attachObject as UIElement;
                if (uie != null)
                {
                    uie.LayoutUpdated -= uie_LayoutUpdated;
                }

                // Unregister runs before _attachObject is cleared, while CompareTo can still read
                // this helper's priority.
                if (_rootManager != null)
                {
                    _rootManager.Unregister(this);
                    _rootManager = null;
                }

                // A detached helper must not stay pending, so no later retry runs against a helper
                // whose element is cleared below.
                if (_newFocus == this)
                {
                    _newFocus = null;
                }

                _attachObject = null;
            }

            /// <summary>
            /// bei Layoutaenderung den zustaendigen FocusTreeManager aktualisieren
            /// </summary>
            private void uie_LayoutUpdated(object sender, EventArgs e)
            {
                UpdateRootManager();
            }

            /// <summary>
            /// FocusTreeManager updaten
            /// </summary>
            private void UpdateRootManager()
            {
                if (_attachObject == null)
                {
                    return;
                }

                // Passes create true, so the root visual gets a manager if none exists yet.
                var newRoot = FindRootManager(true);
                // Reference comparison; while the element stays under the same manager nothing
                // changes, so repeated LayoutUpdated calls do no registration work.
                if (_rootManager != newRoot)
                {
                    if (_rootManager != null)
                    {
                        _rootManager.Unregister(this);
                    }

                    _rootManager = newRoot;
                    if (newRoot != null)
                    {
                        // Register may move keyboard focus at once, see IsFocusedInParentPath.
                        newRoot.Register(this);
                    }
                }
            }

            /// <summary>
            /// Suche den FocusTreeManager im uebergeorndeten Baum.
            /// </summary>
            /// <param name="create">FocusTreeManager neu erstellen, wenn er nicht gefunden wurde</param>
            private SiCFocusTreeManager FindRootManager(bool create)
            {
                return SiCFocusTreeManager.FindRootManager(_attachObject, create);
            }

            /// <summary>
            /// einen Focus im Element setzen
            /// <param name="parent">Element, innerhalb dessen der Focus gesetzt werden darf (null: ohne Einschraenkung)</param>
            /// <returns>bool, returns true, this focus is within the enclosed visual tree</returns>
            /// </summary>
            internal bool SetFocus(UIElement parent = null)
            {
                // With no limit the helper always tries; otherwise it tries only when the limit is
                // its own element or passes the IsChildOf check with it.
                if (parent == null)
                {
                    var setFocus = SetFocus(_attachObject);
                    // A failure marks this helper as pending, so the next LayoutUpdated on the
                    // root retries it; a success clears any pending helper.
                    _newFocus = setFocus ? null : this;
                    return setFocus;
                }
                else if (parent == _attachObject || SiCVisualTreeTools.IsChildOf(parent, _attachObject))
                {
                    var setFocus = SetFocus(_attachObject);
                    _newFocus = setFocus ? null : this;

                    return setFocus;
                }

                // Outside the limit: nothing is tried and _newFocus is left as it was.
                return false;
            }
            #endregion Methods

            private static bool SetFocus(DependencyObject obj, bool useDelay = true)
            {
                // Hidden elements cannot take focus, so these report failure and leave any retry
                // to the caller.
                if (obj is UIElement && !((UIElement)obj).IsVisible)
                {
                    return false;
                }
                if (obj is UIElement3D && !((UIElement3D)obj).IsVisible)
                {
                    return false;
                }

                // ermitteln eines Focusfaehigen Elements
                var inputElement = FindFocusableElement(obj);

                // The resolved target must also allow focus through its IInputElement Focusable
                // flag; the attached Focusable only steers the search.
                if (inputElement != null && inputElement.Focusable)
                {
                    // The timer tick passes useDelay false, so the postponed attempt focuses
                    // directly instead of starting the timer again.
                    var delay = useDelay ? GetDelay(obj) : TimeSpan.Zero;
                    if (delay == TimeSpan.Zero)
                    {
                        // setze den Focus sofort

                        var temp = inputElement.Focus();
                        // Focus returns whether keyboard focus actually moved, and only then is
                        // the pending retry dropped.
                        if (temp)
                        {
                            _newFocus = null;
                        }
                        return temp;
                    }

                    // Setze den Focus mit Verzoegerung

                    var focusTreeHelper = GetFocusTreeHelper(obj);
                    // Delay is read from obj and the timer belongs to obj's helper; if obj has no
                    // helper, no timer starts but the result is still true.
                    if (focusTreeHelper != null)
                    {
                        focusTreeHelper.StartTimer(delay);
                    }
                    // Reports success before focus moves, so callers clear _newFocus; the later
                    // attempt in the timer tick does not record itself for retry if it fails.
                    return true;
                }
                return false;
            }

            private void StartTimer(TimeSpan delay)
            {
                if (_attachObject != null)
                {
                    if (_timer == null)
                    {
                        // Bound to the element's dispatcher so that Tick runs on its UI thread.
                        _timer = new DispatcherTimer(DispatcherPriority.Background, _attachObject.Dispatcher);
                        _timer.Tick += _timer_Tick;
                    }
                    _timer.Interval = delay;
                    _timer.Start();
                }
            }

            private void _timer_Tick(object sender, EventArgs e)
            {
                var timer = _timer;
                if (timer != null)
                {
                    // Stopped first so that the timer fires once for each StartTimer call.
                    timer.Stop();
                }

                if (_attachObject != null)
                {
                    SetFocus(_attachObject, false);
                }
            }

            /// <summary>
            /// Resolves the element that should actually receive focus inside element, descending
            /// through nested FocusedElement and Focusable markers.
            /// </summary>
            private static IInputElement FindFocusableElement(DependencyObject element)
            {
                // bestimmt den element auf den der Focus springen soll
                var focusedElement = GetFocusedElement(element);

                // A FocusedElement that is not a DependencyObject, or that fails the IsChildOf
                // check, is ignored. The element itself then becomes the candidate, which is null
                // if it is not an IInputElement.
                if (!(focusedElement is DependencyObject) || !SiCVisualTreeTools.IsChildOf(element, (DependencyObject)focusedElement))
                    focusedElement = element as IInputElement;

                if (focusedElement != null)
                {
                    var dependencyObject = focusedElement as DependencyObject;
                    if (dependencyObject != null)
                    {
                        IInputElement inputElement;
                        // Scans the descendants of the candidate in the order given by
                        // GetChildrenRecursive; the first match wins and the search restarts from
                        // that child.
                        foreach (DependencyObject child in SiCVisualTreeTools.GetChildrenRecursive(dependencyObject))
                        {
                            inputElement = GetFocusedElement(child);
                            // A descendant with its own FocusedElement qualifies unless its
                            // attached Focusable is explicitly false.
                            if (inputElement != null && (GetFocusable(child) ?? true) && SiCVisualTreeTools.IsChildOf(dependencyObject, child))
                            {
                                return FindFocusableElement(child);
                            }
                            inputElement = child as IInputElement;
                            // A plain input descendant qualifies only when its attached Focusable
                            // is explicitly true.
                            if (inputElement != null && (GetFocusable(child) ?? false))
                            {
                                return FindFocusableElement(child);
                            }
                        }
                    }
                }

                // No descendant qualified, so the candidate itself is the target.
                return focusedElement;
            }

            #region IComparable<FocusManager> implementation
            /// <summary>
            /// Vergleichsfaehigkeit fuer neue Helper
            /// </summary>
            public int CompareTo(SiCFocusTreeHelper other)
            {
                // Orders by FocusPriority so that List.Sort puts the highest priority last. A
                // helper without an element counts as -1, and null sorts before every helper; for
                // example, priorities 2 and 5 compare negative, placing 2 first.
                if (this == other)
                {
                    return 0;
                }

                if (other == null)
                {
                    return 1;
                }

                var x = _attachObject != null ? GetFocusPriority(_attachObject) : -1;
                var y = other._attachObject != null ? GetFocusPriority(other._attachObject) : -1;

                return x.CompareTo(y);
            }
            #endregion IComparable<FocusManager> implementation
        }
        #endregion methods

    }
}
