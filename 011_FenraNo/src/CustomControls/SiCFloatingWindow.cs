/*
 * Implements a floating tool window that stays fully on one monitor and, optionally, inside its
 * owner. It resizes through eight template thumbs, blurs the overlapping floating windows that
 * follow it in a sorted window list, fades to a frame when a watched region reports a change, and
 * closes itself when dropped over a matching dock target. A Win32 hook tracks the system move loop
 * through IsMoving. When that loop ends, the window is clamped to a screen and DockIfPossible
 * runs. Static state links all instances: a weak list of drop elements registered through
 * IsDockAreaDropElementFor, and a flag for mouse capture across floating windows. Owner moves and
 * resizes, the window's own size and location changes, and activation each recompute the bounds
 * constraints, IsOverOwnerWindow, the drop element highlights and the blur sources.
 */
using FenraNo.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using FenraNo.MarkupExtensions;
using System.Windows.Media;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Windows.Interop;
using System.Collections.ObjectModel;
using SiEffects;
using SiEffects.Behavior;
using System.Timers;
using System.Windows.Baml2006;
using System.Xaml;

namespace FenraNo.CustomControls {
    /// <summary>
    /// Steuerelement, das sich als Floating Window verhält.
    /// </summary>
    [TemplatePart(Name = "PART_BlurLayer", Type = typeof(SiCManagedEffectLayerPresenterCrystalBlurEffect))]
    [TemplatePart(Name = "PART_TransparentContent", Type = typeof(Grid))]
    public class SiCFloatingWindow : SiCWindow {

        #region Constructors

        /// <summary>
        /// Points the default style key at this type so the theme style for SiCFloatingWindow is
        /// used. It also changes the AllowClosingWithAltF4 default to false for this type only; an
        /// instance can still set it to true.
        /// </summary>
        static SiCFloatingWindow() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                    typeof(SiCFloatingWindow),
                    new FrameworkPropertyMetadata(typeof(SiCFloatingWindow))
                );

            SiCWindow.AllowClosingWithAltF4Property.OverrideMetadata(typeof(SiCFloatingWindow), new FrameworkPropertyMetadata(false));
        }

        /// <summary>
        /// Wires the window's own lifetime and layout events and creates the fade-out timer. The
        /// timer starts with the FadedOutDuration in effect at construction, normally the 250 ms
        /// default. StartFadeOut copies the current FadedOutDuration into Interval before every
        /// start, so later changes to the property still apply.
        /// </summary>
        public SiCFloatingWindow() {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            SizeChanged += OnSizeChanged;
            Activated += OnActivated;

            // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
            // OnFadedOutTimerElapsed marshals to the Dispatcher before any dependency property is
            // touched.
            _fadedOutTimer = new Timer(FadedOutDuration);
            _fadedOutTimer.Elapsed += OnFadedOutTimerElapsed;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Win32 message ids checked in WndProc: capture changed, entering and leaving the modal
        /// size/move loop, and moving, whose lParam points to the proposed drag rectangle that may
        /// be rewritten in place.
        /// </summary>
        private const int WM_CAPTURECHANGED = 533;
        private const int WM_ENTERSIZEMOVE = 561;
        private const int WM_EXITSIZEMOVE = 562;
        private const int WM_MOVING = 534;

        /// <summary>
        /// Resize thumbs taken from the template. ResizeThumb_DragDelta tells them apart by
        /// reference, so if the template has no element of a given name, that field stays null and
        /// that edge simply cannot resize.
        /// </summary>
        private Thumb _topLeftResizeThumb;
        private Thumb _topResizeThumb;
        private Thumb _topRightResizeThumb;
        private Thumb _leftResizeThumb;
        private Thumb _rightResizeThumb;
        private Thumb _bottomLeftResizeThumb;
        private Thumb _bottomResizeThumb;
        private Thumb _bottomRightResizeThumb;

        /// <summary>
        /// Blur parts: overlapping windows contribute their _partTransparentContent as sources to
        /// this window's _partBlurLayer. Either field may be null when the template lacks the
        /// element; a null blur layer makes RefreshBackgroundBlurring do nothing for this window.
        /// </summary>
        private Grid _partTransparentContent;
        private SiCManagedEffectLayerPresenterCrystalBlurEffect _partBlurLayer;

        /// <summary>
        /// Restarted by every StartFadeOut; when it elapses, EndFadeOut decides whether IsFadedOut
        /// can be cleared. The static flag below is shared by all instances and is recomputed from
        /// scratch in each EndFadeOut call.
        /// </summary>
        private Timer _fadedOutTimer;
        private static bool _isMouseCaptureWithinAnyFloatingWindow;

        /// <summary>
        /// Registry of every element whose IsDockAreaDropElementFor is non-blank, shared by all
        /// floating windows. Weak references keep registration from holding elements alive. Entries
        /// whose target was collected stay in the list and are skipped through TryGetTarget
        /// wherever the list is read.
        /// </summary>
        private static List<WeakReference<FrameworkElement>> _dockAreaDropElements = new List<WeakReference<FrameworkElement>>();

        #endregion

        #region Properties

        #region DP IsMovingPropertyKey / IsMovingProperty / IsMoving

        /// <summary>
        /// Read-only, attached and inherited, so elements inside the window can read IsMoving
        /// through GetIsMoving on themselves, while only this class can write it through the key.
        /// The change callback starts the docking check when moving ends.
        /// </summary>
        private static readonly DependencyPropertyKey _IsMovingPropertyKey =
               DependencyProperty.RegisterAttachedReadOnly(nameof(IsMoving), typeof(bool), typeof(SiCFloatingWindow),
                   new FrameworkPropertyMetadata(
                       false,
                       FrameworkPropertyMetadataOptions.Inherits,
                       OnIsMovingPropertyChanged));

        public static readonly DependencyProperty IsMovingProperty = _IsMovingPropertyKey.DependencyProperty;

        /// <summary>
        /// True from WM_ENTERSIZEMOVE until WM_EXITSIZEMOVE, or until an earlier WM_CAPTURECHANGED.
        /// The private setter makes WndProc the only writer in this class.
        /// </summary>
        public bool IsMoving {
            get {
                return GetIsMoving(this);
            }
            private set {
                SetIsMoving(this, value);
            }
        }

        [AttachedPropertyBrowsableForChildren]
        public static bool GetIsMoving(DependencyObject obj) {
            return (bool)obj.GetValue(IsMovingProperty);
        }

        private static void SetIsMoving(DependencyObject obj, bool value) {
            obj.SetValue(_IsMovingPropertyKey, value);
        }

        /// <summary>
        /// The cast filters out every object that is not a floating window itself, so inherited
        /// value changes on descendants that reach this callback have no effect.
        /// </summary>
        private static void OnIsMovingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var window = d as SiCFloatingWindow;

            if (window != null)
                window.OnIsMovingChanged();
        }

        #endregion

        #region DP IsOverOwnerWindowPropertyKey / IsOverOwnerWindowProperty / IsOverOwnerWindow

        /// <summary>
        /// Defaults to true and is inherited like IsMoving. UpdateIsOverOwnerWindow sets it to
        /// whether the owner's bounds fully contain this window's bounds. With no owner,
        /// GetOwnerBounds returns Rect.Empty, Contains is false, and the value becomes false.
        /// </summary>
        private static readonly DependencyPropertyKey _IsOverOwnerWindowPropertyKey =
               DependencyProperty.RegisterAttachedReadOnly("IsOverOwnerWindow", typeof(bool), typeof(SiCFloatingWindow),
                   new FrameworkPropertyMetadata(
                       true,
                       FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IsOverOwnerWindowProperty = _IsOverOwnerWindowPropertyKey.DependencyProperty;

        public static bool GetIsOverOwnerWindow(DependencyObject obj) {
            return (bool)obj.GetValue(IsOverOwnerWindowProperty);
        }

        private static void SetIsOverOwnerWindow(DependencyObject obj, bool value) {
            obj.SetValue(_IsOverOwnerWindowPropertyKey, value);
        }

        #endregion

        #region DP CanBeMovedProperty / CanBeMoved

        /// <summary>
        /// Read in WndProc during WM_MOVING. When false, the proposed drag rectangle is replaced by
        /// the current Bounds, so the window stays where it is while the system move loop runs.
        /// </summary>
        public static readonly DependencyProperty CanBeMovedProperty = DependencyProperty.Register(
            nameof(CanBeMoved),
            typeof(bool),
            typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(true));

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt, ob dieses Fenster verschoben werden kann.")]
        public bool CanBeMoved {
            get { return (bool)GetValue(CanBeMovedProperty); }
            set { SetValue(CanBeMovedProperty, value); }
        }

        #endregion

        #region DP CanBeMovedOutsideOwnerWindowProperty / CanBeMovedOutsideOwnerWindow

        /// <summary>
        /// When false, the window is clamped into the owner's bounds while dragging, on load, on
        /// its own size changes and when the owner resizes. It also follows the owner when the
        /// owner moves.
        /// </summary>
        public static readonly DependencyProperty CanBeMovedOutsideOwnerWindowProperty = DependencyProperty.Register(
            nameof(CanBeMovedOutsideOwnerWindow),
            typeof(bool),
            typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(true));

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt, ob dieses Fenster außerhalb des Hauptfensters verschoben werden darf.")]
        public bool CanBeMovedOutsideOwnerWindow {
            get { return (bool)GetValue(CanBeMovedOutsideOwnerWindowProperty); }
            set { SetValue(CanBeMovedOutsideOwnerWindowProperty, value); }
        }

        #endregion

        #region DP PossibleDockAreasProperty / PossibleDockAreas

        /// <summary>
        /// Delimited list of dock area names this window accepts; GetPossibleDockAreas splits it on
        /// commas, semicolons and spaces. Null or blank means the window matches no drop element.
        /// </summary>
        public static readonly DependencyProperty PossibleDockAreasProperty = DependencyProperty.Register(
            nameof(PossibleDockAreas),
            typeof(string),
            typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata());

        public string PossibleDockAreas {
            get { return (string)GetValue(PossibleDockAreasProperty); }
            set { SetValue(PossibleDockAreasProperty, value); }
        }

        #endregion

        #region Attached Property IsDockAreaDropElementForProperty / GetIsDockAreaDropElementFor / SetIsDockAreaDropElementFor

        /// <summary>
        /// Marks an element as a drop target for the named dock area. Setting a non-blank name
        /// registers the element in _dockAreaDropElements; setting null or whitespace unregisters
        /// it.
        /// </summary>
        public static readonly DependencyProperty IsDockAreaDropElementForProperty = DependencyProperty.RegisterAttached(
            "IsDockAreaDropElementFor",
            typeof(string),
            typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(null, IsDockAreaDropElementForPropertyChanged));

        public static string GetIsDockAreaDropElementFor(DependencyObject obj) {
            return (string)obj.GetValue(IsDockAreaDropElementForProperty);
        }

        public static void SetIsDockAreaDropElementFor(DependencyObject obj, string value) {
            obj.SetValue(IsDockAreaDropElementForProperty, value);
        }

        /// <summary>
        /// Only FrameworkElements are handled. For removal, the list is searched for the first live
        /// reference pointing at this element; references whose targets have been collected cannot
        /// match.
        /// </summary>
        private static void IsDockAreaDropElementForPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            var element = sender as FrameworkElement;
            if (element != null && (args.NewValue == null || args.NewValue is string)) {
                var newValue = (string)args.NewValue;

                if (!string.IsNullOrWhiteSpace(newValue)) {
                    _dockAreaDropElements.Add(new WeakReference<FrameworkElement>(element));
                } else {
                    // Element aus der Liste entfernen
                    WeakReference<FrameworkElement> weakRef = null;
                    FrameworkElement temp;
                    foreach (var r in _dockAreaDropElements) {
                        if (r.TryGetTarget(out temp) && temp == element) {
                            weakRef = r;
                            break;
                        }
                    }
                    _dockAreaDropElements.Remove(weakRef);
                }
            }
        }

        #endregion

        #region Attached Property IsDockableFloatingWindowOverPropertyKey / IsDockableFloatingWindowOverProperty / GetIsDockableFloatingWindowOver

        /// <summary>
        /// Written by UpdateDropElements for each registered drop element. It is true while a
        /// floating window lies over the element and that window's PossibleDockAreas include the
        /// element's dock area name, so styles can highlight a valid target.
        /// </summary>
        private static readonly DependencyPropertyKey IsDockableFloatingWindowOverPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            "IsDockableFloatingWindowOver",
            typeof(bool),
            typeof(SiCFloatingWindow),
            new PropertyMetadata(false));

        public static readonly DependencyProperty IsDockableFloatingWindowOverProperty = IsDockableFloatingWindowOverPropertyKey.DependencyProperty;

        public static bool GetIsDockableFloatingWindowOver(DependencyObject obj) {
            return (bool)obj.GetValue(IsDockableFloatingWindowOverProperty);
        }

        private static void SetIsDockableFloatingWindowOver(DependencyObject obj, bool value) {
            obj.SetValue(IsDockableFloatingWindowOverPropertyKey, value);
        }

        #endregion

        #region Attached Property _IsNonDockableFloatingWindowOverPropertyKey / IsNonDockableFloatingWindowOverProperty / GetIsNonDockableFloatingWindowOver

        /// <summary>
        /// Counterpart of IsDockableFloatingWindowOver: true while a floating window lies over the
        /// element but does not accept its dock area. UpdateDropElements never leaves both flags
        /// true for the same element.
        /// </summary>
        private static readonly DependencyPropertyKey _IsNonDockableFloatingWindowOverPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            "IsNonDockableFloatingWindowOver",
            typeof(bool),
            typeof(SiCFloatingWindow),
            new PropertyMetadata(false));

        public static readonly DependencyProperty IsNonDockableFloatingWindowOverProperty = _IsNonDockableFloatingWindowOverPropertyKey.DependencyProperty;

        public static bool GetIsNonDockableFloatingWindowOver(DependencyObject obj) {
            return (bool)obj.GetValue(IsNonDockableFloatingWindowOverProperty);
        }

        private static void SetIsNonDockableFloatingWindowOver(DependencyObject obj, bool value) {
            obj.SetValue(_IsNonDockableFloatingWindowOverPropertyKey, value);
        }

        #endregion

        /// <summary>
        /// Current on-screen rectangle, recomputed through GetBounds on every read rather than
        /// cached. The methods below read it repeatedly and always see the latest Left, Top and
        /// size.
        /// </summary>
        public Rect Bounds {
            get { return GetBounds(this); }
        }

        #region DP HasBlurredBackgroundProperty / HasBlurredBackground

        /// <summary>
        /// The default is true only when the crystal blur effect is globally enabled. The coerce
        /// callback also forces false whenever the effect is disabled, whatever value was set.
        /// </summary>
        public static readonly DependencyProperty HasBlurredBackgroundProperty = DependencyProperty.Register("HasBlurredBackground", typeof(bool), typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(SiCManagedEffectLayerPresenterCrystalBlurEffect.IsCrystalBlurEffectEnabled == true, null, HasBlurredBackgroundCoerceValue));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Bestimmt, ob das  Fenster seinen Hintergrund weichzeichnen soll oder nicht.")]
        public bool HasBlurredBackground {
            get { return (bool)GetValue(HasBlurredBackgroundProperty); }
            set { SetValue(HasBlurredBackgroundProperty, value); }
        }

        /// <summary>
        /// Returns baseValue AND IsCrystalBlurEffectEnabled; for example, setting true while the
        /// effect is disabled yields false. For a null baseValue, the result is true without
        /// consulting the effect flag.
        /// </summary>
        private static object HasBlurredBackgroundCoerceValue(DependencyObject sender, object baseValue) {
            bool returnValue = true;
            if (baseValue != null) {
                returnValue = (bool)baseValue == true && SiCManagedEffectLayerPresenterCrystalBlurEffect.IsCrystalBlurEffectEnabled == true;
            }
            return returnValue;
        }

        #endregion

        #region DP IsFadedOutProperty / IsFadedOut

        /// <summary>
        /// Set to true by StartFadeOut and back to false by EndFadeOut through SetCurrentValue, so
        /// a binding or local value on this property is not replaced by the timer logic.
        /// </summary>
        public static readonly DependencyProperty IsFadedOutProperty = DependencyProperty.Register("IsFadedOut", typeof(bool), typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(false));

        [Description("Bestimmt, ob das Fenster nur als Rahmen angezeigt werden soll oder der komplette Inhalt gezeigt wird.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool IsFadedOut {
            get { return (bool)GetValue(IsFadedOutProperty); }
            set { SetValue(IsFadedOutProperty, value); }
        }

        #endregion

        #region DP IsFadeOutEnabledProperty / IsFadeOutEnabled

        /// <summary>
        /// Checked together with HasBlurredBackground before a Dirty event from an influencing
        /// region starts the fade-out of this window.
        /// </summary>
        public static readonly DependencyProperty IsFadeOutEnabledProperty = DependencyProperty.Register("IsFadeOutEnabled", typeof(bool), typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(true));

        [Description("Bestimmt, ob dieses Fenster bei Änderungen am Hintergrund (siehe Attached DP InfluencesVisibility) ausgeblendet werden soll oder nicht. ")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool IsFadeOutEnabled {
            get { return (bool)GetValue(IsFadeOutEnabledProperty); }
            set { SetValue(IsFadeOutEnabledProperty, value); }
        }

        #endregion

        #region Attached Property InfluencesVisibility

        /// <summary>
        /// Attached to SiIObservableRegion elements. While true, each Dirty event of the region
        /// fades out every floating window whose Bounds intersect the reported rectangle.
        /// </summary>
        public static readonly DependencyProperty InfluencesVisibilityProperty = DependencyProperty.RegisterAttached(
            "InfluencesVisibility",
            typeof(bool),
            typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(false, InfluencesVisibilityPropertyChanged));

        [AttachedPropertyBrowsableForType(typeof(SiIObservableRegion))]
        public static bool GetInfluencesVisibility(DependencyObject obj) {
            return (bool)obj.GetValue(InfluencesVisibilityProperty);
        }

        public static void SetInfluencesVisibility(DependencyObject obj, bool value) {
            obj.SetValue(InfluencesVisibilityProperty, value);
        }

        /// <summary>
        /// Subscribes on a change to true and unsubscribes only when the old value was true, so
        /// setting the same value again never doubles the handlers. Nothing happens unless the
        /// sender is both an SiIObservableRegion and a FrameworkElement. Unloaded is hooked so the
        /// static Dirty handler is detached when the element leaves the tree.
        /// </summary>
        private static void InfluencesVisibilityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            var observableRegion = sender as SiIObservableRegion;
            var newValue = (bool)args.NewValue;
            if (observableRegion != null && args.NewValue != null && sender is FrameworkElement) {
                if (newValue) {
                    observableRegion.Dirty += OnElementInfluencingFloatingWindowVisibilityDirty;
                    (sender as FrameworkElement).Unloaded += OnUnLoadFrameworkElementInfluencingFloatingWindowVisibility;
                } else if ((bool)args.OldValue) {
                    observableRegion.Dirty -= OnElementInfluencingFloatingWindowVisibilityDirty;
                    (sender as FrameworkElement).Unloaded -= OnUnLoadFrameworkElementInfluencingFloatingWindowVisibility;
                }
            }
        }

        #endregion

        #region FadedOutDuration

        /// <summary>
        /// Milliseconds the window stays faded out after the last Dirty event. StartFadeOut copies
        /// it into the System.Timers.Timer Interval, which is also measured in milliseconds.
        /// </summary>
        public static readonly DependencyProperty FadedOutDurationProperty = DependencyProperty.Register("FadedOutDuration", typeof(double), typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(250d));

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Dauer in ms, für die das Fenster ausgeblendet werden soll, wenn an einem sich Überschneidenden SiIObservableRegion das Dirty-Event ausgelöst wird. ")]
        public double FadedOutDuration {
            get { return (double)GetValue(FadedOutDurationProperty); }
            set { SetValue(FadedOutDurationProperty, value); }
        }

        #endregion

        #region IsAutoHidingEnabled

        public static readonly DependencyProperty IsAutoHidingEnabledProperty = DependencyProperty.Register("IsAutoHidingEnabled", typeof(bool), typeof(SiCFloatingWindow),
            new FrameworkPropertyMetadata(false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt, ob für dieses Fenster das automatische Ausblenden aktiviert ist (z.B. wenn die Glasscheibe sichtbar wird).")]
        public bool IsAutoHidingEnabled {
            get { return (bool)GetValue(IsAutoHidingEnabledProperty); }
            set { SetValue(IsAutoHidingEnabledProperty, value); }
        }

        #endregion

        #endregion

        #region Events

        #region Eventhandler zur Überwachung den Hintergrund beeinflussender Elemente

        /// <summary>
        /// Detaches both handlers once the influencing element unloads. The handlers are static, so
        /// no floating window is referenced by the region's events.
        /// </summary>
        private static void OnUnLoadFrameworkElementInfluencingFloatingWindowVisibility(object sender, RoutedEventArgs e) {
            if (sender is FrameworkElement && sender is SiIObservableRegion) {
                (sender as FrameworkElement).Unloaded -= OnUnLoadFrameworkElementInfluencingFloatingWindowVisibility;
                (sender as SiIObservableRegion).Dirty -= OnElementInfluencingFloatingWindowVisibilityDirty;
            }
        }

        /// <summary>
        /// Static handler shared by all regions. It scans every window of the application, not just
        /// those of one owner, and starts the fade-out timer of each intersecting floating window
        /// that has both a blurred background and fade-out enabled. Repeated Dirty events restart
        /// the timer, so a window stays faded until FadedOutDuration passes without a new event.
        /// </summary>
        private static void OnElementInfluencingFloatingWindowVisibilityDirty(object sender, SiCEventArgs<Rect> e) {
            List<SiCFloatingWindow> intersectingWindows = FindFloatingWindowsIntersectingWithRect(e.Data, Application.Current.Windows.Cast<Window>());
            foreach (SiCFloatingWindow window in intersectingWindows) {
                if (window.HasBlurredBackground && window.IsFadeOutEnabled) {
                    window.StartFadeOut();
                }
            }
        }

        #endregion

        #region Handler, der durch den Timer aufgerufen wird zur Verarbeitung der Ausblendlogik

        /// <summary>
        /// Runs on a thread-pool thread. BeginInvoke queues EndFadeOut on the window's UI thread,
        /// where dependency properties must be accessed, without blocking the timer thread.
        /// </summary>
        private void OnFadedOutTimerElapsed(object sender, ElapsedEventArgs e) {
            this.Dispatcher.BeginInvoke(new Action(() => EndFadeOut()));
        }

        #endregion

        #endregion

        #region Event handling methods

        protected override void OnMouseEnter(MouseEventArgs e) {
            base.OnMouseEnter(e);

            if (IsFadedOut) {
                // wenn sich die Maus über dem Fenster befindet, wird es aktiviert,
                // damit der Hintergrund zum Fenster topmost wird
                // (behebt den Fehler, wenn sich das Fenster im Rahmenmodus befindet,
                //  die Maus aber noch im Fenster ist)
                this.Activate();
            }
        }

        #region WndProc

        /// <summary>
        /// Hook added in OnSourceInitialized. It tracks the system move/size loop and, for
        /// WM_MOVING, rewrites the proposed rectangle in place. handled is never set and
        /// IntPtr.Zero is returned, so default processing still runs for every message, with the
        /// altered rectangle in the WM_MOVING case.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            if (msg == WM_ENTERSIZEMOVE) {
                // der Benutzer will das Fenster verschieben
                IsMoving = true;
            } else if (msg == WM_EXITSIZEMOVE) {
                // nach dem Verschieben im gültigen Überlappungsbereich halten
                // Vorsicht: Die Laufzeit von Enter/ExitSizeMove ist auf 10 Sek. begrenzt!!!
                // http://blogs.msdn.com/oldnewthing/archive/2007/05/04/2652893.aspx
                EnsureCompletelyOnOneScreen(SiEValidBoundsStrategy.Move);
                // Clearing IsMoving after the screen clamp fires OnIsMovingChanged, which runs
                // DockIfPossible on the final position.
                IsMoving = false;
            } else if (IsMoving && msg == WM_CAPTURECHANGED) {
                // A capture change during the loop also ends moving and triggers the docking
                // check. A later WM_EXITSIZEMOVE writes false again, which is no change and raises
                // no second callback.
                IsMoving = false;
            } else if (msg == WM_MOVING) {
                // The rectangle is only rewritten when a constraint applies; with both flags true,
                // the system's proposed rectangle passes through untouched.
                if (!CanBeMoved || !CanBeMovedOutsideOwnerWindow) {
                    // Rect-Struct anpassen
                    SiCWin32Helper.Types.RECT rectStruct = (SiCWin32Helper.Types.RECT)Marshal.PtrToStructure(lParam, typeof(SiCWin32Helper.Types.RECT));
                    Rect validBounds = rectStruct.ToSystemWindowsRect();
                    if (!CanBeMoved) {
                        // auch Verschieben innerhalb des Fensters verhindern
                        validBounds = Bounds;
                    } else if (!CanBeMovedOutsideOwnerWindow) {
                        // im Ownerfenster halten
                        var ownerBounds = GetOwnerBounds();
                        // Example: owner at 0,0 sized 800x600, proposed rectangle 700,100 sized
                        // 300x200. Right is 1000 > 800, so X becomes 500 and the window stops at
                        // the owner's right edge. With no owner the bounds are empty and the
                        // rectangle is left as proposed.
                        MoveRectIntoValidBounds(ref validBounds, ownerBounds);
                    }

                    // geänderten Struct zurückschreiben
                    rectStruct = SiCWin32Helper.Types.RECT.FromSystemWindowsRect(validBounds);
                    // fDeleteOld is false because the RECT is a plain struct that owns no memory
                    // needing release before it is overwritten.
                    Marshal.StructureToPtr(rectStruct, lParam, false);
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns Rect.Empty when there is no owner. Callers depend on that: both rect-fitting
        /// helpers skip empty bounds, and Contains on an empty rectangle is false.
        /// </summary>
        private Rect GetOwnerBounds() {
            var returnValue = Rect.Empty;
            var ownerVar = Owner;

            if (ownerVar != null)
                returnValue = GetBounds(ownerVar);

            return returnValue;
        }

        private void UpdateIsOverOwnerWindow() {
            var ownerRect = GetOwnerBounds();
            SetIsOverOwnerWindow(this, ownerRect.Contains(Bounds));
        }

        #endregion

        #region Loaded

        /// <summary>
        /// On load the window is first pulled fully onto one monitor, then, if restricted, into the
        /// owner, so the owner constraint wins where they conflict. Owner events are subscribed
        /// here and removed in OnUnloaded. The owner's top-left is stored as the baseline for
        /// Owner_LocationChanged.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e) {
            EnsureCompletelyOnOneScreen(SiEValidBoundsStrategy.Move);

            if (!CanBeMovedOutsideOwnerWindow) {
                EnsureOverOwnerWindow(SiEValidBoundsStrategy.Move);
            }

            UpdateIsOverOwnerWindow();

            if (Owner != null) {
                Owner.LocationChanged += Owner_LocationChanged;
                Owner.SizeChanged += Owner_SizeChanged;
                _lastOwnerLocation = GetOwnerBounds().TopLeft;
            }
        }

        #endregion

        #region Unloaded

        /// <summary>
        /// Mirrors OnLoaded, stops the fade timer and detaches its Elapsed handler. It then
        /// recomputes the blur sources of the floating windows, since this window may have been one
        /// of them.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e) {
            if (Owner != null) {
                Owner.LocationChanged -= Owner_LocationChanged;
                Owner.SizeChanged -= Owner_SizeChanged;
            }

            _fadedOutTimer.Stop();
            _fadedOutTimer.Elapsed -= OnFadedOutTimerElapsed;

            RefreshAllBackgroundBlurring();
        }

        #endregion

        #region OwnerSizeChanged

        /// <summary>
        /// An owner resize can leave the window outside the owner, so it is moved back in when
        /// restricted. IsOverOwnerWindow and the drop highlights are refreshed in every case.
        /// </summary>
        private void Owner_SizeChanged(object sender, SizeChangedEventArgs e) {
            if (!CanBeMovedOutsideOwnerWindow) {
                EnsureOverOwnerWindow(SiEValidBoundsStrategy.Move);
            }
            UpdateIsOverOwnerWindow();
            UpdateDropElements();
        }

        #endregion

        #region OwnerLocationChanged

        /// <summary>
        /// Owner top-left as of OnLoaded or the last Owner_LocationChanged; only updated while
        /// CanBeMovedOutsideOwnerWindow is false.
        /// </summary>
        Point _lastOwnerLocation;

        /// <summary>
        /// Keeps a fixed offset to the owner. Example: the owner moves from (100,100) to (130,90),
        /// the delta is (30,-10), so Left grows by 30 and Top shrinks by 10. Windows allowed
        /// outside the owner do not follow it.
        /// </summary>
        private void Owner_LocationChanged(object sender, EventArgs e) {
            if (!CanBeMovedOutsideOwnerWindow) {
                // innerhalb des Ownerfensters verschieben
                var newOwnerLocation = GetOwnerBounds().TopLeft;
                var location = newOwnerLocation - _lastOwnerLocation;
                if (location.LengthSquared > 0d) {
                    // Abstand zum Owner behalten
                    if (location.X != 0d) {
                        Left = Left + location.X;
                    }
                    if (location.Y != 0d) {
                        Top = Top + location.Y;
                    }
                }
                _lastOwnerLocation = newOwnerLocation;
            }
            UpdateIsOverOwnerWindow();
            UpdateDropElements();
        }

        #endregion

        #region SizeChanged

        /// <summary>
        /// The first SizeChanged has a PreviousSize of 0x0 and moves the window into range, keeping
        /// its size. Later changes trim the overhanging edges instead. Unlike OnLoaded, the owner
        /// constraint is applied here before the screen constraint.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e) {
            // bei der ersten Größenänderung verschieben, ansonsten die Größe anpassen
            SiEValidBoundsStrategy strategy = SiEValidBoundsStrategy.Resize;
            if (e.PreviousSize.Equals(new Size(0d, 0d))) {
                strategy = SiEValidBoundsStrategy.Move;
            }
            if (!CanBeMovedOutsideOwnerWindow) {
                EnsureOverOwnerWindow(strategy);
            }
            EnsureCompletelyOnOneScreen(strategy);
            UpdateIsOverOwnerWindow();
            UpdateDropElements();
        }

        #endregion

        #region IsMovingChanged

        /// <summary>
        /// Only the transition to false matters: docking is attempted once the move loop has ended.
        /// </summary>
        private void OnIsMovingChanged() {
            if (!IsMoving) {
                DockIfPossible();
            }
        }

        #endregion

        #region Activated

        /// <summary>
        /// Recomputes blur for all floating windows, not only this one, because each window's
        /// sources depend on its position in the sorted window list.
        /// </summary>
        private void OnActivated(object sender, EventArgs e) {
            if (HasBlurredBackground) {
                RefreshAllBackgroundBlurring();
            }
        }

        #endregion

        #region LocationChanged

        /// <summary>
        /// Any move changes the overlaps with other floating windows and with drop elements. Blur
        /// sources, IsOverOwnerWindow and the drop highlights are therefore recomputed on every
        /// location change.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e) {
            base.OnLocationChanged(e);
            if (HasBlurredBackground) {
                RefreshAllBackgroundBlurring();
            }

            UpdateIsOverOwnerWindow();
            UpdateDropElements();
        }

        #endregion

        #endregion

        #region Other methods

        #region GetBounds

        /// <summary>
        /// Returns Rect.Empty for null. In the Normal state, the WPF Left, Top, ActualWidth and
        /// ActualHeight are used. For other window states, the rectangle comes from
        /// SiCWin32Helper.GetWindowRect instead.
        /// </summary>
        internal static Rect GetBounds(Window window) {
            if (window == null) {
                return Rect.Empty;
            }
            if (window.WindowState == WindowState.Normal) {
                return new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
            }
            return SiCWin32Helper.GetWindowRect(window);
        }

        #endregion

        #region StartFadeOut / EndFadeOut

        /// <summary>
        /// Runs on the UI thread after the timer elapses. If any floating window in the application
        /// still has mouse capture within it, the fade is extended by another FadedOutDuration;
        /// otherwise IsFadedOut is cleared. Nothing happens while IsFadedOut is already false.
        /// </summary>
        private void EndFadeOut() {
            if (IsFadedOut) {
                // Reset before the scan so a capture seen in an earlier call is not carried over;
                // the loop stops at the first floating window with capture within.
                _isMouseCaptureWithinAnyFloatingWindow = false;
                foreach (Window window in Application.Current.Windows) {
                    if (window is SiCFloatingWindow && window.IsMouseCaptureWithin) {
                        _isMouseCaptureWithinAnyFloatingWindow = window.IsMouseCaptureWithin;
                        break;
                    }
                }

                if (_isMouseCaptureWithinAnyFloatingWindow) {
                    // solange die Maus von einem Floating Window gefangen ist, weiter ausgeblendet lassen
                    StartFadeOut();
                } else {
                    SetCurrentValue(IsFadedOutProperty, false);
                }
            }
        }

        /// <summary>
        /// Stopping, setting Interval and starting again gives a full FadedOutDuration counted from
        /// now. Each call postpones EndFadeOut rather than adding a second pending one.
        /// </summary>
        private void StartFadeOut() {
            if (_fadedOutTimer.Enabled) {
                _fadedOutTimer.Stop();
            }
            _fadedOutTimer.Interval = FadedOutDuration;
            SetCurrentValue(IsFadedOutProperty, true);
            _fadedOutTimer.Start();
        }

        #endregion

        #region MoveIntoValidBounds / EnsureCompletelyOnOneScreen / IsCompletelyOnOneScreen / MoveCompletelyOnOneScreen

        /// <summary>
        /// Shifts rect without changing its size, correcting only one edge per axis, the low edge
        /// first. Example with bounds 0..1920: X=1800 and W=300 give Right 2100, so X becomes 1620;
        /// X=-20 becomes 0. A rect wider than the bounds is aligned to one edge and still overhangs
        /// the other. Empty bounds leave rect unchanged.
        /// </summary>
        private static void MoveRectIntoValidBounds(ref Rect rect, Rect validBounds) {
            if (!validBounds.IsEmpty) {
                // horizontal
                if (rect.Left < validBounds.Left) {
                    rect.X = validBounds.Left;
                } else if (rect.Right > validBounds.Right) {
                    rect.X = validBounds.Right - rect.Width;
                }
                // vertikal
                if (rect.Top < validBounds.Top) {
                    rect.Y = validBounds.Top;
                } else if (rect.Bottom > validBounds.Bottom) {
                    rect.Y = validBounds.Bottom - rect.Height;
                }
            }
        }

        /// <summary>
        /// Trims overhanging edges instead of moving. Example with bounds 0..1920: X=-50 and W=400
        /// become X=0 and W=350, keeping the right edge at 350. A side whose cut would leave zero
        /// or negative size is left alone. Both horizontal checks run, so a rect overhanging on
        /// both sides is trimmed on both.
        /// </summary>
        private void ResizeRectIntoValidBounds(ref Rect rect, Rect validBounds) {
            if (!validBounds.IsEmpty) {
                // horizontal
                if (rect.Left < validBounds.Left) {
                    // Breite um die Vergrößerung des linken Randes verkürzen
                    var width = rect.Right - validBounds.Left;
                    if (width > 0d) {
                        rect.X = validBounds.Left;
                        rect.Width = width;
                    }
                }
                if (rect.Right > validBounds.Right) {
                    // nur die Breite anpassen
                    var width = validBounds.Right - rect.Left;
                    if (width > 0d) {
                        rect.Width = width;
                    }
                }
                // vertikal
                if (rect.Top < validBounds.Top) {
                    // Höhe um die Vergrößerung des oberen Randes verkürzen
                    var height = rect.Bottom - validBounds.Top;
                    if (height > 0d) {
                        rect.Y = validBounds.Top;
                        rect.Height = height;
                    }
                }
                if (rect.Bottom > validBounds.Bottom) {
                    // nur die Höhe anpassen
                    var height = validBounds.Bottom - rect.Top;
                    if (height > 0d) {
                        rect.Height = height;
                    }
                }
            }
        }

        /// <summary>
        /// UpdateIsOverOwnerWindow runs first so the decision uses fresh bounds. The window is only
        /// moved or trimmed when the owner does not fully contain it; with no owner the target is
        /// Rect.Empty and nothing moves.
        /// </summary>
        private void EnsureOverOwnerWindow(SiEValidBoundsStrategy strategy = SiEValidBoundsStrategy.Move) {
            UpdateIsOverOwnerWindow();
            var isOverOwnerWindow = GetIsOverOwnerWindow(this);
            if (!isOverOwnerWindow) {
                MoveOverOwnerWindow(strategy);
            }
        }

        /// <summary>
        /// Reuses the screen-fitting logic with the owner's rectangle as the target.
        /// </summary>
        private void MoveOverOwnerWindow(SiEValidBoundsStrategy strategy) {
            var ownerRect = GetOwnerBounds();
            MoveWithinScreenRect(ownerRect, strategy);
        }

        /// <summary>
        /// The cheap containment test runs first; the monitor selection below runs only when no
        /// single monitor fully contains the window.
        /// </summary>
        private void EnsureCompletelyOnOneScreen(SiEValidBoundsStrategy strategy) {
            if (!IsCompletelyOnOneScreen()) {
                MoveCompletelyOnOneScreen(strategy);
            }
        }

        /// <summary>
        /// True as soon as one monitor's bounds fully contain Bounds. A window spanning two
        /// monitors returns false even if it is entirely visible.
        /// </summary>
        private bool IsCompletelyOnOneScreen() {
            foreach (var screen in System.Windows.Forms.Screen.AllScreens) {
                var screenBounds = ConvertToRect(screen.Bounds);
                if (screenBounds.Contains(Bounds))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// With one monitor, that monitor is the target. Otherwise the target is the single monitor
        /// intersecting Bounds, or the one with the largest overlap, or the one with the nearest
        /// center when none intersects. Example: a 400-wide window at X 1820 over monitors 0..1920
        /// and 1920..3840 overlaps them by 100 and 300, so it moves to the second, at X 1920.
        /// </summary>
        private void MoveCompletelyOnOneScreen(SiEValidBoundsStrategy strategy) {
            System.Windows.Forms.Screen screen;
            if (System.Windows.Forms.Screen.AllScreens.Count() == 1) {
                screen = System.Windows.Forms.Screen.AllScreens.First();
            } else {
                // zwei oder mehr Monitore sind vorhanden
                var intersectingScreens = FindIntersectingScreens(System.Windows.Forms.Screen.AllScreens);
                if (intersectingScreens.Count() == 0) {
                    // Fenster ist nicht im aktuell Bereich, daher den nähesten Monitor suchen
                    // zu keinem Monitor intersecting, also den nähesten Monitor ermitteln
                    screen = FindClosestScreen(System.Windows.Forms.Screen.AllScreens);
                } else if (intersectingScreens.Count() == 1) {
                    // nur ein Monitor überlappt
                    screen = intersectingScreens.First();
                } else {
                    // mehrere Monitore überlappen, daher den Monitor mit der größten Überlappung suchen
                    screen = FindScreenWithMaxIntersection(intersectingScreens);
                }
            }
            // FindScreenWithMaxIntersection yields null when every overlap has zero area, such as
            // a window only touching monitor edges; the window is then left where it is.
            if (screen != null) {
                var screenRect = ConvertToRect(screen.Bounds);
                MoveWithinScreenRect(screenRect, strategy);
            }
        }

        /// <summary>
        /// Works on a copy of Bounds and writes back only the components that differ, so a window
        /// already within the target gets no Left, Top, Width or Height assignment.
        /// </summary>
        private void MoveWithinScreenRect(Rect targetRect, SiEValidBoundsStrategy strategy = SiEValidBoundsStrategy.Move) {
            Rect originalRect = Bounds;
            var newRect = originalRect; // Rect ist eine struct
            if (strategy == SiEValidBoundsStrategy.Move) {
                MoveRectIntoValidBounds(ref newRect, targetRect);
            } else if (strategy == SiEValidBoundsStrategy.Resize) {
                ResizeRectIntoValidBounds(ref newRect, targetRect);
            }
            if (newRect.Left != originalRect.Left) {
                Left = newRect.Left;
            }
            if (newRect.Top != originalRect.Top) {
                Top = newRect.Top;
            }
            if (newRect.Width != originalRect.Width) {
                Width = newRect.Width;
            }
            if (newRect.Height != originalRect.Height) {
                Height = newRect.Height;
            }
        }

        /// <summary>
        /// IntersectsWith also counts rectangles that merely share an edge, so a monitor touching
        /// the window's border is included.
        /// </summary>
        private IEnumerable<System.Windows.Forms.Screen> FindIntersectingScreens(IEnumerable<System.Windows.Forms.Screen> screens) {
            List<System.Windows.Forms.Screen> intersectingScreens = new List<System.Windows.Forms.Screen>();
            foreach (var screen in screens) {
                Rect screenRect = ConvertToRect(screen.Bounds);
                if (screenRect.IntersectsWith(Bounds)) {
                    intersectingScreens.Add(screen);
                }
            }
            return intersectingScreens;
        }

        /// <summary>
        /// Scores each monitor by the area of its intersection with Bounds. The strict greater-than
        /// keeps the first monitor on ties and requires a positive area.
        /// </summary>
        private System.Windows.Forms.Screen FindScreenWithMaxIntersection(IEnumerable<System.Windows.Forms.Screen> screens) {
            System.Windows.Forms.Screen returnScreen = null;
            double maxTotalArea = 0d;
            foreach (var screen in screens) {
                Rect screenRect = ConvertToRect(screen.Bounds);
                screenRect.Intersect(Bounds);
                var totalArea = screenRect.Size.Width * screenRect.Size.Height;
                if (totalArea > maxTotalArea) {
                    maxTotalArea = totalArea;
                    returnScreen = screen;
                }
            }
            return returnScreen;
        }

        /// <summary>
        /// Uses the Euclidean distance between the window center and each monitor center; the first
        /// monitor wins ties. Example: window center (-500,300), monitor centers (960,540) and
        /// (2880,540); the first is about 1480 away and is chosen.
        /// </summary>
        private System.Windows.Forms.Screen FindClosestScreen(IEnumerable<System.Windows.Forms.Screen> screens) {
            System.Windows.Forms.Screen returnScreen = null;
            double shortestDistance = double.MaxValue;
            Point thisCenter = GetCenter(this.Bounds);
            foreach (var screen in screens) {
                Point screenCenter = GetCenter(ConvertToRect(screen.Bounds));
                Vector distance = thisCenter - screenCenter;
                var distanceLength = distance.Length;
                if (distanceLength < shortestDistance) {
                    shortestDistance = distanceLength;
                    returnScreen = screen;
                }
            }
            return returnScreen;
        }

        private static Point GetCenter(Rect rect) {
            return new Point(rect.Left + (rect.Width / 2), rect.Top + (rect.Height / 2));
        }

        private static Rect ConvertToRect(System.Drawing.Rectangle rectangle) {
            return new Rect(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
        }

        #endregion

        #region GetResizeThumbAndRegisterEvents / ResizeThumb_DragDelta

        /// <summary>
        /// Holt das übergebene Template-Element. Falls schon ein eigenes Element vorhanden ist, werden dessen Events entfernt. Das übergebene Element wird mit gültigen Events registriert.
        /// </summary>
        /// <param name="templatePart">Das Template-Element, das geholt werden soll.</param>
        /// <param name="resizeThumbField">Fieldvariable, die die Referenz auf das geholte Element aufnehmen soll.</param>
        private void GetResizeThumbAndRegisterEvents(string templatePart, ref Thumb resizeThumbField) {
            // falls das Element schon an ein Fieldvariable gebunden und mit Events gekoppelt ist, die Events entfernen
            if (resizeThumbField != null) {
                resizeThumbField.DragDelta -= ResizeThumb_DragDelta;
                resizeThumbField.MouseDoubleClick -= ResizeThumb_MouseDoubleClick;
            }

            resizeThumbField = this.GetTemplateChild(templatePart) as Thumb;

            if (resizeThumbField != null) {
                resizeThumbField.DragDelta += ResizeThumb_DragDelta;
                resizeThumbField.MouseDoubleClick += ResizeThumb_MouseDoubleClick;
            }
        }

        /// <summary>
        /// Thumbs on the left or top invert the drag delta, so dragging outward enlarges, and shift
        /// Left or Top so the opposite edge stays put. Example: the left thumb dragged +150 on a
        /// 300-wide window with MinWidth 200 gives -150, clamped to -100. Width becomes 200, and
        /// with ActualWidth reporting 200, Left moves right by 100.
        /// </summary>
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e) {
            // Does nothing for windows that cannot be resized; CanResize and CanResizeWithGrip
            // pass through.
            if (ResizeMode == System.Windows.ResizeMode.NoResize || ResizeMode == System.Windows.ResizeMode.CanMinimize)
                return;

            // im Resizemodus
            // Wert für SizeToContent setzen, damit die manuell vergrößerten Dimensionen ausgewertet werden.
            SizeToContent = System.Windows.SizeToContent.Manual;

            // Null means this thumb leaves that axis untouched. The flags say whether the window's
            // origin must move along with the size.
            double? deltaHorizontalChange = null, deltaVerticalChange = null;
            bool adjustTop = false, adjustLeft = false;

            if (sender == _topLeftResizeThumb) {
                deltaHorizontalChange = -e.HorizontalChange;
                deltaVerticalChange = -e.VerticalChange;
                adjustTop = true;
                adjustLeft = true;
            } else if (sender == _topResizeThumb) {
                deltaVerticalChange = -e.VerticalChange;
                adjustTop = true;
            } else if (sender == _topRightResizeThumb) {
                deltaHorizontalChange = e.HorizontalChange;
                deltaVerticalChange = -e.VerticalChange;
                adjustTop = true;
            } else if (sender == _leftResizeThumb) {
                deltaHorizontalChange = -e.HorizontalChange;
                adjustLeft = true;
            } else if (sender == _rightResizeThumb) {
                deltaHorizontalChange = e.HorizontalChange;
            } else if (sender == _bottomLeftResizeThumb) {
                deltaHorizontalChange = -e.HorizontalChange;
                deltaVerticalChange = e.VerticalChange;
                adjustLeft = true;
            } else if (sender == _bottomResizeThumb) {
                deltaVerticalChange = e.VerticalChange;
            } else if (sender == _bottomRightResizeThumb) {
                deltaHorizontalChange = e.HorizontalChange;
                deltaVerticalChange = e.VerticalChange;
            }

            // Breite bearbeiten
            if (deltaHorizontalChange != null) {
                // Clamps the new width into MinWidth..MaxWidth by rewriting the delta. MaxWidth
                // defaults to positive infinity, so normally only the minimum applies.
                if (this.ActualWidth + deltaHorizontalChange < this.MinWidth) {
                    deltaHorizontalChange = this.MinWidth - this.ActualWidth;
                } else if (this.ActualWidth + deltaHorizontalChange > this.MaxWidth) {
                    deltaHorizontalChange = this.MaxWidth - this.ActualWidth;
                }

                // Left is shifted by the difference in ActualWidth after Width is assigned, not by
                // the requested delta, so Left moves only as far as the width actually changed.
                double old = this.ActualWidth;
                this.Width = this.ActualWidth + deltaHorizontalChange.Value;
                var change = this.ActualWidth - old;

                if (adjustLeft) {
                    this.Left -= change;
                }
            }

            // Höhe bearbeiten
            if (deltaVerticalChange != null) {
                // Same clamping and origin correction as for the width, applied to
                // MinHeight..MaxHeight and Top.
                if (this.ActualHeight + deltaVerticalChange < this.MinHeight) {
                    deltaVerticalChange = this.MinHeight - this.ActualHeight;
                } else if (this.ActualHeight + deltaVerticalChange > this.MaxHeight) {
                    deltaVerticalChange = this.MaxHeight - this.ActualHeight;
                }

                double old = this.ActualHeight;
                this.Height = this.ActualHeight + deltaVerticalChange.Value;
                var change = this.ActualHeight - old;

                if (adjustTop) {
                    this.Top -= change;
                }
            }
        }

        /// <summary>
        /// Passt die Breite und Höhe des Windows an seinen Inhalt an
        /// </summary>
        private void ResizeThumb_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // Uses the same ResizeMode check as dragging. A later thumb drag switches
            // SizeToContent back to Manual.
            if (ResizeMode == System.Windows.ResizeMode.NoResize || ResizeMode == System.Windows.ResizeMode.CanMinimize)
                return;

            this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }

        #endregion

        #region DockIfPossible / GetDropElementsUnderThisWindow / IsMatchingDropElement / UpdateDropElements / IsElementUnderThisWindow

        /// <summary>
        /// Lazy iterator over live registered elements intersecting this window; it walks the
        /// shared list again each time it is enumerated.
        /// </summary>
        private IEnumerable<FrameworkElement> GetDropElementsUnderThisWindow() {
            foreach (var r in _dockAreaDropElements) {
                FrameworkElement element;
                if (r.TryGetTarget(out element) && IsElementUnderThisWindow(element)) {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// Compares the element's dock area name exactly and case-sensitively against each
        /// PossibleDockAreas entry. Example: "Left; Right" splits into Left and Right, so an
        /// element tagged Right matches and one tagged right does not.
        /// </summary>
        private bool IsMatchingDropElement(FrameworkElement dropElement) {
            bool returnValue = false;
            var possibleDockAreas = GetPossibleDockAreas();
            if (possibleDockAreas != null && possibleDockAreas.Any()) {
                var areaForCurrentDropElement = GetIsDockAreaDropElementFor(dropElement);
                if (possibleDockAreas.Contains(areaForCurrentDropElement)) {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Recomputes the highlight flags of every live drop element for this window. Over and
        /// accepted sets only the dockable flag, over and rejected sets only the non-dockable flag,
        /// and not over clears both.
        /// </summary>
        private void UpdateDropElements() {
            foreach (var r in _dockAreaDropElements) {
                FrameworkElement dropElement;
                if (r.TryGetTarget(out dropElement)) {
                    if (IsElementUnderThisWindow(dropElement)) {
                        var isMatchingDropElement = IsMatchingDropElement(dropElement);
                        SetIsDockableFloatingWindowOver(dropElement, isMatchingDropElement);
                        SetIsNonDockableFloatingWindowOver(dropElement, !isMatchingDropElement);
                    } else {
                        SetIsDockableFloatingWindowOver(dropElement, false);
                        SetIsNonDockableFloatingWindowOver(dropElement, false);
                    }
                }
            }
        }

        /// <summary>
        /// PointToScreen throws for a visual without a PresentationSource, so detached elements
        /// count as not under the window. The screen point is divided by SystemDpiFactors to
        /// compare it with Bounds, and the element's size comes from ActualWidth and ActualHeight.
        /// </summary>
        private bool IsElementUnderThisWindow(FrameworkElement element) {
            if (PresentationSource.FromVisual(element) == null) {
                return false;
            }
            Point pnt = element.PointToScreen(new Point(0, 0));
            pnt.X = pnt.X / SiCEffectsHelper.SystemDpiFactors.X;
            pnt.Y = pnt.Y / SiCEffectsHelper.SystemDpiFactors.Y;
            Size size = new Size(element.ActualWidth, element.ActualHeight);
            Rect elementBounds = new Rect(pnt, size);
            // A window with zero width or height never counts as lying over an element.
            Rect thisBound = this.Bounds;
            bool elementIsUnderThisWindow = thisBound.Width > 0 && thisBound.Height > 0 && elementBounds.IntersectsWith(thisBound); // >= results in intersections primarily on the right side of the boundary
            return elementIsUnderThisWindow;
        }

        /// <summary>
        /// Gibt die Liste aller Docking-Bereiche zurück, die dieses Window zur Verfügung stellt, um angedockt zu werden.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<string> GetPossibleDockAreas() {
            // Returns an empty list instead of null when PossibleDockAreas is blank, so
            // IsMatchingDropElement simply returns false.
            IEnumerable<string> returnValue = new List<string>();
            if (!string.IsNullOrWhiteSpace(PossibleDockAreas)) {
                returnValue = PossibleDockAreas.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return returnValue;
        }

        /// <summary>
        /// Only windows after this one in the given list are considered. If this window is not in
        /// the list, IndexOf returns -1 and the scan starts at index 0.
        /// </summary>
        private List<SiCFloatingWindow> FindFloatingWindowsIntersectingWithThis(List<Window> windows) {
            var returnValue = new List<SiCFloatingWindow>();
            for (var i = windows.IndexOf(this) + 1; i < windows.Count; i++) {
                if (windows[i] != null && windows[i] is SiCFloatingWindow && windows[i] != this) {
                    if (this.Bounds.IntersectsWith((windows[i] as SiCFloatingWindow).Bounds)) {
                        returnValue.Add(windows[i] as SiCFloatingWindow);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns every floating window in the sequence whose Bounds intersect the rectangle, edge
        /// contact included.
        /// </summary>
        private static List<SiCFloatingWindow> FindFloatingWindowsIntersectingWithRect(Rect intersectingRect, IEnumerable<Window> windows) {
            var returnValue = new List<SiCFloatingWindow>();
            foreach (var window in windows) {
                if (window != null && window is SiCFloatingWindow && intersectingRect.IntersectsWith((window as SiCFloatingWindow).Bounds)) {
                    returnValue.Add(window as SiCFloatingWindow);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Walks the windows in the order SortWindowsTopToBottom returns and refreshes each loaded
        /// floating window that has blur enabled. Every window receives the same list, so all judge
        /// their sources against one ordering.
        /// </summary>
        private static void RefreshAllBackgroundBlurring() {
            var windows = SiCWin32Helper.SortWindowsTopToBottom(Application.Current.Windows.Cast<Window>());
            for (var i = 0; i < windows.Count; i++) {
                var floatingWindow = windows[i] as SiCFloatingWindow;
                if (floatingWindow != null && floatingWindow.HasBlurredBackground && floatingWindow.IsLoaded) {
                    floatingWindow.RefreshBackgroundBlurring(windows);
                }
            }
        }

        /// <summary>
        /// Rebuilds this window's blur sources from the floating windows that follow it in the list
        /// and overlap it, each contributing its PART_TransparentContent. Null Sources gets a new
        /// collection via SetCurrentValue, and an empty one is filled. A non-empty one is rebuilt
        /// only when its first source or its count differs; otherwise the layer is just told to
        /// refresh. With no overlapping windows, the sources are cleared and a refresh is forced.
        /// </summary>
        private void RefreshBackgroundBlurring(List<Window> windows) {
            List<SiCFloatingWindow> intersectingWindows = FindFloatingWindowsIntersectingWithThis(windows);
            if (HasBlurredBackground && _partBlurLayer != null) {
                if (intersectingWindows.Count > 0) {
                    // falls die EffectSources nicht mehr gleich den IntersectingWindows sind, alle EffectSources löschen und anschließend IntersectingWindows zurückschreiben
                    if (_partBlurLayer.Sources != null) {
                        if (_partBlurLayer.Sources.Count > 0) {
                            if ((_partBlurLayer.Sources[0].SourceFrameworkElement != intersectingWindows[0]._partTransparentContent) ||
                                _partBlurLayer.Sources.Count != intersectingWindows.Count) //wenn die Window Layer das Gleiche bedecken, muss die IntersectingWindows Liste nicht neu neerstellt werden, da es keine Änderungen gibt.
                            {
                                while (_partBlurLayer.Sources.Count > 0) {
                                    _partBlurLayer.Sources.RemoveAt(0);
                                }

                                foreach (var w in intersectingWindows) {
                                    _partBlurLayer.Sources.Add(new SiCEffectSource(w._partTransparentContent, 1d, null, Visibility.Visible));
                                }
                            } else {
                                _partBlurLayer.SetCurrentValue(SiCEffectLayer.ForceRefreshProperty, true);
                            }
                        } else {
                            foreach (var w in intersectingWindows) {
                                _partBlurLayer.Sources.Add(new SiCEffectSource(w._partTransparentContent, 1d, null, Visibility.Visible));
                            }
                        }
                    } else {
                        var sourceBehaviors = new ObservableCollection<SiCEffectSource>();
                        foreach (var w in intersectingWindows) {
                            sourceBehaviors.Add(new SiCEffectSource(w._partTransparentContent, 1d, null, Visibility.Visible));
                        }
                        _partBlurLayer.SetCurrentValue(SiCEffectLayer.SourcesProperty, sourceBehaviors);
                    }
                } else {
                    if (_partBlurLayer.Sources != null) {
                        while (_partBlurLayer.Sources.Count > 0) {
                            _partBlurLayer.Sources.RemoveAt(0);
                        }
                    }

                    _partBlurLayer.SetCurrentValue(SiCEffectLayer.ForceRefreshProperty, true);
                }
            }
        }

        /// <summary>
        /// The hook can only be attached once the window has an HwndSource, which is available from
        /// OnSourceInitialized on. Until then WndProc receives nothing and IsMoving stays false.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e) {
            base.OnSourceInitialized(e);
            var source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null) source.AddHook(WndProc);
        }

        /// <summary>
        /// base.OnClosing raises Closing, so e.Cancel reflects the handlers' decision. The hook is
        /// removed only when the window really closes; a cancelled close keeps move tracking
        /// active.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);
            var source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null && !e.Cancel) source.RemoveHook(WndProc);
        }

        /// <summary>
        /// Runs only from OnIsMovingChanged when IsMoving turns false. It closes this window when
        /// it was released over a drop element that accepts one of its PossibleDockAreas, first
        /// clearing that element's dockable highlight. Rejected elements lose their non-dockable
        /// highlight.
        /// </summary>
        private void DockIfPossible() {
            // das Window wurde verschoben; es ist nicht nur ein Klick auf die Titelleiste
            // Ist die Maustaste beim Event-Aufruf noch gedrückt, wird das Verschieben des Fenster abgebrochen, bevor der Mauszeiger losgelassen wird.
            if (Mouse.LeftButton == MouseButtonState.Released) {
                var dropElementsUnderThisWindow = GetDropElementsUnderThisWindow();
                if (dropElementsUnderThisWindow != null) {
                    foreach (var element in dropElementsUnderThisWindow) {
                        // ist der Dropbereich gültig?
                        if (IsMatchingDropElement(element)) {
                            // das Ziel wurde erfolgreich getroffen
                            SetIsDockableFloatingWindowOver(element, false);
                            this.Close();
                        } else {
                            // verworfen -> keine Visuals für einen möglichen zukünftigen Dropvorgang anzeigen
                            SetIsNonDockableFloatingWindowOver(element, false);
                        }
                    }
                }
            }
        }

        #endregion

        #region OnApplyTemplate

        /// <summary>
        /// Re-reads all template parts each time a template is applied.
        /// GetResizeThumbAndRegisterEvents first detaches handlers from the thumbs of a previous
        /// template, so re-templating never leaves handlers on old thumbs or doubles them on the
        /// same one.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            GetResizeThumbAndRegisterEvents("PART_TopLeftResizeThumb", ref _topLeftResizeThumb);
            GetResizeThumbAndRegisterEvents("PART_TopResizeThumb", ref _topResizeThumb);
            GetResizeThumbAndRegisterEvents("PART_TopRightResizeThumb", ref _topRightResizeThumb);
            GetResizeThumbAndRegisterEvents("PART_LeftResizeThumb", ref _leftResizeThumb);
            GetResizeThumbAndRegisterEvents("PART_RightResizeThumb", ref _rightResizeThumb);
            GetResizeThumbAndRegisterEvents("PART_BottomLeftResizeThumb", ref _bottomLeftResizeThumb);
            GetResizeThumbAndRegisterEvents("PART_BottomResizeThumb", ref _bottomResizeThumb);
            GetResizeThumbAndRegisterEvents("PART_BottomRightResizeThumb", ref _bottomRightResizeThumb);

            // The as casts leave a field null when the template has no element of that name or
            // type, and the blur code checks for that before use. _partTransparentContent is
            // handed as is to other windows' blur layers.
            _partBlurLayer = this.GetTemplateChild("PART_BlurLayer") as SiCManagedEffectLayerPresenterCrystalBlurEffect;
            _partTransparentContent = this.GetTemplateChild("PART_TransparentContent") as Grid;
        }

        #endregion

        #endregion

        #region Enums

        /// <summary>
        /// Move keeps the size and shifts the rectangle into the target. Resize keeps the edges
        /// that fit and trims the ones that overhang.
        /// </summary>
        private enum SiEValidBoundsStrategy {
            Move,
            Resize
        }

        #endregion
    }
}
