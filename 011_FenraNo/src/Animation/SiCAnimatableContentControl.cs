/*
 * Controls when a content change becomes visible, so that open and close animations can run around
 * it. A coerce callback on Content keeps the old content while an animation or a close delay is
 * running, and a read-only state property tracks each phase. Any property value that offers an
 * open animation is registered as a child. The control tells each child to open or close through
 * ShouldOpen, and the child reports back through IsOpenChanged. Every finished step moves the
 * state on and coerces Content again, which applies the value that was held back; OpenContent
 * mirrors Content only while the state is Opend.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace FenraNo.Animation
{
    /// <summary>
    /// Diese Klasse stellt das Basiselement für Bubbles dar, also alles was mit einem "Schubb" oder Animationsimpuls rein- oder rausfährt.
    /// Ausschließliche Nutzung ist dieser Klasse als Templatebasis zu sehen. Diese Klasse ist daher eher für fortgeschrittene Designer im Einsatz und bedarf daher auch eines gewissen Verständnisses um Templates korrekt auf
    /// deren Basis zu designen. 
    /// </summary>
    public class SiCAnimatableContentControl : ContentControl
    {
        /// <summary>
        /// Registered animatable children, keyed by the DependencyProperty whose value supplied
        /// them. OnPropertyChanged adds and removes entries, and UpdateChildren and
        /// Child_IsOpenChanged walk them.
        /// </summary>
        public ListDictionary _animatableDic;
        /// <summary>
        /// Timer for the running close delay. It is non-null only from entering InCloseDelay until
        /// StopTimer, so a later coerce can cancel it.
        /// </summary>
        private DispatcherTimer _closeDelayTimer;

        public static readonly DependencyProperty CurrentAnimatationBehaviorProperty;

        private static readonly DependencyPropertyKey CurrentAnimatationStatePropertyKey;

        public static readonly DependencyProperty CurrentAnimatationStateProperty;

        private static readonly DependencyPropertyKey OpenContentPropertyKey;

        public static readonly DependencyProperty OpenContentProperty;

        public static readonly DependencyProperty CloseDelayProperty;

        #region [properties]

        #region dependencyproperties

        /// <summary>
        /// Gibt zurück oder setzt einen Wert der bestimmt wie dieses Control beim Content-Wechsel animiert wird.
        /// </summary>
        #region public SiEAnimatationBehavior CurrentAnimatationBehavior

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert der bestimmt wie dieses Control beim Content-Wechsel animiert wird.")]
        public SiEAnimatationBehavior CurrentAnimatationBehavior
        {
            get { return (SiEAnimatationBehavior) GetValue(CurrentAnimatationBehaviorProperty); }
            set { SetValue(CurrentAnimatationBehaviorProperty, value); }
        }

        /// <summary>
        /// Coerces Content again so that the new behavior applies to the current content at once.
        /// </summary>
        private static void CurrentAnimatationBehaviorPropertyChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            sender.CoerceValue(ContentProperty);
        }

        #endregion //public SiEAnimatationBehavior CurrentAnimatationBehaviour

        /// <summary>
        /// Gibt zurück oder setzt (privat) den Status der Animation.
        /// </summary>
        #region readonly System.Windows.DependencyProperty CurrentAnimatationStateProperty

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt (privat) den Status der Animation.")]
        public SiEAnimatationState CurrentAnimatationState
        {
            get { return (SiEAnimatationState) GetValue(CurrentAnimatationStatePropertyKey.DependencyProperty); }
            private set { SetValue(CurrentAnimatationStatePropertyKey, value); }
        }

        private static void CurrentAnimatationStateChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // OpenContent equals Content only in Opend and is null in every other state. Content
            // is read at the moment the state changes, so when coercion sets Opend before the new
            // value is stored, OpenContent briefly holds the old content until CheckAnimation
            // updates it.
            sender.SetValue(
                OpenContentPropertyKey,
                (SiEAnimatationState) args.NewValue == SiEAnimatationState.Opend
                    ? sender.GetValue(ContentProperty)
                    : null);
        }

        #endregion //readonly System.Windows.DependencyProperty CurrentAnimatationState

        /// <summary>
        /// Gibt den Content zurück wenn dieser auch wirklich fertig animiert / geöffnet vorliegt.
        /// </summary>
        #region public object OpenContent

        [System.ComponentModel.Description("Gibt den Content zurück wenn dieser auch wirklich fertig animiert / geöffnet vorliegt.")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(false)]
        public object OpenContent
        {
            // ReSharper disable once ArrangeModifiersOrder
            get { return GetValue(OpenContentProperty); }
        }

        #endregion //public object OpenContent

        /// <summary>
        /// Gibt zurück oder setzt einen Wert der bestimmt wie lange der alte Inhalt sichtbar bleibt beim Contentwechsel auf null.Wenn vorher ein neuer Content kommt wird die 
        /// eingestellte Animation ausgeführt.
        /// </summary>
        #region public TimeSpan CloseDelay

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert der bestimmt wie lange der alte Inhalt sichtbar bleibt beim Contentwechsel " +
            "auf null.Wenn vorher ein neuer Content kommt wird die eingestellte Animation ausgeführt.")]
        [System.ComponentModel.Browsable(true)]
        public TimeSpan CloseDelay
        {
            get { return (TimeSpan) GetValue(CloseDelayProperty); }
            set { SetValue(CloseDelayProperty, value); }
        }
        #endregion //public TimeSpan CloseDelay

        #endregion //dependencyproperties

        #endregion //properties

        #region [methods]

        #region constructors

        public SiCAnimatableContentControl()
        {
            // OnPropertyChanged indexes this dictionary on every property change, so it is created
            // once per instance.
            _animatableDic = new ListDictionary();
        }

        #region overridden

        static SiCAnimatableContentControl()
        {
            // The default None lets content changes pass straight through without animation and
            // without touching the state.
            CurrentAnimatationBehaviorProperty = DependencyProperty.Register(
                "CurrentAnimatationBehavior",
                typeof (SiEAnimatationBehavior),
                typeof (SiCAnimatableContentControl),
                new FrameworkPropertyMetadata(
                    SiEAnimatationBehavior.None,
                    CurrentAnimatationBehaviorPropertyChanged));
            // Callers can only read the phase; this class changes it through the key. It starts at
            // Closed, and every change updates OpenContent.
            CurrentAnimatationStatePropertyKey = DependencyProperty.RegisterReadOnly(
                "CurrentAnimatationState",
                typeof (SiEAnimatationState),
                typeof (SiCAnimatableContentControl),
                new PropertyMetadata(SiEAnimatationState.Closed, CurrentAnimatationStateChanged));
            CurrentAnimatationStateProperty = CurrentAnimatationStatePropertyKey.DependencyProperty;
            OpenContentPropertyKey = DependencyProperty.RegisterReadOnly(
                "OpenContent",
                typeof (object),
                typeof (SiCAnimatableContentControl),
                new PropertyMetadata(null));
            OpenContentProperty = OpenContentPropertyKey.DependencyProperty;

            // A value of zero turns the close delay off.
            CloseDelayProperty = DependencyProperty.Register(
                "CloseDelay",
                typeof (TimeSpan),
                typeof (SiCAnimatableContentControl),
                new FrameworkPropertyMetadata(TimeSpan.Zero));
            // The coerce callback decides whether a content change is held back or allowed; the
            // change callback starts the open animation once a new value is actually stored.
            ContentProperty.OverrideMetadata(
                typeof (SiCAnimatableContentControl),
                new FrameworkPropertyMetadata(ContentPropertyChanged, ContentCoerceValue));
        }

        /// <summary>
        /// Returning the current content refuses the change for now. The requested base value stays
        /// stored and is tried again on the next CoerceValue, which FinishInAnimation, the
        /// close-delay tick and a behavior change all call.
        /// </summary>
        private static object ContentCoerceValue(DependencyObject sender, object value)
        {
            var sac = (SiCAnimatableContentControl) sender;

            SiEAnimatationState _oldState = sac.CurrentAnimatationState;

            object _oldContent = sender.GetValue(ContentProperty);

            // The same content in a settled state (Closed with null, or Opend with an object)
            // needs no animation and is kept.
            if (_oldContent == value)
            {
                switch (_oldState)
                {
                    case SiEAnimatationState.Closed:
                        if (value == null)
                            return _oldContent;
                        break;

                    case SiEAnimatationState.Opend:
                        if (value != null)
                            return _oldContent;
                        break;
                }
            }

            // While an open or close animation runs, every change waits; FinishInAnimation coerces
            // again when the step is done.
            switch (_oldState)
            {
                case SiEAnimatationState.InCloseAnimation:
                case SiEAnimatationState.InOpenAnimation:
                    return _oldContent;
            }

            SiEAnimatationBehavior _animatationBehavior = sac.CurrentAnimatationBehavior;

            if (_animatationBehavior == SiEAnimatationBehavior.None)
                return value;

            // Something is shown, so it may have to close first. Unless the behavior is
            // AnimateOnContentChanged, only a change to null closes; a non-null change replaces
            // the content further down.
            if (_oldContent != null && _oldState != SiEAnimatationState.Closed)
            {
                // A null again during the close delay starts the delay anew instead of dropping the
                // content without its close animation.
                if (_animatationBehavior == SiEAnimatationBehavior.AnimateOnContentChanged ||
                    _oldState != SiEAnimatationState.InCloseDelay || value == null)
                {
                    if (_animatationBehavior == SiEAnimatationBehavior.AnimateOnContentChanged ||
                        value == null)
                    {
                        TimeSpan _closeDelay = sac.CloseDelay;
                        // Taken together with the conditions above, the delay applies only when
                        // the value is null and the delay is not zero. For example, with a
                        // CloseDelay of 2 s and content A set to null, A stays visible in
                        // InCloseDelay. After 2 s the tick sets ShouldCloseAnimation, which skips
                        // this branch and starts the close animation.
                        if (_oldState != SiEAnimatationState.ShouldCloseAnimation &&
                            (_animatationBehavior != SiEAnimatationBehavior.AnimateOnContentChanged ||
                             value == null) && _closeDelay != TimeSpan.Zero)
                        {
                            sac.CurrentAnimatationState = SiEAnimatationState.InCloseDelay;
                            sac.StopTimer();
                            sac._closeDelayTimer = new DispatcherTimer {Interval = _closeDelay};
                            sac._closeDelayTimer.Tick += sac.CloseDelayTimer_Tick;
                            sac._closeDelayTimer.Start();
                            return _oldContent;
                        }

                        // Any pending delay is cancelled before the content closes or opens again.
                        sac.StopTimer();
                        // Content set back to the same object during the delay cancels the close,
                        // and the control stays open without animation.
                        if (_oldState == SiEAnimatationState.InCloseDelay && value == _oldContent && value != null)
                        {
                            sac.CurrentAnimatationState = SiEAnimatationState.Opend;
                            return _oldContent;
                        }

                        // Starts the close animation. With no registered children, UpdateChildren
                        // finishes it synchronously, so the state is Closed again at the check
                        // below and the new value can go on to open.
                        sac.CurrentAnimatationState = SiEAnimatationState.InCloseAnimation;
                        sac.UpdateChildren(false);
                        // Children are still animating, so the old content stays until their
                        // IsOpenChanged ends the step and Content is coerced again.
                        if (sac.CurrentAnimatationState != SiEAnimatationState.Closed &&
                            sac.CurrentAnimatationState != SiEAnimatationState.Opend)
                            return _oldContent;
                    }
                }
            }

            if (value != null)
            {
                sac.StopTimer();
                // Opening is animated when every change animates, or when nothing was shown
                // before. Otherwise the new content replaces the old one directly in Opend.
                if (_animatationBehavior == SiEAnimatationBehavior.AnimateOnContentChanged || _oldContent == null ||
                    _oldState == SiEAnimatationState.Closed)
                {
                    sac.CurrentAnimatationState = SiEAnimatationState.ShouldOpenAnimation;
                    // When the value equals the current content, WPF raises no property change, so
                    // the call that ContentPropertyChanged would make is made here to start the
                    // open animation.
                    if (_oldContent == value)
                        sac.CheckAnimation(value);
                }
                else
                {
                    sac.CurrentAnimatationState = SiEAnimatationState.Opend;
                }
            }

            return value;
        }

        private static void ContentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var sac = sender as SiCAnimatableContentControl;
            if (sac != null)
            {
                // Runs only after a coerced value has actually been stored as the effective
                // Content.
                sac.CheckAnimation(args.NewValue);
            }
        }

        #endregion //overridden

        #region helper function

        /// <summary>
        /// Sets ShouldOpen on all registered children, or finishes the animation directly if there are none.
        /// </summary>
        public void UpdateChildren(bool _shouldOpen)
        {
            // Each child is told to open or close, and the control then waits for IsOpenChanged.
            // With no children, the step ends at once.
            if (_animatableDic != null && _animatableDic.Count != 0)
            {
                // iterate throught all Childres or base-Templates to set is Open 
                foreach (SiIOpenAnimation _element in _animatableDic.Values)
                {
                    _element.ShouldOpen = _shouldOpen;
                }
            }
            else
            {
                // If we don't have any children that might take part on the In and Out 
                // animations, we want to call the FinishInAnimation function 
                FinishInAnimation();
            }
        }

        /// <summary>
        /// Only the two running animation states move on; every other state is left as it is. The
        /// coerce afterwards applies any value requested during the animation.
        /// </summary>
        private void FinishInAnimation()
        {
            switch (CurrentAnimatationState)
            {
                case SiEAnimatationState.InCloseAnimation:
                    CurrentAnimatationState = SiEAnimatationState.Closed;
                    break;

                case SiEAnimatationState.InOpenAnimation:
                    CurrentAnimatationState = SiEAnimatationState.Opend;
                    break;
            }

            CoerceValue(ContentProperty);
        }

        /// <summary>
        /// In Opend this refreshes OpenContent, because the state change ran before the value was
        /// stored. In ShouldOpenAnimation it starts the open animation on the children.
        /// </summary>
        private void CheckAnimation(object newContent)
        {
            switch (CurrentAnimatationState)
            {
                case SiEAnimatationState.Opend:
                    SetValue(OpenContentPropertyKey, newContent);
                    break;

                case SiEAnimatationState.ShouldOpenAnimation:
                    if (CurrentAnimatationBehavior != SiEAnimatationBehavior.None)
                    {
                        CurrentAnimatationState = SiEAnimatationState.InOpenAnimation;
                        UpdateChildren(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Stops and drops the close-delay timer, and does nothing when none is running.
        /// </summary>
        private void StopTimer()
        {
            // ReSharper disable once ConvertIfStatementToSwitchStatement
            if (_closeDelayTimer != null)
            {
                _closeDelayTimer.Stop();
                _closeDelayTimer = null;
            }
        }

        #endregion //helper function

        #endregion //constructors

        #region interface implementations

        #region protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)

        /// <summary>
        /// Every property change is checked. A value that is an SiIOpenAnimation, or an
        /// SiIOpenAnimationSource that supplies one, becomes the registered child for that
        /// property, and the child it replaces is unsubscribed. Setting the property to anything
        /// else removes the entry.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            var _new = e.NewValue as SiIOpenAnimation;

            if (_new == null && e.NewValue is SiIOpenAnimationSource)
            {
                _new = ((SiIOpenAnimationSource) e.NewValue).GetAnimatableOpen();
            }

            // ListDictionary returns null for a missing key, so a property that had no child gives
            // null here.
            var _old = _animatableDic[e.Property] as SiIOpenAnimation;

            // Assigning the same child again changes nothing, so it is never subscribed twice.
            if (!ReferenceEquals(_old, _new))
            {
                if (_old != null)
                {
                    _old.IsOpenChanged -= Child_IsOpenChanged;
                    // A child made here from an SiIOpenAnimationSource is released with it.
                    if (!ReferenceEquals(_old, e.OldValue))
                        (_old as IDisposable)?.Dispose();
                    if (_new == null)
                        _animatableDic.Remove(e.Property);
                }
                if (_new != null)
                {
                    _new.IsOpenChanged += Child_IsOpenChanged;
                    _animatableDic[e.Property] = _new;
                }
            }
        }

        #endregion

        #region public void Child_IsOpenChanged(object sender, EventArgs e)

        /// <summary>
        /// Finishes the running animation when the IsOpen state of a registered child changes.
        /// </summary>
        public void Child_IsOpenChanged(object sender, EventArgs e)
        {
            // While an open or close animation runs, the step finishes only once every child has
            // reached the target IsOpen state.
            foreach (SiIOpenAnimation _element in _animatableDic.Values)
            {
                if ((CurrentAnimatationState == SiEAnimatationState.InOpenAnimation && !_element.IsOpen) ||
                    (CurrentAnimatationState == SiEAnimatationState.InCloseAnimation && _element.IsOpen))
                {
                    return;
                }
            }

            // EXIT the Animatable state back to either Open or Closed     
            FinishInAnimation();
        }

        #endregion

        #region timer helpers

        /// <summary>
        /// Ends the close delay. The ShouldCloseAnimation state stops the next coerce from starting
        /// another delay, so the held-back null goes through the close animation.
        /// </summary>
        private void CloseDelayTimer_Tick(object sender, EventArgs e)
        {
            StopTimer();
            CurrentAnimatationState = SiEAnimatationState.ShouldCloseAnimation;
            CoerceValue(ContentProperty);
        }

        #endregion //timer helpers

        #endregion //interface implementations

        #endregion //methods
    }
}
