/*
 * Extends the WPF Menu to track which nested MenuItem has its submenu open, how deep that item
 * sits, which item the pointer is over and which item is selected, and exposes each as a read-only
 * dependency property. The SubmenuOpened and SubmenuClosed routed events update OpenSubMenuItem.
 * Its change callback clears the popup cache and recomputes OpenSubMenuLevel, whose own callback
 * moves the menu into a visual state named SubMenuLevel plus the level. After each open or close,
 * UpdateSiblingsEnabled walks the item containers and sets CanOpenSubMenu on the SiCMenuItem
 * containers this menu generates. Mouse moves hit-test against the open item's popup to update
 * MouseOverItem, and can release mouse capture once the pointer leaves the menu.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FenraNo
{
  public class SiCMenu : Menu
  {
    #region Fields

    /// <summary>
    /// Boundary for hit-testing in OnMouseMove: the open item's PART_Popup template part, or the
    /// item itself when it has no such part. It is cleared whenever OpenSubMenuItem changes, so it
    /// is looked up again for the new item.
    /// </summary>
    private FrameworkElement _popupCache;

    #endregion

    #region ctors

    public SiCMenu()
    {
      // Handlers are registered on the menu so that the routed open and close events bubbling up
      // from items at any depth reach it, with e.OriginalSource naming the item.
      AddHandler(MenuItem.SubmenuOpenedEvent, new RoutedEventHandler(SiCMenu_SubmenuOpened));
      AddHandler(MenuItem.SubmenuClosedEvent, new RoutedEventHandler(SiCMenu_SubmenuClosed));
    }

    private void SiCMenu_SubmenuClosed(object sender, RoutedEventArgs e)
    {
      var item = e.OriginalSource as MenuItem;
      if (item != null) {
        // Tracking moves only when the tracked item itself closes. The loop climbs to the nearest
        // ancestor whose submenu is still open: closing C inside open B inside open A tracks B. If
        // no ancestor is open it ends with null, which gives level 0.
        if (item == OpenSubMenuItem) {
          do {
            item = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(item) as MenuItem;
          }
          while (item != null && !item.IsSubmenuOpen);
          OpenSubMenuItem = item;
        }
      }
      // Called without init, so the recursion follows only the path of open items.
      UpdateSiblingsEnabled(this, CanOpenNextSubMenuDirect, false);
    }

    private void SiCMenu_SubmenuOpened(object sender, RoutedEventArgs e)
    {
      // Any item that opens becomes the tracked one, replacing an ancestor that was tracked
      // before.
      OpenSubMenuItem = e.OriginalSource as MenuItem;
      UpdateSiblingsEnabled(this, CanOpenNextSubMenuDirect, false);
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
    }

    #endregion

    #region Properties
    [Description("Holt oder setzt ein Flag das Sagt dass das auf MouseEnter das SubMenü geöffnet wird.")]
    public bool IsSubmenuOpenOnMouseEnter
    {
      get { return (bool)GetValue(IsSubmenuOpenOnMouseEnterProperty); }
      set { SetValue(IsSubmenuOpenOnMouseEnterProperty, value); }
    }
    public static readonly DependencyProperty IsSubmenuOpenOnMouseEnterProperty =
        DependencyProperty.Register("IsSubmenuOpenOnMouseEnter", typeof(bool), typeof(SiCMenu),
            new FrameworkPropertyMetadata(false));
    [Description("Open-Verzögerung in Millisekunden")]
    public int SubmenuOpenDelay
    {
      get { return (int)GetValue(SubmenuOpenDelayProperty); }
      set { SetValue(SubmenuOpenDelayProperty, value); }
    }
    public static readonly DependencyProperty SubmenuOpenDelayProperty =
        DependencyProperty.Register("SubmenuOpenDelay", typeof(int), typeof(SiCMenu),
            new FrameworkPropertyMetadata(0));

    #endregion

    #region OpenSubMenuLevel

    public int OpenSubMenuLevel
    {
      get { return (int)GetValue(OpenSubMenuLevelPropertyKey.DependencyProperty); }
      private set { SetValue(OpenSubMenuLevelPropertyKey, value); }
    }
    /// <summary>
    /// Each change switches the menu's visual state with transitions. For example, level 2 goes to
    /// state SubMenuLevel2, and no tracked item gives SubMenuLevel0.
    /// </summary>
    private static readonly DependencyPropertyKey OpenSubMenuLevelPropertyKey
        = DependencyProperty.RegisterReadOnly(
            "OpenSubMenuLevel",
            typeof(int),
            typeof(SiCMenu),
            new PropertyMetadata(0,
                (sender, args) => VisualStateManager.GoToState((FrameworkElement)sender, "SubMenuLevel" + (int)args.NewValue, true)));

    public static readonly DependencyProperty OpenSubMenuLevelProperty
        = OpenSubMenuLevelPropertyKey.DependencyProperty;

    #endregion

    #region OpenSubMenuItem

    public MenuItem OpenSubMenuItem
    {
      get { return (MenuItem)GetValue(OpenSubMenuItemPropertyKey.DependencyProperty); }
      private set { SetValue(OpenSubMenuItemPropertyKey, value); }
    }
    /// <summary>
    /// Each change drops the cached popup and recomputes OpenSubMenuLevel through
    /// SetOpenSubMenuLevel.
    /// </summary>
    private static readonly DependencyPropertyKey OpenSubMenuItemPropertyKey
        = DependencyProperty.RegisterReadOnly(
            "OpenSubMenuItem",
            typeof(MenuItem),
            typeof(SiCMenu),
            new PropertyMetadata(null, (sender, args) => ((SiCMenu)sender).SetOpenSubMenuLevel((MenuItem)args.NewValue)));

    public static readonly DependencyProperty OpenSubMenuItemProperty
        = OpenSubMenuItemPropertyKey.DependencyProperty;            

    #endregion


    #region CanOpenNextSubMenuDirect

    [Description("Holt oder setzt ein Flag das angibt ob ein Geschwister-Element sich direkt öffnen darf, wenn das zur Zeit geöffnete sich auf gleicher Ebene befindet.")]
    public bool CanOpenNextSubMenuDirect
    {
      get { return (bool)GetValue(CanOpenNextSubMenuDirectProperty); }
      set { SetValue(CanOpenNextSubMenuDirectProperty, value); }
    }
    public static readonly DependencyProperty CanOpenNextSubMenuDirectProperty
        = DependencyProperty.Register(
            "CanOpenNextSubMenuDirect",
            typeof(bool),
            typeof(SiCMenu),
            new FrameworkPropertyMetadata(true, OnCanOpenNextSubMenuDirectPropertyChanged));

    private static void OnCanOpenNextSubMenuDirectPropertyChanged(
        DependencyObject sender, 
        DependencyPropertyChangedEventArgs args)
    {
      var menu = (SiCMenu)sender;
      // Passes init as true so that, when no submenu is open or direct opening is allowed, the
      // update descends into every SiCMenuItem level rather than only the open path.
      UpdateSiblingsEnabled(menu, menu.CanOpenNextSubMenuDirect, true);
    }

    /// <summary>
    /// With direct opening disallowed and an open item found at this level, only that item may open
    /// its submenu and its siblings are blocked, and the same rule is then applied inside it.
    /// Otherwise every SiCMenuItem here is re-enabled, and with init set the walk descends into
    /// each of them. Containers that come back null are skipped.
    /// </summary>
    internal static void UpdateSiblingsEnabled(ItemsControl subMenu, bool canOpenNextSubMenuDirect, bool init)
    {
      var items = subMenu.Items;
      var generator = subMenu.ItemContainerGenerator;
      MenuItem selected = null;
      int selectedIndex = -1;
      // The search runs from the end, so if more than one item reports open, the last one is
      // chosen.
      if (!canOpenNextSubMenuDirect) {
        for (int i = items.Count; i >= 0; i--) {
          var item = generator.ContainerFromIndex(i) as MenuItem;
          if (item != null && item.IsSubmenuOpen) {
            selected = item;
            selectedIndex = i;
            break;
          }
        }
      }
      if (selected != null) {
        for (int i = items.Count; i >= 0; i--) {
          var item = generator.ContainerFromIndex(i) as SiCMenuItem;
          if (item != null) {
            item.CanOpenSubMenu = i == selectedIndex;
          }
        }
        UpdateSiblingsEnabled(selected, canOpenNextSubMenuDirect, init);
      } else {
        for (int i = items.Count; i >= 0; i--) {
          var item = generator.ContainerFromIndex(i) as SiCMenuItem;
          if (item != null) {
            item.CanOpenSubMenu = true;
            if (init) {
              UpdateSiblingsEnabled(item, canOpenNextSubMenuDirect, init);
            }
          }
        }
      }
    }

    private void SetOpenSubMenuLevel(MenuItem item)
    {
      _popupCache = null;
      OpenSubMenuLevel = GetSubMenuLevel(item);
    }

    /// <summary>
    /// Counts container hops until a MenuBase is reached: an item directly in the menu is level 1
    /// and its child is level 2. A null item, or one whose chain never reaches a MenuBase, gives 0.
    /// </summary>
    private int GetSubMenuLevel(MenuItem item)
    {
      ItemsControl control = item;
      int nLevel = 1;
      while (control != null) {
        control = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(control);
        if (control is System.Windows.Controls.Primitives.MenuBase)
          return nLevel;
        nLevel++;
      }
      return 0;
    }

    #endregion

    #region CurrentSelection

    public MenuItem CurrentSelection
    {
      get { return (MenuItem)GetValue(CurrentSelectionPropertyKey.DependencyProperty); }
      private set { SetValue(CurrentSelectionPropertyKey, value); }
    }
    private static readonly DependencyPropertyKey CurrentSelectionPropertyKey
        = DependencyProperty.RegisterReadOnly(
            "CurrentSelection",
            typeof(MenuItem),
            typeof(SiCMenu),
            new PropertyMetadata((PropertyChangedCallback)null));
    public static readonly DependencyProperty CurrentSelectionProperty
        = CurrentSelectionPropertyKey.DependencyProperty;

    /// <summary>
    /// Passing true always makes item the selection. Passing false clears it only while item is
    /// still the current selection, so a late deselect from an earlier item does not erase a newer
    /// one.
    /// </summary>
    internal void OnSelectionChanged(MenuItem item, bool value)
    {
      if (value)
        CurrentSelection = item;
      else if (CurrentSelection == item)
        CurrentSelection = null;
    }

    #endregion

    #region CloseSubMenuCommand

    /// <summary>
    /// Climbs from the tracked item to its outermost MenuItem ancestor and closes that top-level
    /// submenu. With nothing tracked it does nothing.
    /// </summary>
    public void CloseSubMenu()
    {
      var item = OpenSubMenuItem;
      var temp = item;
      while (temp != null) {
        temp = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(temp) as MenuItem;
        if (temp != null)
          item = temp;
      }
      if (item != null) {
        item.IsSubmenuOpen = false;
      }
    }
    #endregion

    #region Overrides of UIElement

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      var point = e.MouseDevice.GetPosition(this);
      var hit = VisualTreeHelper.HitTest(this, point);
      if (hit != null) {
        // Hit-testing is limited to the open submenu's popup when an item is tracked, and to the
        // whole menu otherwise. The template lookup runs once per tracked item, and later moves
        // reuse _popupCache.
        var target = _popupCache;
        if (target == null) {
          target = OpenSubMenuItem;
          if (target != null) {
            _popupCache = ((Control)target).Template.FindName("PART_Popup", target) as FrameworkElement;
            if (_popupCache != null)
              target = _popupCache;
            else
              _popupCache = target;
          }
        }
        if (target == null)
          target = this;

        if (target.IsAncestorOf(hit.VisualHit)) {
          // The climb below reports the item one level under the nearest open ancestor. Hovering
          // closed X inside closed Y inside open Z yields Y. Hovering a closed top-level item
          // yields that item. Hovering an item whose own submenu is open yields null.
          var menuItem = SiCVisualTreeTools.FindParent<MenuItem>(hit.VisualHit, true);
          ItemsControl item = menuItem;
          while (item != null) {
            var menu = item as MenuItem;
            if (menu != null) {
              if (menu.IsSubmenuOpen) {
                if (menu != menuItem)
                  break;
                else {
                  menuItem = null;
                  break;
                }
              }
              menuItem = menu;
            }
            item = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(item);
            if (item is System.Windows.Controls.Primitives.MenuBase)
              break;                          
          }
          MouseOverItem = menuItem;
        }
        else {
          // A hit outside the boundary clears MouseOverItem, while a move with no hit at all
          // leaves it unchanged.
          MouseOverItem = null;
        }
      }

      // When open-on-enter is enabled and capture is held within the menu, moving outside the
      // menu's elements releases capture. Capture is kept only when the captured SiCMenuItem
      // reports IsNotSliding as false.
      if (IsSubmenuOpenOnMouseEnter && IsMouseCaptureWithin) {
        var element = InputHitTest(point);
        if (element == null || element != this && element is Visual && !IsAncestorOf((Visual)element)) {
          var item = Mouse.Captured as SiCMenuItem;
          if (item == null || item != null && item.IsNotSliding)
            Mouse.Capture(null);
        }
      }
    }

    protected override void OnMouseLeave(MouseEventArgs e)
    {
      base.OnMouseLeave(e);
      // Leaving the menu clears the hovered item, since OnMouseMove no longer runs here to update
      // it.
      MouseOverItem = null;
    }

    #endregion

    #region Property MouseOverItem

    public MenuItem MouseOverItem
    {
      get { return (MenuItem)GetValue(MouseOverItemPropertyKey.DependencyProperty); }
      private set { SetValue(MouseOverItemPropertyKey, value); }
    }
    private static readonly DependencyPropertyKey MouseOverItemPropertyKey =
        DependencyProperty.RegisterReadOnly("MouseOverItem", typeof(MenuItem), typeof(SiCMenu),
        new PropertyMetadata((PropertyChangedCallback)null));
    public static readonly DependencyProperty MouseOverItemProperty = MouseOverItemPropertyKey.DependencyProperty;

    #endregion

    /// <summary>
    /// Generating SiCMenuItem containers is what lets UpdateSiblingsEnabled find SiCMenuItem
    /// instances among this menu's own items and set their CanOpenSubMenu.
    /// </summary>
    protected override DependencyObject GetContainerForItemOverride()
    {
      return new SiCMenuItem();
    }
  }
}
