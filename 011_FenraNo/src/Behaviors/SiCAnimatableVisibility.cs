/*
 * Drives an element's Visibility through visual-state animations. Attached properties on a
 * FrameworkElement lazily create one SiCAnimatableVisibility helper, which is stored in a hidden
 * attached property, and most property changes lead into UpdateVisibility. That method resolves
 * the target Visibility from the attached value, CanVisible, QueryVisible handlers and an ancestor
 * helper. It then walks the visual tree and builds StateHelper objects that either move a
 * VisualStateGroup to a Visible, Hidden or Collapsed state or chain to a descendant helper.
 * Showing sets Visibility to Visible before the animations run, while the final value is written
 * only once every StateHelper reports completion, and then Completed fires. A _supressUpdate flag
 * blocks re-entrant updates, and AnimatableOpen adapts the mechanism to SiIOpenAnimation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
using FenraNo.Animation;

namespace FenraNo.Behaviors
{
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public class SiCAnimatableVisibility : SiIOpenAnimationSource
  {
    #region static stuff

    /// <summary>
    /// SetState lets a helper drive visual-state groups of that name. Listen lets an ancestor
    /// helper take over this helper through a group of that name, as RegisterChildHelper checks.
    /// </summary>
    [Flags]
    private enum GroupMode
    {
      None = 0,
      SetState = 1,
      Listen = 2
    }
    /// <summary>
    /// One parsed VisibilityGroup entry. visibilities has bit (int)Visibility set for each allowed
    /// state, so Visible=1, Hidden=2, Collapsed=4, and 7 allows all three.
    /// </summary>
    private struct Group
    {
      public GroupMode mode;
      public string controlName;
      public string groupName;
      public int visibilities;
    }

    /// <summary>
    /// A sentinel outside Visible(0), Hidden(1) and Collapsed(2). It marks "not computed yet" in
    /// newVisibility, _oldVisibility and _defaultVisibility.
    /// </summary>
    private const Visibility VisibilityUndef = (Visibility)255;

    /// <summary>
    /// Used while VisibilityGroup is null or empty: the single group "AnimatableVisibilityStates"
    /// allows all three states with both modes.
    /// </summary>
    private static readonly Group[] DefaultVisibilityGroups = new[] { new Group { groupName = "AnimatableVisibilityStates", visibilities = 1 + 2 + 4, mode = GroupMode.SetState | GroupMode.Listen } };

    #region Dependency Properties

    /// <summary>
    /// The desired visibility. The element's real Visibility follows it only after any state
    /// animations have finished.
    /// </summary>
    public static readonly DependencyProperty VisibilityProperty = DependencyProperty.RegisterAttached("Visibility", typeof(Visibility), typeof(SiCAnimatableVisibility), new PropertyMetadata(Visibility.Visible, VisibilityPropertyChanged));

    public static readonly DependencyProperty VisualStateRootProperty = DependencyProperty.RegisterAttached("VisualStateRoot", typeof(FrameworkElement), typeof(SiCAnimatableVisibility), new FrameworkPropertyMetadata(null, VisualStateRootPropertyChanged));

    public static readonly DependencyProperty VisibilityGroupProperty = DependencyProperty.RegisterAttached("VisibilityGroup", typeof(string), typeof(SiCAnimatableVisibility), new PropertyMetadata(null, VisibilityGroupPropertyChanged));

    /// <summary>
    /// Used in place of Visible when visibility is vetoed by CanVisible, a QueryVisible handler or
    /// a non-visible ancestor helper.
    /// </summary>
    public static readonly DependencyProperty DefaultHiddenVisibilityProperty = DependencyProperty.RegisterAttached("DefaultHiddenVisibility", typeof(Visibility), typeof(SiCAnimatableVisibility), new FrameworkPropertyMetadata(Visibility.Collapsed, DefaultHiddenVisibilityPropertyChanged));

    public static readonly DependencyProperty CanVisibleProperty = DependencyProperty.RegisterAttached("CanVisible", typeof(bool), typeof(SiCAnimatableVisibility), new FrameworkPropertyMetadata(true, CanVisibleOrHiddenPropertyChanged));

    /// <summary>
    /// Holds the per-element helper. GetInitializedAnimatableVisibilityHelper creates and stores it
    /// on first use.
    /// </summary>
    internal static readonly DependencyProperty AnimatableVisibilityHelperProperty = DependencyProperty.RegisterAttached("AnimatableVisibilityHelper", typeof(SiCAnimatableVisibility), typeof(SiCAnimatableVisibility), new PropertyMetadata(default(PropertyChangedCallback)));

    #endregion

    #endregion

    private readonly FrameworkElement _attachedElement;
    /// <summary>
    /// True while UpdateVisibility runs or while a new helper seeds its attached Visibility.
    /// Property callbacks and nested update calls return at once while it is set.
    /// </summary>
    private bool _supressUpdate;
    /// <summary>
    /// The ancestor helper that chained this one through a StateHelper. UpdateVisibility consults
    /// it so this element cannot show while that ancestor is not visible.
    /// </summary>
    private SiCAnimatableVisibility _visibleParent;

    /// <summary>
    /// If the element is not loaded yet, the first full evaluation waits for Loaded, when its
    /// template and children exist.
    /// </summary>
    private SiCAnimatableVisibility(FrameworkElement attachedElement)
    {
      if (attachedElement == null) throw new ArgumentNullException("attachedFrameworkElement");
      _attachedElement = attachedElement;
      if (!attachedElement.IsLoaded)
      {
        attachedElement.Loaded += attachedElement_Loaded;
      }
    }

    private void attachedElement_Loaded(object sender, RoutedEventArgs e)
    {
      var visibility = GetVisibility(_attachedElement);
      // An Undef attached value falls back to the element's own Visibility. The update animates
      // only when the result is Visible.
      visibility = visibility == VisibilityUndef ? _attachedElement.Visibility : visibility;
      UpdateVisibility(visibility == Visibility.Visible, false);
    }

    /// <summary>
    /// The target computed by the latest UpdateVisibility. Descendant helpers read it through
    /// VisibleParent, and OnStateCompleted writes it to the element.
    /// </summary>
    internal Visibility newVisibility = VisibilityUndef;

    #region Visibility Attached Property
    [DependsOn("VisibilityGroup")]
    public static Visibility GetVisibility(UIElement obj)
    {
      return (Visibility)obj.GetValue(VisibilityProperty);
    }

    public static void SetVisibility(UIElement obj, Visibility value)
    {
      obj.SetValue(VisibilityProperty, value);
    }

    private static void VisibilityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var element = sender as FrameworkElement;
      if (element != null)
      {
        // Passes false so the helper is not seeded with element.Visibility, because the attached
        // property already holds the new value that raised this callback.
        var helper = GetInitializedAnimatableVisibilityHelper(element, false);
        if (!helper._supressUpdate)
        {
          helper.OnVisibilityChanged((Visibility)args.OldValue, (Visibility)args.NewValue);
        }
      }
    }

    private void OnVisibilityChanged(Visibility oldValue, Visibility newValue)
    {
      if (oldValue != newValue)
      {
        UpdateVisibility(true, false);
      }
    }
    #endregion

    /// <summary>
    /// The visibility the handlers were last rebuilt for. An equal result with force false skips
    /// the tree walk.
    /// </summary>
    private Visibility _oldVisibility = VisibilityUndef;

    /// <summary>
    /// Cached fallback, taken from element.Visibility the first time the attached value is Undef.
    /// </summary>
    private Visibility _defaultVisibility = VisibilityUndef;

    internal void UpdateVisibility()
    {
      UpdateVisibility(true, false);
    }

    /// <summary>
    /// Returns false when suppressed, or when animate is set and some StateHelper is still running.
    /// Returns true once the update finished synchronously. force rebuilds the handlers even if the
    /// result is unchanged.
    /// </summary>
    private bool UpdateVisibility(bool animate, bool force)
    {
      if (_supressUpdate)
      {
        return false;
      }
      // Set before any work so that nested calls from QueryVisible handlers, VisibleParent setters
      // or property callbacks bail out. The finally block clears it even if a handler throws.
      _supressUpdate = true;
      try
      {
        var element = _attachedElement;
        if (element != null)
        {
          var visibility = GetVisibility(element);
          // Resolution order is attached Visibility, then the cached default, then the element's
          // current Visibility, which is cached on first use.
          if (visibility == VisibilityUndef)
          {
            visibility = _defaultVisibility;
          }
          if (visibility == VisibilityUndef)
          {
            _defaultVisibility = visibility = element.Visibility;
          }
          newVisibility = VisibilityUndef;
          // Example: attached Visible with CanVisible false gives false here, so the else branch
          // below picks DefaultHiddenVisibility, which is Collapsed by default.
          var visibleWanted = visibility == Visibility.Visible && GetCanVisible(_attachedElement);
          // GetQueryVisible is called first, so the handlers run even when visibility is not
          // wanted.
          if (GetQueryVisible(visibleWanted) && visibleWanted)
          {
            newVisibility = Visibility.Visible;
            if (VisibleParent != null)
            {
              var parentControl = VisibleParent._attachedElement;
              // The parent helper only restricts this element when it is a visual ancestor of it.
              if (parentControl != null && parentControl.IsAncestorOf(element))
              {
                // An Undef value means the parent has not computed yet, so it computes without
                // animation. When the parent is itself mid-update, its guard makes this call
                // return at once, but its newVisibility is already set by then.
                if (VisibleParent.newVisibility == VisibilityUndef)
                {
                  VisibleParent.UpdateVisibility(false, false);
                }
                if (VisibleParent.newVisibility != Visibility.Visible)
                {
                  newVisibility = GetDefaultHiddenVisibility(element);
                }
              }
            }
          }
          else
          {
            // An explicit Hidden or Collapsed is kept as is. A vetoed Visible becomes
            // DefaultHiddenVisibility.
            if (visibility != Visibility.Visible)
            {
              newVisibility = visibility;
            }
            else
            {
              newVisibility = GetDefaultHiddenVisibility(element);
            }
          }
          if (force || _oldVisibility != newVisibility)
          {
            _oldVisibility = newVisibility;
            // Discards the previous StateHelpers and builds new ones for this target.
            UpdateVisibilityHandlers(newVisibility);
            if (newVisibility == Visibility.Visible)
            {
              // Makes the element visible before show animations start so they can be seen. Hiding
              // is deferred to OnStateCompleted.
              element.Visibility = Visibility.Visible;
            }
            if (stateHelpers.Count > 0)
            {
              foreach (var helper in stateHelpers)
              {
                helper.UpdateVisibilityState(newVisibility, animate);
              }
              // Leaves the final Visibility and the Completed event to the StateHelper callbacks,
              // which call OnStateCompleted when they finish.
              if (animate && !IsCompleted)
              {
                return false;
              }
            }
            else
            {
              // With nothing to animate, forgetting the applied value makes the next call walk the
              // tree again.
              _oldVisibility = VisibilityUndef;
            }
          }
        }
        // Applies newVisibility and raises Completed when all helpers are done. It is also reached
        // when the result did not change.
        OnStateCompleted(null);
      }
      finally
      {
        _supressUpdate = false;
      }
      return true;
    }

    #region VisualStateRoot Attached Property

    [Description("Hier kann man das Element angeben wo die VisualStateGroups dranhängen")]
    public static FrameworkElement GetVisualStateRoot(DependencyObject obj)
    {
      return (FrameworkElement)obj.GetValue(VisualStateRootProperty);
    }

    public static void SetVisualStateRoot(DependencyObject obj, FrameworkElement value)
    {
      obj.SetValue(VisualStateRootProperty, value);
    }

    private static void VisualStateRootPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var element = sender as FrameworkElement;
      if (element != null)
      {
        // Only makes sure a helper exists. Creating one runs a forced, non-animated update.
        GetInitializedAnimatableVisibilityHelper(element);
      }
    }
    #endregion

    #region VisibilityGroup Attached Property

    public static string GetVisibilityGroup(UIElement obj)
    {
      return (string)obj.GetValue(VisibilityGroupProperty);
    }

    public static void SetVisibilityGroup(UIElement obj, string value)
    {
      obj.SetValue(VisibilityGroupProperty, value);
    }

    private static void VisibilityGroupPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var element = sender as FrameworkElement;
      if (element != null)
      {
        var helper = GetInitializedAnimatableVisibilityHelper(element);
        // Parses the groups and then forces a handler rebuild. It animates only if the element is
        // currently visible on screen.
        helper.ParseVisibilityGroups((string)args.NewValue);
        helper.UpdateVisibility(helper._attachedElement.IsVisible, true);
      }
    }

    /// <summary>
    /// The parsed VisibilityGroup entries. They start as the defaults.
    /// </summary>
    private Group[] groups = DefaultVisibilityGroups;

    /// <summary>
    /// Entries are separated by ';'. A '?' prefix means Listen only and a '!' prefix means SetState
    /// only, while no prefix means both. An optional ":letters" limits the states, and an optional
    /// "Control." prefix limits the entry to an element with that Name.
    /// </summary>
    private void ParseVisibilityGroups(string str)
    {
      // Reset first, because the new array is assigned only at the end. A FormatException thrown
      // below therefore leaves the defaults in place.
      this.groups = DefaultVisibilityGroups;
      if (string.IsNullOrEmpty(str))
      {
        return;
      }
      var groupNames = str.Split(';');

      var groups = new Group[groupNames.Length];
      for (var i = 0; i < groupNames.Length; i++)
      {
        var groupName = groupNames[i];
        if (groupName.StartsWith("?"))
        {
          groups[i].mode = GroupMode.Listen;
          groupName = groupName.Substring(1);
        }
        else if (groupName.StartsWith("!"))
        {
          groups[i].mode = GroupMode.SetState;
          groupName = groupName.Substring(1);
        }
        else
        {
          groups[i].mode = GroupMode.SetState | GroupMode.Listen;
        }
        var idx = groupName.IndexOf(':');
        if (idx >= 0)
        {
          var vis = groupName.Substring(idx + 1).Split(',');
          // A single token of up to three characters is read as letters. Example: "vc" becomes
          // "v","c", giving 1|4 = 5. "visible" is longer, so it stays whole.
          if (vis.Length == 1 && vis[0].Length <= 3)
          {
            var combi = vis[0];
            vis = new string[combi.Length];
            for (var j = 0; j < combi.Length; j++)
            {
              vis[j] = combi[j].ToString();
            }
          }
          // The ':' part is cut before the '.' split. So "!Btn.States:vc" yields controlName
          // "Btn", groupName "States", mode SetState and visibilities 5.
          groupName = groupName.Substring(0, idx);
          foreach (var s in vis)
          {
            switch (s.ToLower(CultureInfo.InvariantCulture))
            {
              case "v":
              case "visible":
                groups[i].visibilities |= 1 << (int)Visibility.Visible;
                break;
              case "h":
              case "hidden":
                groups[i].visibilities |= 1 << (int)Visibility.Hidden;
                break;
              case "c":
              case "collapsed":
                groups[i].visibilities |= 1 << (int)Visibility.Collapsed;
                break;
              default:
                throw new FormatException(string.Format("Wrong format in '{0}' -> '{1}'", str, groupNames[i]));
            }
          }
        }
        else
        {
          // No ':' means all three states are allowed.
          groups[i].visibilities = 1 + 2 + 4;
        }
        idx = groupName.IndexOf('.');
        if (idx >= 0)
        {
          groups[i].controlName = groupName.Substring(0, idx);
          groups[i].groupName = groupName.Substring(idx + 1);
        }
        else
        {
          groups[i].groupName = groupName;
        }
      }
      this.groups = groups;
    }

    /// <summary>
    /// Scans the groups for a matching name whose controlName is empty or equals the control's
    /// Name, or any such name when control is null. The first match whose mode contains the
    /// requested bits returns its mask. A name match with the wrong mode leaves 1&lt;&lt;15, a bit
    /// above the three visibility bits, which is non-zero but enables no state. No match returns 0.
    /// </summary>
    private int GetAvailableStates(FrameworkElement control, string groupName, GroupMode mode)
    {
      var result = 0;
      foreach (var group in groups)
      {
        if (groupName == group.groupName)
        {
          if (string.IsNullOrEmpty(group.controlName) || control == null || group.controlName == control.Name)
          {
            if (mode == (group.mode & mode))
            {
              return group.visibilities;
            }
            result = 1 << 15;
          }
        }
      }
      return result;
    }

    #endregion

    #region DefaultHiddenVisibility Attached Property

    public static Visibility GetDefaultHiddenVisibility(DependencyObject obj)
    {
      return (Visibility)obj.GetValue(DefaultHiddenVisibilityProperty);
    }

    public static void SetDefaultHiddenVisibility(DependencyObject obj, Visibility value)
    {
      obj.SetValue(DefaultHiddenVisibilityProperty, value);
    }

    private static void DefaultHiddenVisibilityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var element = sender as FrameworkElement;
      if (element != null)
      {
        var helper = GetInitializedAnimatableVisibilityHelper(element);
        if (!helper._supressUpdate)
        {
          helper.UpdateVisibility(true, false);
        }
      }
    }

    #endregion

    #region CanVisible Attached Property

    public static bool GetCanVisible(DependencyObject obj)
    {
      return (bool)obj.GetValue(CanVisibleProperty);
    }

    public static void SetCanVisible(DependencyObject obj, bool value)
    {
      obj.SetValue(CanVisibleProperty, value);
    }

    /// <summary>
    /// Assigning a different parent re-evaluates at once, since the parent's state can now veto
    /// Visible.
    /// </summary>
    internal SiCAnimatableVisibility VisibleParent
    {
      get { return _visibleParent; }
      set
      {
        if (_visibleParent == value)
        {
          return;
        }
        _visibleParent = value;
        UpdateVisibility(true, false);
      }
    }
    private static void CanVisibleOrHiddenPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var element = sender as FrameworkElement;
      if (element != null)
      {
        var helper = GetInitializedAnimatableVisibilityHelper(element);
        if (!helper._supressUpdate)
        {
          helper.UpdateVisibility(true, false);
        }
      }
    }

    #endregion

    #region AnimatableVisibilityHelper Attached Property

    internal static SiCAnimatableVisibility GetAnimatableVisibilityHelper(DependencyObject obj)
    {
      return (SiCAnimatableVisibility)obj.GetValue(AnimatableVisibilityHelperProperty);
    }

    internal static void SetAnimatableVisibilityHelper(DependencyObject obj, SiCAnimatableVisibility value)
    {
      obj.SetValue(AnimatableVisibilityHelperProperty, value);
    }

    internal static SiCAnimatableVisibility GetInitializedAnimatableVisibilityHelper(FrameworkElement element)
    {
      // The helper is seeded with the element's Visibility only when the attached Visibility has
      // no local value.
      return GetInitializedAnimatableVisibilityHelper(element, element.ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue);
    }

    private static SiCAnimatableVisibility GetInitializedAnimatableVisibilityHelper(FrameworkElement element, bool initVisibility)
    {
      var helper = GetAnimatableVisibilityHelper(element);
      if (helper == null)
      {
        helper = new SiCAnimatableVisibility(element);
        // Suppressed so the property-changed callback raised by SetCurrentValue below does not
        // start an update before setup finishes.
        helper._supressUpdate = true;
        SetAnimatableVisibilityHelper(element, helper);
        if (initVisibility)
        {
          // SetCurrentValue changes the effective value without replacing the property's value
          // source.
          element.SetCurrentValue(VisibilityProperty, element.Visibility);
        }
        helper._supressUpdate = false;
        // A forced, non-animated first evaluation that brings the element and its visual states in
        // line with the initial value.
        helper.UpdateVisibility(false, true);
      }
      return helper;
    }
    #endregion

    /// <summary>
    /// One entry per visual-state group or chained child helper that this helper drives.
    /// UpdateVisibility waits on all of them.
    /// </summary>
    private readonly List<StateHelper> stateHelpers = new List<StateHelper>();

    private void UpdateVisibilityHandlers(Visibility visibility)
    {
      UnregisterAll();
      if (_attachedElement != null)
      {
        // forceChildren is true, so the attached element itself is never handed off to its own
        // helper.
        RegisterControl(_attachedElement, visibility, true);
      }
    }

    private void RegisterControl(FrameworkElement control, Visibility visibility, bool forceChildren)
    {
      // Force the execution of the Template...
      if (VisualTreeHelper.GetChildrenCount(control) == 0 && visibility != Visibility.Collapsed)
      {
        control.ApplyTemplate();
      }
      // When a descendant's own helper is chained, its subtree is left to that helper and is not
      // walked here.
      if (forceChildren || !RegisterChildHelper(control, visibility))
      {
        RegisterVisualState(control, visibility);
        RegisterChildren(control, visibility);
      }
    }

    /// <summary>
    /// Children that are not FrameworkElements are passed through, so their FrameworkElement
    /// descendants still get registered.
    /// </summary>
    private void RegisterChildren(DependencyObject parent, Visibility visibility)
    {
      foreach (var child in SiCVisualTreeTools.GetChildren(parent))
      {
        var control = child as FrameworkElement;
        if (control != null)
        {
          RegisterControl(control, visibility, false);
        }
        else
        {
          RegisterChildren(child, visibility);
        }
      }
    }

    /// <summary>
    /// Chains a descendant's locally stored helper when one of its Listen groups can be driven by
    /// this helper with all three states. Returns false for the attached element itself.
    /// </summary>
    private bool RegisterChildHelper(FrameworkElement control, Visibility visibility)
    {
      if (_attachedElement == control)
      {
        return false;
      }
      var child = control.ReadLocalValue(AnimatableVisibilityHelperProperty) as SiCAnimatableVisibility;
      if (child != null)
      {
        foreach (var group in child.groups)
        {
          if ((group.mode & GroupMode.Listen) != 0)
          {
            var possibleStates = GetAvailableStates(control, group.groupName, GroupMode.SetState);
            // Example: with default groups on both sides, the child listens to
            // "AnimatableVisibilityStates", and this helper returns 7 for that name, so it chains.
            if (possibleStates == (1 + 2 + 4))
            {
              stateHelpers.Add(new StateHelper(this, child));
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Finds the visual-state groups on the control's template root, and for the first group
    /// allowing the target visibility, picks a state by name suffix. The boolean result only
    /// reports whether any group name matched.
    /// </summary>
    private bool RegisterVisualState(FrameworkElement control, Visibility visibility)
    {
      var templateRoot = GetTemplateRoot(control);
      var result = false;
      if (templateRoot != null)
      {
        // Only locally set VisualStateGroups on the root are read. None gives an empty sequence.
        foreach (var grp in templateRoot.ReadLocalValue(VisualStateManager.VisualStateGroupsProperty) as IList<VisualStateGroup> ?? new VisualStateGroup[0])
        {
          var possibleStates = GetAvailableStates(control, grp.Name, GroupMode.SetState);
          if (possibleStates != 0) result = true;
          // Groups whose mask lacks the target bit are skipped. Example: target Collapsed with
          // mask 3 (v,h) skips the group.
          if (0 != (possibleStates & (1 << (int)visibility)))
          {
            VisualState targetState = null;
            foreach (VisualState state in grp.States)
            {
              Visibility stateVisibility;
              if (state.Name.EndsWith("Hidden"))
              {
                stateVisibility = Visibility.Hidden;
              }
              else if (state.Name.EndsWith("Visible"))
              {
                stateVisibility = Visibility.Visible;
              }
              else if (state.Name.EndsWith("Collapsed"))
              {
                stateVisibility = Visibility.Collapsed;
              }
              else continue;
              // An exact match wins and ends the search. For a hidden target, a non-visible state
              // of the other kind is kept as a fallback. Example: target Collapsed with states
              // "XVisible","XHidden" and mask 7 picks "XHidden".
              if (0 != (possibleStates & (1 << (int)stateVisibility)))
              {
                if (stateVisibility == visibility)
                {
                  targetState = state;
                  break;
                }
                if (visibility != Visibility.Visible && stateVisibility != Visibility.Visible)
                {
                  targetState = state;
                }
              }
            }
            // Only the first qualifying group gets a StateHelper. A null targetState yields a
            // helper that is already complete.
            stateHelpers.Add(new StateHelper(this, control, targetState, grp));
            break;
          }
        }
      }
      return result;
    }

    private void UnregisterAll()
    {
      // Each helper is disposed before removal so its event subscriptions are detached.
      for (var i = stateHelpers.Count - 1; i >= 0; --i)
      {
        stateHelpers[i].Dispose();
        stateHelpers.RemoveAt(i);
      }
    }

    private void OnStateCompleted(StateHelper stateHelper)
    {
      // Individual helpers call this as they finish. Nothing happens until all of them are
      // complete.
      if (!IsCompleted)
      {
        return;
      }
      if (newVisibility != VisibilityUndef)
      {
        var elem = _attachedElement;
        // In the designer the element's Visibility is left untouched.
        if (elem != null && !DesignerProperties.GetIsInDesignMode(_attachedElement))
        {
          elem.Visibility = newVisibility;
        }
      }
      if (Completed != null)
      {
        Completed(this, EventArgs.Empty);
      }
    }

    private bool IsCompleted
    {
      get
      {
        // True when there are no helpers at all.
        foreach (var stateHelper in stateHelpers)
        {
          if (!stateHelper.IsCompleted)
          {
            return false;
          }
        }
        return true;
      }
    }

    /// <summary>
    /// Either drives one VisualStateGroup to a chosen state or wraps a chained child helper. It
    /// reports completion to its owner through OnStateCompleted.
    /// </summary>
    private class StateHelper : IDisposable
    {
      public bool IsCompleted { get { return isCompleted == true; } }

      /// <summary>
      /// null means not started, false means a state transition is underway, and true means done.
      /// </summary>
      private bool? isCompleted;

      private SiCAnimatableVisibility animatableVisibility;
      private SiCAnimatableVisibility childAnimatableVisibility;

      private FrameworkElement control;
      private VisualState state;
      private VisualState oldState;
      private VisualStateGroup group;

      private EventHandler handler;
      private EventHandler<VisualStateChangedEventArgs> stateChangingHandler;
      private EventHandler<VisualStateChangedEventArgs> stateChangedHandler;

      public StateHelper(SiCAnimatableVisibility animatableVisibility, FrameworkElement control, VisualState state, VisualStateGroup group)
      {
        this.animatableVisibility = animatableVisibility;
        this.state = state;
        this.group = group;
        this.control = control;
        if (state != null)
        {
          group.CurrentStateChanging += (stateChangingHandler = group_CurrentStateChanging);
          group.CurrentStateChanged += (stateChangedHandler = group_CurrentStateChanged);
          // When the state has a non-empty storyboard, completion waits for the storyboard's
          // Completed event. Otherwise the group's CurrentStateChanged event finishes the helper.
          if (state.Storyboard != null && state.Storyboard.Children.Count > 0)
          {
            state.Storyboard.Completed += (handler = Completed);
          }
        }
        else
        {
          isCompleted = true;
        }
      }

      private void group_CurrentStateChanging(object sender, VisualStateChangedEventArgs e)
      {
        // Marks the transition as started only if it had not begun, and does not undo a
        // completion.
        if (!isCompleted.HasValue)
        {
          isCompleted = false;
        }
      }

      private void group_CurrentStateChanged(object sender, VisualStateChangedEventArgs e)
      {
        // With a storyboard subscription the storyboard's Completed decides instead.
        if (handler == null)
        {
          if (isCompleted != true)
          {
            isCompleted = true;
            animatableVisibility.OnStateCompleted(this);
          }
        }
      }

      public StateHelper(SiCAnimatableVisibility animatableVisibility, SiCAnimatableVisibility childAnimatableVisibility)
      {
        this.animatableVisibility = animatableVisibility;
        this.childAnimatableVisibility = childAnimatableVisibility;
        // Setting VisibleParent makes the child re-evaluate against this helper's newVisibility.
        childAnimatableVisibility.VisibleParent = animatableVisibility;
        childAnimatableVisibility.Completed += (handler = Completed);
      }
      /// <summary>
      /// The child kind runs the child's update and completes at once when that finishes
      /// synchronously, or otherwise when the child raises Completed. The visual-state kind changes
      /// the group's state.
      /// </summary>
      public void UpdateVisibilityState(Visibility newValue, bool animate)
      {
        if (childAnimatableVisibility != null)
        {
          if (isCompleted != true)
          {
            if (childAnimatableVisibility.UpdateVisibility(animate, false))
            {
              isCompleted = true;
              animatableVisibility.OnStateCompleted(this);
            }
          }
        }
        else
        {
          if (newValue == Visibility.Visible)
          {
            // Shows the control first so its show animation is visible.
            control.Visibility = Visibility.Visible;
          }
          if (this.state != null)
          {
            // GoToElementState targets the VisualStateRoot when one is set and the state differs
            // from the last request. Otherwise GoToState is called on the control itself.
            var control = SiCAnimatableVisibility.GetVisualStateRoot(this.control);
            if (control != null && state != oldState)
            {
              VisualStateManager.GoToElementState(control, state.Name, animate);
              oldState = state;
            }
            else if (this.control != null)
            {
              VisualStateManager.GoToState(this.control, state.Name, animate);
              oldState = state;

            }
          }
          // If no CurrentStateChanging fired during the call above, isCompleted is still null and
          // the helper completes now. A false value waits for a later callback.
          if (!isCompleted.HasValue)
          {
            isCompleted = true;
            animatableVisibility.OnStateCompleted(this);
          }
        }
      }

      private void Completed(object sender, EventArgs e)
      {
        // Guards against reporting completion twice.
        if (isCompleted != true)
        {
          isCompleted = true;
          animatableVisibility.OnStateCompleted(this);
        }
      }

      /// <summary>
      /// handler is detached from both the child and the storyboard because each StateHelper is
      /// only one kind, so only one of them ever received it.
      /// </summary>
      public void Dispose()
      {
        if (childAnimatableVisibility != null)
        {
          childAnimatableVisibility.Completed -= handler;
          childAnimatableVisibility = null;
        }
        if (state != null)
        {
          if(state.Storyboard != null)
          {
            state.Storyboard.Completed -= handler; 
          }
          state = null;
        }
        if (group != null)
        {
          group.CurrentStateChanging -= stateChangingHandler;
          group.CurrentStateChanged -= stateChangedHandler;
          group = null;
        }
      }

      public override string ToString()
      {
        if (childAnimatableVisibility != null)
        {
          return string.Format("StateHelper [{0}]", childAnimatableVisibility);
        }
        if (group != null && state != null)
        {
          return string.Format("StateHelper [{0},{1}.{2}]", control.Name, group.Name, state.Name);
        }
        return "StateHelper <disposed>";
      }
    }

    public event EventHandler Completed;

    /// <summary>
    /// Order is the VisualStateRoot attached value, then the Content of a UserControl or Window,
    /// then the first visual child. It returns null when there is none.
    /// </summary>
    private static FrameworkElement GetTemplateRoot(FrameworkElement control)
    {
      var root = GetVisualStateRoot(control);
      if (root != null)
      {
        return root;
      }
      var userControl = control as UserControl;
      if (userControl != null)
      {
        return userControl.Content as FrameworkElement;
      }
      var window = control as Window;
      if (window != null)
      {
        return window.Content as FrameworkElement;
      }
      if (VisualTreeHelper.GetChildrenCount(control) > 0)
      {
        return VisualTreeHelper.GetChild(control, 0) as FrameworkElement;
      }
      return null;
    }

    public override string ToString()
    {
      // Appends the element's Name, or its type's full name when the Name is blank.
      string name = null;
      if(_attachedElement != null)
      {
        var elem = _attachedElement;
        if (elem != null)
        {
          name = elem.Name;  
        }
        if (string.IsNullOrWhiteSpace(name))
        {
          name = _attachedElement.GetType().FullName;
        }
      }
      return name != null ? base.ToString() + " '" + name + "'" : base.ToString();
    }
    #region IOpenAnimatableSource Members

    internal event SiCQueryVisibleEventHandler QueryVisible
    {
      // Adding or removing a handler re-evaluates at once, so a new veto takes effect immediately.
      add
      {
        _queryVisible += value;
        UpdateVisibility(true, false);
      }
      remove
      {
        _queryVisible -= value;
        UpdateVisibility(true, false);
      }
    }

    private SiCQueryVisibleEventHandler _queryVisible;

    /// <summary>
    /// With no handlers visibility is never vetoed. Otherwise every handler sees the same args, and
    /// their final IsPotentialyVisible is returned.
    /// </summary>
    private bool GetQueryVisible(bool wantToGoVisible)
    {
      if (_queryVisible == null)
      {
        return true;
      }
      var e = new SiCQueryVisibleEventArgs(wantToGoVisible);
      _queryVisible(this, e);
      return e.IsPotentialyVisible;
    }

    /// <summary>
    /// Does nothing when the element has no helper yet.
    /// </summary>
    internal static void UpdateVisibility(UIElement cmdCtrl)
    {
      var animatableVisibility = GetAnimatableVisibilityHelper(cmdCtrl);
      if (animatableVisibility != null)
      {
        animatableVisibility.UpdateVisibility();
      }
    }

    #endregion

    /// <summary>
    /// Exposes the helper as an open/close animation. ShouldOpen vetoes visibility through
    /// QueryVisible, and IsOpen follows the element's real Visibility after each completed update.
    /// </summary>
    private class AnimatableOpen : SiIOpenAnimation, IDisposable
    {
      private readonly SiCAnimatableVisibility _target;
      private bool _shouldOpen;
      private bool _isOpen;

      public AnimatableOpen(SiCAnimatableVisibility target)
      {
        _target = target;
        // Subscribing runs an update. Because _shouldOpen starts false, the target is vetoed until
        // ShouldOpen is set true.
        target.QueryVisible += target_QueryVisible;
        target.Completed += target_Completed;
      }

      public void Dispose()
      {
        // Removing the handlers re-evaluates without the veto.
        _target.QueryVisible -= target_QueryVisible;
        _target.Completed -= target_Completed;
      }

      private void target_Completed(object sender, EventArgs e)
      {
        // Read after Completed, when the deferred Visibility has been written.
        IsOpen = _target._attachedElement.Visibility == Visibility.Visible;
      }

      private void target_QueryVisible(object sender, SiCQueryVisibleEventArgs e)
      {
        if(!ShouldOpen)
        {
          e.SetHidden();
        }
      }

      public bool ShouldOpen
      {
        get { return _shouldOpen; }
        set
        {
          if (_shouldOpen != value)
          {
            _shouldOpen = value;
            _target.UpdateVisibility();
          }
        }
      }

      public bool IsOpen
      {
        get { return _isOpen; }
        private set
        {
          if (_isOpen != value)
          {
            _isOpen = value;
            if (IsOpenChanged != null)
            {
              IsOpenChanged(this, EventArgs.Empty);
            }
          }
        }
      }

      public event EventHandler IsOpenChanged;
    }

    public SiIOpenAnimation GetAnimatableOpen()
    {
      // Each call subscribes a new adapter to this helper. The caller must Dispose it to remove
      // its veto.
      return new AnimatableOpen(this);
    }
  }
}
