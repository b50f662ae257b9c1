/*
 * A ListBox that generates SiCMasterDetailControlItem containers for its items and holds a typed
 * DataContext, a header item list, a collapsible flag and a focus trigger as dependency
 * properties. When the typed DataContext is set, through the constructor or a binding, a change
 * callback copies the value into the inherited FrameworkElement.DataContext, so ordinary bindings
 * in the template and in the items see the same object. When containers are prepared or cleared,
 * items that implement SiIMasterDetailControlItem are set on, or removed from, the container's own
 * typed DataContext, and the container's callback repeats the same copy one level down. Its
 * appearance comes from a theme style keyed on this type.
 */
using FenraNo.CustomControls.Controls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Threading;

namespace FenraNo.CustomControls
{
  public class SiCMasterDetailControl : ListBox
  {
    /// <summary>
    /// Registered in the static constructor under the name DataContext with SiCMasterDetailControl
    /// as owner, so it is a separate property from FrameworkElement.DataContextProperty.
    /// </summary>
    public static readonly DependencyProperty DataContextProperty;
    public static readonly DependencyProperty HeaderItemsSourceProperty;
    public static readonly DependencyProperty IsCollapsibleProperty;
    public static readonly DependencyProperty SetFocusSwitchProperty;

    /// <summary>
    /// Hides the inherited DataContext only for references typed as this class; code holding a
    /// FrameworkElement or ListBox reference still reaches the inherited property.
    /// </summary>
    [Description("Gibt zurück oder setzt den DataContext, der vorzugsweise fürs Binding verwendet wird.")]
    [Browsable(true)]
    [Category("Evvovik")]
    public SiIMasterDetailControl DataContext
    {
      get
      {
        return (SiIMasterDetailControl) this.GetValue(SiCMasterDetailControl.DataContextProperty);
      }
      set
      {
        this.SetValue(SiCMasterDetailControl.DataContextProperty, value);
      }
    }

    /// <summary>
    /// Runs on every change of the typed DataContext. The ListBox-typed reference is needed because
    /// assigning DataContext through it reaches the inherited FrameworkElement property; assigning
    /// through masterDetailControl would only set this typed property again. A null new value is
    /// copied too, as a local null.
    /// </summary>
    private static void DataContextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCMasterDetailControl masterDetailControl = sender as SiCMasterDetailControl;
      ListBox listbox = sender as ListBox;
      if (masterDetailControl == null || listbox == null)
        return;
      listbox.DataContext = masterDetailControl.DataContext;
    }

    /// <summary>
    /// Registered without metadata, so it defaults to null and has no change callback; this class
    /// only stores it and reads it back.
    /// </summary>
    [Description("Gibt zurück oder setzt eine Liste mit Items für den Header. Diese werden an den SiCMasterDetailControlHeader weitergeleitet und daraus entsprechende SiCMasterDetailControlHeaderItem generiert.")]
    [Browsable(true)]
    [Category("Evvovik")]
    public IEnumerable HeaderItemsSource
    {
      get
      {
        return (IEnumerable) this.GetValue(SiCMasterDetailControl.HeaderItemsSourceProperty);
      }
      set
      {
        this.SetValue(SiCMasterDetailControl.HeaderItemsSourceProperty, value);
      }
    }

    /// <summary>
    /// Defaults to true through the metadata set in the static constructor.
    /// </summary>
    [Category("Evvovik")]
    [Browsable(true)]
    [Description("Gibt zurück oder setzt einen Wert, der angibt, ob dieses Control zugeklappt werden kann True oder nicht False.Es wird dann der entsprechende ExpandButton angezeigt True oder eben nicht False.")]
    public bool IsCollapsible
    {
      get
      {
        return (bool) this.GetValue(SiCMasterDetailControl.IsCollapsibleProperty);
      }
      set
      {
        this.SetValue(SiCMasterDetailControl.IsCollapsibleProperty, value);
      }
    }

    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt einen Wert, der wie ein Tastschalter zu bedienen ist. Ein Setzen der Property auf True bewirkt die Ausführung der Funktion Focus.")]
    public bool SetFocusSwitch
    {
      get
      {
        return (bool) this.GetValue(SiCMasterDetailControl.SetFocusSwitchProperty);
      }
      set
      {
        this.SetValue(SiCMasterDetailControl.SetFocusSwitchProperty, value);
      }
    }

    /// <summary>
    /// Makes SetFocusSwitch work as a push button: only a change to true calls Focus, and the
    /// change back to false returns early. The reset to false is posted to the dispatcher at Send
    /// priority instead of being done inside this callback. SetCurrentValue keeps any binding on
    /// the property, and because the property binds two-way by default the false value also reaches
    /// the bound source, so the next true triggers focus again.
    /// </summary>
    private static void SetFocusSwitchPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCMasterDetailControl element = sender as SiCMasterDetailControl;
      if (element == null || args.NewValue == null || !(bool) args.NewValue)
        return;
      element.Focus();
      element.Dispatcher.BeginInvoke(new Action(() => element.SetCurrentValue(SetFocusSwitchProperty, false)), System.Windows.Threading.DispatcherPriority.Send);
    }

    public SiCMasterDetailControl()
      : this(null)
    {
    }

    /// <summary>
    /// With a null argument the typed DataContext keeps its default, the change callback never runs
    /// and the inherited DataContext is left to normal inheritance.
    /// </summary>
    public SiCMasterDetailControl(SiIMasterDetailControl masterDetailControlContext)
    {
      if (masterDetailControlContext == null)
        return;
      this.DataContext = masterDetailControlContext;
    }

        /// <summary>
        /// SetFocusSwitch binds two-way by default so that its automatic reset reaches the bound
        /// source. Overriding DefaultStyleKey makes WPF look up a style keyed by this type instead
        /// of the ListBox style.
        /// </summary>
        static SiCMasterDetailControl()
        {
            DataContextProperty = DependencyProperty.Register("DataContext", typeof (SiIMasterDetailControl), typeof (SiCMasterDetailControl), new FrameworkPropertyMetadata((object) null, new PropertyChangedCallback(DataContextPropertyChanged)));
            HeaderItemsSourceProperty = DependencyProperty.Register("HeaderItemsSource", typeof (IEnumerable), typeof (SiCMasterDetailControl));
            IsCollapsibleProperty = DependencyProperty.Register("IsCollapsible", typeof (bool), typeof (SiCMasterDetailControl), new FrameworkPropertyMetadata(true));
            SetFocusSwitchProperty = DependencyProperty.Register("SetFocusSwitch", typeof (bool), typeof (SiCMasterDetailControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(SetFocusSwitchPropertyChanged)));
            DefaultStyleKeyProperty.OverrideMetadata(typeof (SiCMasterDetailControl), new FrameworkPropertyMetadata(typeof (SiCMasterDetailControl)));
        }

    /// <summary>
    /// Every generated container is a SiCMasterDetailControlItem, so its banner and selection
    /// properties are available to the item's style and template.
    /// </summary>
    protected override DependencyObject GetContainerForItemOverride()
    {
      return (DependencyObject) new SiCMasterDetailControlItem();
    }

    /// <summary>
    /// Items that are already SiCMasterDetailControlItem instances are shown directly and get no
    /// generated container.
    /// </summary>
    protected override bool IsItemItsOwnContainerOverride(object item)
    {
      return item is SiCMasterDetailControlItem;
    }

    /// <summary>
    /// Only when the container is a SiCMasterDetailControlItem and the item implements
    /// SiIMasterDetailControlItem is the typed DataContext set to null; through its change callback
    /// the container's inherited DataContext then also becomes null.
    /// </summary>
    protected override void ClearContainerForItemOverride(DependencyObject element, object item)
    {
      base.ClearContainerForItemOverride(element, item);
      SiCMasterDetailControlItem dependencyObject = element as SiCMasterDetailControlItem;
      SiIMasterDetailControlItem context = item as SiIMasterDetailControlItem;
      if (dependencyObject == null || context == null)
        return;
      dependencyObject.DataContext = null;
    }

    /// <summary>
    /// After the base preparation, an item that implements SiIMasterDetailControlItem goes into the
    /// container's typed DataContext, and the container's callback copies it into the inherited
    /// DataContext. Items of other types keep whatever the base preparation gave them.
    /// </summary>
    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
      base.PrepareContainerForItemOverride(element, item);
      SiCMasterDetailControlItem dependencyObject = element as SiCMasterDetailControlItem;
      SiIMasterDetailControlItem context = item as SiIMasterDetailControlItem;
      if (dependencyObject == null || context == null)
        return;
      dependencyObject.DataContext = context;
    }

    /// <summary>
    /// Returns the ListBox automation peer unchanged.
    /// </summary>
    protected override AutomationPeer OnCreateAutomationPeer()
    {
      return base.OnCreateAutomationPeer();
    }
  }
}
