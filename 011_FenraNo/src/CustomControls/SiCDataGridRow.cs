/*
 * A DataGrid row that can flash an overlay rectangle from its template. Setting the bindable
 * SetFadingSwitch to true animates that rectangle's opacity down to zero over 750 ms, then
 * collapses it, and the switch resets itself to false. OnApplyTemplate finds the rectangle. If the
 * row is not loaded yet, the request is stored in a flag and replayed from the Loaded handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;


using System.ComponentModel;

namespace FenraNo.CustomControls
{
  [TemplatePart(Name = TemplatePartNameFadingRectangle, Type = typeof(Rectangle))]
  public class SiCDataGridRow : DataGridRow
  {

    #region Template needed Stuff
    private const string TemplatePartNameFadingRectangle = "PART_FadingRectangle";
    #endregion
    #region Animation needed Stuff
    private const double FadingAnimationDuration = 750;
    #endregion
    /// <summary>
    /// Looked up in OnApplyTemplate; stays null if the template lacks the part, and then Fading
    /// does nothing.
    /// </summary>
    private Rectangle _fadingRectangle;
    /// <summary>
    /// Set when the switch fires before the row is loaded; the Loaded handler reads it and clears
    /// it.
    /// </summary>
    private bool _startFadingOnLoaded;

    #region SetFadingSwitch

    public static readonly DependencyProperty SetFadingSwitchProperty = 
      DependencyProperty.Register("SetFadingSwitch", typeof(bool), typeof(SiCDataGridRow),
      new FrameworkPropertyMetadata(false, 
      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, 
      SetFadingSwitchPropertyChanged));

    [Category("Evvovik")]
    [Browsable(true)]
    [Description("Gibt zurück oder setzt einen Wert, der wie ein Tastschalter zu bedienen ist. Ein Setzen der Property auf <c>True</c> bewirkt das animierte Fading der Selektions-Border.")]
    public bool SetFadingSwitch
    {
      get { return (bool) GetValue(SetFadingSwitchProperty); }
      set { SetValue(SetFadingSwitchProperty, value); }
    }

    /// <summary>
    /// Only a change to true does anything; a change back to false, including the automatic reset,
    /// is ignored.
    /// </summary>
    private static void SetFadingSwitchPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var element = sender as SiCDataGridRow;
      if (element != null && args.NewValue != null)
      {
        var enable = (bool)args.NewValue;

        if (enable)
        {
          if (element.IsLoaded)
            element.Fading();
          else
            element._startFadingOnLoaded = true;


          // Queues a reset to false so the switch behaves like a push button. Without it, a second
          // true would equal the stored value and raise no change callback. SetCurrentValue keeps
          // any binding on the property, and the two-way default sends the false back to the
          // source.
          element.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => element.SetCurrentValue(SetFadingSwitchProperty, false)));
        }
      }
    }
    #endregion
    #region ctor

    public SiCDataGridRow()
    {
      Loaded += SiCDataGridRow_Loaded;
    }

    static SiCDataGridRow()
    {

      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDataGridRow), new FrameworkPropertyMetadata(typeof(SiCDataGridRow)));

    }
    #endregion
    #region Animation - Fading
    private void Fading()
    {
      if (_fadingRectangle != null)
      {
        _fadingRectangle.Visibility = Visibility.Visible;

        // FillBehavior.Stop removes the animated value when the storyboard ends, so opacity goes
        // back to its base value and the next flash starts from it again.
        var fadingInAnimationStoryboard = new Storyboard { FillBehavior = FillBehavior.Stop };
        fadingInAnimationStoryboard.Completed += FadeInAnimationStoryboard_Completed;

        // Animates from the current opacity down to zero, for example from 1 to 0 over 750 ms.
        var fadingInAnimation = new DoubleAnimation(_fadingRectangle.Opacity, 0,
          new Duration(TimeSpan.FromMilliseconds(FadingAnimationDuration)));

        Storyboard.SetTarget(fadingInAnimation, _fadingRectangle);
        Storyboard.SetTargetProperty(fadingInAnimation,
          new PropertyPath(OpacityProperty));

        fadingInAnimationStoryboard.Children.Add(fadingInAnimation);

        fadingInAnimationStoryboard.Begin();
      }
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      _fadingRectangle = GetTemplateChild(TemplatePartNameFadingRectangle) as Rectangle;

    }


    /// <summary>
    /// Hides the rectangle once its opacity has returned to the base value, then detaches the
    /// handler so the finished storyboard keeps no reference to the row.
    /// </summary>
    private void FadeInAnimationStoryboard_Completed(object sender, EventArgs e)
    {
      if (_fadingRectangle != null)
        _fadingRectangle.Visibility = Visibility.Collapsed;

      var storyBoard = sender as Storyboard;
      if (storyBoard != null)
      {
        storyBoard.Completed -= FadeInAnimationStoryboard_Completed;
      }
    }

    #endregion

    private void SiCDataGridRow_Loaded(object sender, RoutedEventArgs e)
    {
      if (_startFadingOnLoaded)
      {
        // Background priority runs the fade after higher-priority dispatcher work. The flag is
        // cleared at once, so a later Loaded does not fade again.
        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(()=>Fading()));
        _startFadingOnLoaded = false;
      }
    }

  }
}
