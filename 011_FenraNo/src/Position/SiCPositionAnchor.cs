/*
 * Ties a position key pattern to one UI element and works out a hotspot point inside that
 * element's content bounds for a context node. Attach and Detach hook the element's events, and
 * UpdateRegistration registers the anchor with SiCContextManager only while it has a key and a
 * loaded element; otherwise it removes the anchor from the manager. The anchor watches IsSelected
 * or Selected properties on the element or its visual descendants. InvalidateSelection combines
 * those values into ContextNode.IsViewSelected and records SelectionPosition. Static methods
 * manage the attached SiCPositionAnchorCollection of any DependencyObject, and Readonly blocks
 * changes to the key and position properties through a coerce callback.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;

using System.Windows.Media;
using FenraNo.ContextFx;
using System.Windows.Controls;

namespace FenraNo.Position
{
  /// <summary>
  /// XAML content of an anchor element sets KeyPattern, and the type converter lets an anchor be
  /// written as attribute text.
  /// </summary>
  [ContentProperty("KeyPattern")]
  [TypeConverter(typeof(SiCPositionAnchorConverter))]
  public class SiCPositionAnchor : SiCBindableObject,SiIContextAnchor
  {
    /// <summary>
    /// Maps each tracked element, either the associated element or a descendant, to the descriptor
    /// of its IsSelected or Selected property. FindDependencyPropertyDescriptor fills it; Detach
    /// and a resize of an ItemsControl empty it.
    /// </summary>
    private Dictionary<object, DependencyPropertyDescriptor> _selectedDescriptorList;
    /// <summary>
    /// Written only through the explicit SiIContextAnchor.ContextNode setter, which also
    /// re-evaluates selection.
    /// </summary>
    private SiCContextNode _contextNode;

    public SiCPositionAnchor()
      :this(null)
    {
    }

    public SiCPositionAnchor(SiIPositionKey keyPattern)
    {
      // KeyPattern is set before the dictionary exists, so a non-null key's change callback
      // reaches UpdateRegistration with no element and a null dictionary; that is why
      // UpdateRegistration tests the dictionary for null.
      KeyPattern=keyPattern;
      _selectedDescriptorList = new Dictionary<object,DependencyPropertyDescriptor>();
    }

    public SiIPositionKey KeyPattern
    {
      get { return (SiIPositionKey)GetValue(KeyPatternProperty); }
      set { SetValue(KeyPatternProperty,value); }
    }

    /// <summary>
    /// The third metadata argument is the coerce callback, so with Readonly true any different key
    /// throws before the change callback re-runs registration.
    /// </summary>
    public static readonly DependencyProperty KeyPatternProperty=
      DependencyProperty.Register("KeyPattern", typeof(SiIPositionKey), typeof(SiCPositionAnchor),
                                  new FrameworkPropertyMetadata(null, OnKeyPropertyChanged,
                                                                (dobj, val) => ((SiCPositionAnchor)dobj).CheckReadonly(KeyPatternProperty,val)));

    private static void OnKeyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCPositionAnchor anchor=sender as SiCPositionAnchor;
      if (anchor!=null) 
        anchor.UpdateRegistration(anchor._associatedElement);
    }

    /// <summary>
    /// Called on Attach, Detach, Loaded, Unloaded, key changes and resizes, so it must be
    /// repeatable. When the anchor is active it registers with the manager, makes sure the element
    /// sends layout-changed messages, and re-hooks every selection descriptor. When inactive it
    /// removes the anchor from the manager's Anchors and unhooks the descriptors.
    /// </summary>
    private void UpdateRegistration(DependencyObject associatedElement)
    {
      if (KeyPattern!=null && IsActive ) // KeyPattern=null and IsActive is for Transparent supporting
      {
        SiCContextManager.Instance.UpdateAnchorRegistration(this, true);
        SiCLayoutChangedToContextMessager.EnsureLayoutChanged(associatedElement);
        if (_selectedDescriptorList!=null)
          foreach (KeyValuePair<object, DependencyPropertyDescriptor> desc in _selectedDescriptorList)
          {
            // Removing before adding keeps exactly one IsSelectedChanged subscription per tracked
            // element, however often registration re-runs.
            desc.Value.RemoveValueChanged(desc.Key,IsSelectedChanged);
            desc.Value.AddValueChanged(desc.Key,IsSelectedChanged);
            // If a watched property already reads true while the node's view is selected, the node
            // is marked selected at once instead of waiting for a change event.
            if ((bool)desc.Value.GetValue(desc.Key) && ContextNode!=null && ContextNode.IsViewSelected)
              ContextNode.IsSelected = true;
          }
      }
      else
      {
        SiCContextManager.Instance.Anchors.Remove(this);
        if (_selectedDescriptorList != null)
          foreach (KeyValuePair<object, DependencyPropertyDescriptor> desc in _selectedDescriptorList)
            desc.Value.RemoveValueChanged(desc.Key,IsSelectedChanged);
      }
    }

    /// <summary>
    /// True only for a FrameworkElement that is loaded; an anchor on any other DependencyObject
    /// never registers with the manager.
    /// </summary>
    protected bool IsActive
    {
      get
      {
        if (_associatedElement==null)
          return false;
        else
        {
          var element=_associatedElement as FrameworkElement;
          return (element!=null && element.IsLoaded);
        }
      }
    }

    #region Selection

    /// <summary>
    /// Offset of the last selected tracked element's screen origin from the main window's screen
    /// origin; InvalidateSelection writes it.
    /// </summary>
    public Point SelectionPosition
    {
      get { return (Point)GetValue(SelectionPositionProperty); }
      set { SetValue(SelectionPositionProperty,value); }
    }

    public static readonly DependencyProperty SelectionPositionProperty=
      DependencyProperty.Register("SelectionPosition", typeof(Point), typeof(SiCPositionAnchor));
    
    #endregion Selection

    #region Position Calculation

    /// <summary>
    /// Relative by default. In Relative mode X is a fraction of the content width; any other unit
    /// adds X as an absolute offset (see CalcHotSpotCoordinate).
    /// </summary>
    public SiEPositionUnit XPositionUnit
    {
      get { return (SiEPositionUnit)GetValue(XPositionUnitProperty); }
      set { SetValue(XPositionUnitProperty,value); }
    }

    public static readonly DependencyProperty XPositionUnitProperty=
      DependencyProperty.Register("XPositionUnit", typeof(SiEPositionUnit), typeof(SiCPositionAnchor),
                                  new FrameworkPropertyMetadata(SiEPositionUnit.Relative,
                                                                OnPositionUnitPropertyChanged, 
                                                                (dobj, val) => ((SiCPositionAnchor)dobj).CheckReadonly(XPositionUnitProperty, val)));

    public SiEPositionUnit YPositionUnit
    {
      get { return (SiEPositionUnit)GetValue(YPositionUnitProperty); }
      set { SetValue(YPositionUnitProperty,value); }
    }

    public static readonly DependencyProperty YPositionUnitProperty=
      DependencyProperty.Register("YPositionUnit", typeof(SiEPositionUnit), typeof(SiCPositionAnchor),
                                  new FrameworkPropertyMetadata(SiEPositionUnit.Relative,
                                                                OnPositionUnitPropertyChanged, 
                                                                (dobj, val) => ((SiCPositionAnchor)dobj).CheckReadonly(YPositionUnitProperty, val)));

    [TypeConverter(typeof(SiCPositionHorizontalConverter))]
    public double X
    {
      get { return (double)GetValue(XProperty); }
      set { SetValue(XProperty,value); }
    }

    /// <summary>
    /// NaN is the default and means auto: the centre in Relative mode, the left edge otherwise. The
    /// attribute converter also turns keyword text into negative or positive infinity.
    /// </summary>
    public static readonly DependencyProperty XProperty=
      DependencyProperty.Register("X", typeof(double),typeof(SiCPositionAnchor), 
                                  new FrameworkPropertyMetadata(Double.NaN,
                                                                OnPositionUnitPropertyChanged, 
                                                                (dobj, val) => ((SiCPositionAnchor)dobj).CheckReadonly(XProperty, val)));

    [TypeConverter(typeof(SiCPositionVerticalConverter))]
    public double Y
    {
      get { return (double)GetValue(YProperty); }
      set { SetValue(YProperty, value); }
    }

    public static readonly DependencyProperty YProperty =
      DependencyProperty.Register("Y", typeof(double),typeof(SiCPositionAnchor),
                                  new FrameworkPropertyMetadata(Double.NaN,
                                                                OnPositionUnitPropertyChanged,
                                                                (dobj, val) => ((SiCPositionAnchor)dobj).CheckReadonly(YProperty, val)));

    /// <summary>
    /// Shared by X, Y and both unit properties; any change only asks the attached context node, if
    /// there is one, to recompute its position.
    /// </summary>
    private static void OnPositionUnitPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCPositionAnchor anchor=sender as SiCPositionAnchor;
      if (anchor!=null) anchor.UpdatePosition();
    }

    private void UpdatePosition()
    {
      if (ContextNode!=null)
      {
        ContextNode.UpdateContextPosition();
      }
    }

    #endregion Position Calculation

    #region Readability
    /// <summary>
    /// Guards only the properties whose metadata routes through CheckReadonly (KeyPattern, X, Y and
    /// both units); Readonly and Fixed themselves stay writable.
    /// </summary>
    public bool Readonly
    {
      get { return (bool)GetValue(ReadonlyProperty); }
      set { SetValue(ReadonlyProperty,value); }
    }

    public static readonly DependencyProperty ReadonlyProperty=
      DependencyProperty.Register("Readonly", typeof(bool), typeof(SiCPositionAnchor),
                                  new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Runs as a coerce callback and returns the value unchanged. It throws only when Readonly is
    /// true and the value differs from the current one, so assigning the same value again passes.
    /// </summary>
    private object CheckReadonly(DependencyProperty dprop,object newValue)
    {
      if (Readonly && !Object.Equals(GetValue(dprop),newValue))
        throw new InvalidOperationException(String.Format("SiCPositionAnchor '{0}' is Readonly. You must set 'Readonly = false' first.", this));
      return newValue;
    }
    #endregion Readability

    #region Managing
    /// <summary>
    /// The collection enforces Fixed: Clear skips such anchors, removing or replacing them throws,
    /// and SetKey never rewrites their key.
    /// </summary>
    public bool Fixed
    {
      get { return (bool)GetValue(FixedProperty); }
      set { SetValue(FixedProperty, value); }
    }

    public static readonly DependencyProperty FixedProperty=
      DependencyProperty.Register("Fixed", typeof(bool), typeof(SiCPositionAnchor),
                                  new FrameworkPropertyMetadata(false));
    #endregion

    #region Attached-Property: PositionAnchorsProperty + KeyProperty

    /// <summary>
    /// Called by the collection after the anchor is stored. Loaded and Unloaded share one handler
    /// because UpdateRegistration reads IsLoaded itself. An ItemsControl also gets visibility and
    /// size hooks because its selectable children can appear later. The descriptor search runs
    /// before registration so the descriptors are hooked in the same pass.
    /// </summary>
    internal void Attach(DependencyObject associatedElement)
    {
      _associatedElement=associatedElement;
      if ( associatedElement is FrameworkElement)
      {
        FrameworkElement element = (FrameworkElement)associatedElement;
        element.Loaded+=AssociatedElementLoaded;
        element.Unloaded+=AssociatedElementLoaded;

        if (associatedElement is System.Windows.Controls.ItemsControl)
        {
          ((System.Windows.Controls.ItemsControl)associatedElement).IsVisibleChanged += SiCPositionAnchor_IsVisibleChanged;
          ((System.Windows.Controls.ItemsControl)associatedElement).SizeChanged += SiCPositionAnchor_SizeChanged;
        }

        FindDependencyPropertyDescriptor(element);
      }
      UpdateRegistration(associatedElement);
    }

    /// <summary>
    /// Runs only for a visible ItemsControl with nonzero width. The old descriptors are unhooked
    /// before the map is cleared so no stale handlers stay behind. The map is then rebuilt,
    /// re-registered, and selection is re-evaluated for this anchor and for the node's context
    /// group.
    /// </summary>
    void SiCPositionAnchor_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      ItemsControl itemsControl = sender as ItemsControl;
      if (itemsControl != null && itemsControl.IsVisible && itemsControl.ActualWidth > 0)
      {
        foreach (KeyValuePair<object, DependencyPropertyDescriptor> desc in _selectedDescriptorList)
          desc.Value.RemoveValueChanged(desc.Key,IsSelectedChanged);
        _selectedDescriptorList.Clear();
        FindDependencyPropertyDescriptor((FrameworkElement)_associatedElement);
        UpdateRegistration(_associatedElement);
        InvalidateSelection();
        if (ContextNode != null && ContextNode.ContextGroup != null)
        {
          ContextNode.ContextGroup.InvalidateSelection();
        }
      }
    }

    void SiCPositionAnchor_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // On hiding, the size handler is removed and added again, which leaves exactly one
      // subscription.
      if (!(bool) e.NewValue)
      {
        ((ItemsControl) sender).SizeChanged -= SiCPositionAnchor_SizeChanged;
        ((ItemsControl) sender).SizeChanged += SiCPositionAnchor_SizeChanged;
      }
    }

    /// <summary>
    /// Checks IsSelected and then Selected on the element's own type. Only when neither exists does
    /// it search the visual descendants for Selected.
    /// </summary>
    private void FindDependencyPropertyDescriptor(FrameworkElement associatedElement)
    {
      var ownerType=associatedElement.GetType();
      var descIsSelected=DependencyPropertyDescriptor.FromName("IsSelected", ownerType, ownerType);
      if (descIsSelected!=null)
        _selectedDescriptorList.Add(associatedElement, descIsSelected);
      var descSelected= DependencyPropertyDescriptor.FromName("Selected", ownerType, ownerType);
      if (descSelected != null)
        _selectedDescriptorList.Add(associatedElement, descSelected);

      // Some element 'associatedElement' doesn't implement IsSelected or Selected property in .NET :-(, but maybe the child?
      if (_selectedDescriptorList.Count == 0)
        FindDependencyPropertyDescriptors(new DependencyObject[] {associatedElement});
    }

    /// <summary>
    /// Searches level by level. Descendants that have a Selected property are recorded and not
    /// descended into; all others, including null entries, are queued for the next level. The
    /// recursion stops only when a level yields no children.
    /// </summary>
    private void FindDependencyPropertyDescriptors(IEnumerable<DependencyObject> parents)
    {
      List<DependencyObject> childrenToSearch = new List<DependencyObject>();

      foreach (DependencyObject element in SiCVisualTreeTools.GetChildren(parents))
      {
        if (element != null)
        {
          var ownerType = element.GetType();
          var descSelected = DependencyPropertyDescriptor.FromName("Selected", ownerType, ownerType);
          if (descSelected != null && !_selectedDescriptorList.ContainsKey(element))
            _selectedDescriptorList.Add(element, descSelected);
          else
            childrenToSearch.Add(element); // Search later
        }
        else
          childrenToSearch.Add(element); // Search later
      }

      if (childrenToSearch.Count != 0)
        FindDependencyPropertyDescriptors(childrenToSearch);
    }

    /// <summary>
    /// Requests for any other element are ignored. _associatedElement is cleared first so IsActive
    /// is false and UpdateRegistration takes the removal branch, unhooking descriptors before the
    /// map is emptied.
    /// </summary>
    internal void Detach(DependencyObject associatedElement)
    {
      if (associatedElement == this._associatedElement)
      {
        this._associatedElement=null;
        if (associatedElement is FrameworkElement)
        {
          FrameworkElement element=(FrameworkElement)associatedElement;
          element.Loaded-=AssociatedElementLoaded;
          element.Unloaded-=AssociatedElementLoaded;
          element.IsVisibleChanged -= SiCPositionAnchor_IsVisibleChanged;
          element.SizeChanged -= SiCPositionAnchor_SizeChanged;
        }
        UpdateRegistration(associatedElement);
        _selectedDescriptorList.Clear();
      }
    }

    /// <summary>
    /// Handles both Loaded and Unloaded; UpdateRegistration decides from IsLoaded.
    /// </summary>
    private void AssociatedElementLoaded(object sender,RoutedEventArgs e)
    {
      UpdateRegistration(_associatedElement);
    }

    /// <summary>
    /// Raised when the watched property changes on any tracked element; the node is marked selected
    /// only while its view counts as selected.
    /// </summary>
    void IsSelectedChanged(object sender,EventArgs e)
    {
      InvalidateSelection();
      if (ContextNode!=null && ContextNode.IsViewSelected)
        ContextNode.IsSelected=true;
    }

    /// <summary>
    /// ORs the values of all tracked properties: a bool counts directly, a bool? counts only when
    /// it has a value, and null is skipped. For example, with two tracked items reading false and
    /// true, IsViewSelected becomes true. Each element reading true overwrites SelectionPosition,
    /// so the last one enumerated wins. Tracked keys are cast to FrameworkElement for that
    /// position.
    /// </summary>
    public void InvalidateSelection()
    {
      if (ContextNode!=null && _selectedDescriptorList!=null)
      {
        bool selected=false;
        foreach (KeyValuePair<object, DependencyPropertyDescriptor> desc in _selectedDescriptorList)
        {
          bool selectedLocal = false;

          var val=desc.Value.GetValue(desc.Key);
          if (val!=null)
          {
            if (val is Boolean)
            {
              selected |= (bool)val;
              selectedLocal |= (bool)val;
            }
            else if (val is Boolean?)
            {
              var nullableBoolVal=(Boolean?)val;
              if (nullableBoolVal.HasValue)
              {
                selected |= ((Boolean?)val).Value;
                selectedLocal = ((Boolean?)val).Value;
              }
            }

            if (selectedLocal)
            {
                        // Calculate and store the position of the popup to show
        var ClosestWindowBounds=Application.Current.MainWindow.PointToScreen(new Point(0,0));
        var ControlBounds = ((FrameworkElement) desc.Key).PointToScreen(new Point(0,0));
        
        this.SelectionPosition = new Point(ControlBounds.X-ClosestWindowBounds.X, ControlBounds.Y-ClosestWindowBounds.Y);
            }
          }
        }
        // With no descriptors, or none reading true, this writes false.
        ContextNode.IsViewSelected = selected;
      }
    }
    #endregion

    #region Manipulating SiCPositionAnchor from anywhere - Global Key-Collection (Static Attached Property)

    /// <summary>
    /// Creates an empty collection bound to obj and stores it on first access, so this getter never
    /// returns null. GetPositionAnchorsInternal does not create one.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public static SiCPositionAnchorCollection GetPositionAnchors(DependencyObject obj)
    {
      SiCPositionAnchorCollection result=GetPositionAnchorsInternal(obj);
      if (result==null)
      {
        result=new SiCPositionAnchorCollection(obj);
        SetPositionAnchorsInternal(obj, result);
      }
      return result;
    }

    /// <summary>
    /// Throws for a null obj and returns null when no collection exists yet; the callers that must
    /// not create a collection use this getter.
    /// </summary>
    internal static SiCPositionAnchorCollection GetPositionAnchorsInternal(DependencyObject obj)
    {
      if (obj==null) throw new ArgumentNullException("obj");
      return (SiCPositionAnchorCollection)obj.GetValue(PositionAnchorsProperty);
    }

    internal static void SetPositionAnchorsInternal(DependencyObject obj,SiCPositionAnchorCollection value)
    {
      obj.SetValue(PositionAnchorsProperty, value);
    }

    // Using a DependencyProperty as the backing store for PositionAnchors.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty PositionAnchorsProperty =
        DependencyProperty.RegisterAttached("InternalPositionAnchors", typeof(SiCPositionAnchorCollection), typeof(SiCPositionAnchor),
                                                               new PropertyMetadata(null));
    #endregion

    #region API: UI-level Set/Add/Remove/Replace/Clear an Anchor

    /// <summary>
    /// Reuses the first anchor whose key has the same runtime type as newKey. A Fixed anchor is
    /// returned only if its key matches newKey exactly; otherwise the search goes on. A non-fixed
    /// anchor has its key overwritten. newKey is dereferenced when keyed anchors exist. With no
    /// reuse, SetAnchor clears the list (Fixed anchors stay) and adds a new anchor.
    /// </summary>
    public static SiCPositionAnchor SetKey(DependencyObject obj, SiIPositionKey newKey)
    {
      var anchors=GetPositionAnchorsInternal(obj);
      if (anchors!=null && anchors.Count > 0)
        foreach (var currentAnchor in anchors)
          if (currentAnchor.KeyPattern!=null
              && currentAnchor.KeyPattern.GetType()==newKey.GetType())
            if (currentAnchor.Fixed)
            {
              if (currentAnchor.KeyPattern.IsMatchTo(newKey, true))
                return currentAnchor;
            }
            else
            {
              currentAnchor.KeyPattern = newKey;
              return currentAnchor;
            }

      SiCPositionAnchor newAnchor = new SiCPositionAnchor(newKey);
      SetAnchor(obj, newAnchor);
      return newAnchor;
    }


    /// <summary>
    /// Set an SiCPositionAnchor in the list of PositionAnchors in the control. The PositionKey of the anchor will be the specified newKey.
    /// You should call ClearAnchors() to clear the list. When you use SetKey or SetAnchor, the current attached anchor is removed.
    /// </summary>
    public static void SetAnchor(DependencyObject obj, SiIPositionKey newKey)
    {
      SetAnchor(obj, new SiCPositionAnchor(newKey));
    }

    public static void SetAnchor(DependencyObject obj, SiCPositionAnchor newAnchor)
    {
      // Clear leaves Fixed anchors in place, and a null newAnchor only clears.
      var anchors=GetPositionAnchors(obj);
      anchors.Clear();
      if (newAnchor!=null)
        anchors.Add(newAnchor);
    }

    /// <summary>
    /// Add an SiCPositionAnchor to the list of PositionAnchors in the control. The PositionKey of the anchor will be the specified newKey.
    /// </summary>
    public static SiCPositionAnchor AddKey(DependencyObject obj, SiIPositionKey newKey,bool ignoreIfinList=false)
    {
      // Returns null for a null key. With ignoreIfinList, an existing exact match is returned
      // instead of adding; without it, an exact duplicate makes the collection's InsertItem throw.
      SiCPositionAnchor anchor=null;
      if (newKey!=null)
      {
        var anchors=GetPositionAnchors(obj);
        if (ignoreIfinList)
          anchor=anchors.FindAnchor(newKey, true);
        if (anchor==null)
          anchors.Add(anchor = new SiCPositionAnchor(newKey));
      }
      return anchor;
    }

    /// <summary>
    /// Add an SiCPositionAnchor to the list of PositionAnchors in the control.
    /// </summary>
    public static void AddAnchor(DependencyObject obj, SiCPositionAnchor newAnchor, bool ignoreIfinList=false)
    {
      var anchors=GetPositionAnchors(obj);
      // Without ignoreIfinList, an exact duplicate key throws from the collection's InsertItem.
      if (newAnchor!=null && (!ignoreIfinList || anchors.FindAnchor(newAnchor.KeyPattern, true)==null))
        anchors.Add(newAnchor);
    }

    public static void ClearAnchors(DependencyObject obj)
    {
      // Creates no collection, and Fixed anchors survive the clear.
      var anchors=GetPositionAnchorsInternal(obj);
      if (anchors!=null)
        anchors.Clear();
    }

    /// <summary>
    /// Remove the specified oldAnchor from the list of PositionAnchors in the control. Ignored if oldAnchor=null
    /// </summary>
    public static void RemoveAnchor(DependencyObject obj, SiCPositionAnchor oldAnchor, bool compareExact=true)
    {
      ReplaceAnchor(obj, oldAnchor, null, compareExact);
    }

    /// <summary>
    /// Remove the SiCPositionAnchor without compare reference in the control. The PositionKey of the anchor must match to the specified oldKey. Ignored if oldKey=null
    /// </summary>
    public static void RemoveAnchor(DependencyObject obj, SiIPositionKey oldKey, bool compareExact=true)
    {
      ReplaceAnchor(obj, oldKey, (SiCPositionAnchor)null, compareExact);
    }

    /// <summary>
    /// Replace the specified oldAnchor with the specified newAnchor by searching in the list of PositionAnchors in the control.
    /// </summary>
    public static void ReplaceAnchor(DependencyObject obj, SiCPositionAnchor oldAnchor, SiCPositionAnchor newAnchor, bool compareExact=true)
    {
      // Matching uses the old anchor's key pattern, not its reference, so another anchor with a
      // matching key can be the one replaced.
      ReplaceAnchor(obj, oldAnchor!=null ? oldAnchor.KeyPattern : null, newAnchor, compareExact);
    }

    /// <summary>
    /// Replace an SiCPositionAnchor witout compare reference to the specified oldAnchor with the specified newKey. The PositionKey of the new is set to newKey must not exist before. The anchors list of PositionAnchors in the control are searched.
    /// </summary>
    public static void ReplaceAnchor(DependencyObject obj, SiIPositionKey oldKey, SiIPositionKey newKey, bool compareExact=true)
    {
      ReplaceAnchor(obj, oldKey, newKey!=null ? new SiCPositionAnchor(newKey) : null, compareExact);
    }

    /// <summary>
    /// Replace an SiCPositionAnchor with the PositionKey matched to oldKey with the specified newAnchor. The anchors list of PositionAnchors in the control are searched.
    /// </summary>
    public static void ReplaceAnchor(DependencyObject obj,SiIPositionKey oldKey,SiCPositionAnchor newAnchor,bool compareExact=true)
    {
      // Finds the first anchor whose key matches oldKey and replaces it, or removes it when
      // newAnchor is null. Either step throws if that anchor is Fixed. When nothing matches, or
      // oldKey or the list is null, newAnchor is appended. For example, removing an unmatched key
      // changes nothing, because newAnchor is null.
      var anchors=GetPositionAnchorsInternal(obj);
      if (oldKey != null && anchors!=null)
      {
        for (int index=0;index<anchors.Count;index++)
        {
          var currentAnchor=anchors[index];
          if (currentAnchor != null
            && oldKey.IsMatchTo(currentAnchor.KeyPattern, compareExact))
          {
            if (newAnchor!=null)
              anchors[index]=newAnchor;
            else
              anchors.RemoveAt(index); 
            return;
          }
        }
      }

      if (newAnchor!=null)
      {
        if (anchors==null)
          anchors=GetPositionAnchors(obj);
        anchors.Add(newAnchor);
      }
    }

    /// <summary>
    /// Replace the PositionKey (newKey) of an SiCPositionAnchor matched to the specified oldKey. Waning: The setting of the PositionKey v√≠a oldAnchor will not work. Please use this method.
    /// </summary>
    public static void ReplaceKey(DependencyObject obj, SiIPositionKey oldKey, SiIPositionKey newKey, bool compareExact=true)
    {
      // Sets the key in place on the matched anchor, so its change callback re-runs registration.
      // Without a match, a new anchor for newKey is appended.
      var anchors=GetPositionAnchorsInternal(obj);
      if (oldKey != null && anchors!=null)
      {
        for (int index=0;index<anchors.Count;index++)
        {
          var currentAnchor=anchors[index];
          if (currentAnchor != null
            && oldKey.IsMatchTo(currentAnchor.KeyPattern, compareExact))
          {
            anchors[index].KeyPattern=newKey;
            return;
          }
        }
      }
      if (newKey!=null)
      {
        if (anchors==null)
          anchors=GetPositionAnchors(obj);
        anchors.Add(new SiCPositionAnchor(newKey));
      }
    }

    /// <summary>
    /// Find the first SiCPositionAnchor by the specified key
    /// </summary>
    public static SiCPositionAnchor FindAnchor(SiIPositionKey key, DependencyObject associatedElement, bool compareExact)
    {
      // Searches every anchor collection in the visual tree under the root of associatedElement,
      // not just the element itself, and returns the first hit in traversal order.
      if (associatedElement == null)
        return null;

      var root=SiCVisualTreeTools.GetRootVisual(associatedElement);
      if (root==null)
        return null;

      foreach (var child in SiCVisualTreeTools.GetChildrenRecursive(root))
      {
        var anchors=SiCPositionAnchor.GetPositionAnchorsInternal(child);
        if (anchors!=null)
        {
          var anchor=anchors.FindAnchor(key, compareExact);
          if (anchor!=null)
            return anchor;
        }
      }
      return null;
    }

    /// <summary>
    /// Notify all SiCPositionAnchor with the KeyPattern specified by oldKey or the KeyPattern specified by newKey in the visual tree about the PositionKeyChanged.  The notified SiCPositionAnchor will update itself. This method should be called manually only if the control has no anchor for this.PositionKey or Control.SetPositionKey() wasn't called.
    /// </summary>
    public static void PositionKeyChanged(DependencyObject obj, SiIPositionKey oldKey, SiIPositionKey newKey)
    {
      // Uses non-exact matching. When both keys resolve to the same anchor, its position is
      // recomputed only once.
      SiCPositionAnchor oldAnchor;
      if (oldKey!=null)
      {
        oldAnchor=FindAnchor(oldKey, obj, false);
        if (oldAnchor!=null)
          oldAnchor.UpdatePosition();
      }
      else
        oldAnchor=null;

      if (newKey!=null)
      {
        var newAnchor=FindAnchor(newKey, obj, false);
        if (newAnchor!=null && newAnchor!=oldAnchor)
          newAnchor.UpdatePosition();
      }
    }

    #endregion

    public override string ToString()
    {
      // Uses the element's name, so the anchor's text includes its element.
      return string.Format("{0}: {1} <- {2}", GetType().Name, _associatedElement.GetName(true), KeyPattern);
    }

    #region Calculation of AnchorPosition
    /// <summary>
    /// Transforms the hotspot from the element's coordinates into contextPresenter's coordinates;
    /// for a non-Visual element the raw hotspot is returned.
    /// </summary>
    public Point GetAnchorPosition(Visual contextPresenter)
    {
      var hotSpot=GetHotSpot();
      var element=_associatedElement as Visual;
      if (element!=null)
        return (element).TransformToVisual(contextPresenter).Transform(hotSpot);
      else
        return hotSpot;
    }

    /// <summary>
    /// Starts from the element's content bounds rather than its full size, so X and Y are measured
    /// inside the content area.
    /// </summary>
    private Point GetHotSpot()
    {
      var bounds=SiCWpfTools.GetContentBounds(_associatedElement);
      double x=CalcHotSpotCoordinate(bounds.X, bounds.Width, X, XPositionUnit);
      double y=CalcHotSpotCoordinate(bounds.Y, bounds.Height, Y, YPositionUnit);
      return new Point(x,y);
    }

    /// <summary>
    /// Worked example: in Relative mode with pos 10 and length 200, NaN gives 10+200*0.5=110 and
    /// 0.25 gives 60. In any other unit, 15 gives 25 and NaN gives 10.
    /// </summary>
    private double CalcHotSpotCoordinate(double pos, double length, double delta, SiEPositionUnit unit)
    {
      switch (unit)
      {
        case SiEPositionUnit.Relative:
          if (Double.IsNaN(delta))
            delta=0.5;
          return pos+length*delta;
        default:
          if (Double.IsNaN(delta))
            delta=0;
          return pos+delta;
      }
    }

    /// <summary>
    /// Same hotspot, but expressed in the coordinates of the element's root visual; if no root is
    /// found, the untransformed hotspot is returned.
    /// </summary>
    public Point GetAnchorPositionToRoot()
    {
      var hotSpot=GetHotSpot();
      var element=_associatedElement as Visual;
      if (element==null)
        return hotSpot;

      var root=SiCVisualTreeTools.GetRootVisual(_associatedElement);
      if (root!=null)
        return (element).TransformToAncestor(root).Transform(hotSpot);
      else
        return hotSpot;
    }
    #endregion

    #region IContextAnchor Member
    SiCContextNode SiIContextAnchor.ContextNode
    {
      get { return _contextNode; }
      set
      {
        // Selection is recomputed as soon as a node is assigned, so the new node starts with the
        // current IsViewSelected.
        _contextNode=value;
        InvalidateSelection();
      }
    }

    public SiCContextNode ContextNode
    {
      get { return ((SiIContextAnchor)this).ContextNode; }
    }

    /// <summary>
    /// A null KeyPattern never matches. Passing the anchor itself or the identical key object
    /// matches. Any other key must be an SiIPositionKey whose IsMatchTo accepts this KeyPattern.
    /// </summary>
    public bool IsKeyMatches(Object key, bool compareExact)
    {
      if (KeyPattern==null)
        return false;
      else if (key==this)
        return true;
      else if (key==KeyPattern)
        return true;
      SiIPositionKey keyPosKey=key as SiIPositionKey;
      return (keyPosKey!=null && keyPosKey.IsMatchTo(KeyPattern, compareExact));
    }
    #endregion

    /// <summary>
    /// Element the anchor is attached to; null while detached, which makes IsActive false.
    /// </summary>
    private DependencyObject _associatedElement;
  }
}
