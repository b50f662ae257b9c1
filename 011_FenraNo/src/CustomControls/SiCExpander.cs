/*
 * A WPF Expander with its own default style key and three extra dependency properties: a style
 * pattern, plus a horizontal alignment and a margin for the expand button. This class never reads
 * these values and registers no change callbacks for them, so they only matter where a style or
 * template binds to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace FenraNo.CustomControls
{
  public class SiCExpander : Expander
  {
    #region Stylings

    /// <summary>
    /// The StylePattern DependencyProperty
    /// </summary>
    public static readonly DependencyProperty StylePatternProperty =
        DependencyProperty.Register(
            "StylePattern", 
            typeof(SiEStylePatternExpander),
            typeof(SiCExpander), 
            new FrameworkPropertyMetadata(SiEStylePatternExpander.Default));

    [Category("Evvovik"), Description("Gibt zurück oder setzt das visuelle Pattern welches dieser Expander annehmen soll."), Browsable(true)]
    public SiEStylePatternExpander StylePattern
    {
      get { return (SiEStylePatternExpander)GetValue(StylePatternProperty); }
      set { SetValue(StylePatternProperty, value); }
    }


    #region ExpandButtonHorizontalAlignment

    /// <summary>
    /// Defaults to Left; applies only to the expand button, not to the whole control.
    /// </summary>
    public static readonly DependencyProperty ExpandButtonHorizontalAlignmentProperty =
      DependencyProperty.Register("ExpandButtonHorizontalAlignment", typeof (HorizontalAlignment), typeof (SiCExpander),
        new FrameworkPropertyMetadata(HorizontalAlignment.Left));

    [Category("Evvovik")]
    [Browsable(true)]
    [Description("Gibt zurück oder setzt die horizontale Ausrichtung speziell für den ExpandButton. ")]
    public HorizontalAlignment ExpandButtonHorizontalAlignment
    {
      get { return (HorizontalAlignment) GetValue(ExpandButtonHorizontalAlignmentProperty); }
      set { SetValue(ExpandButtonHorizontalAlignmentProperty, value); }
    }
    #endregion
    #region ExpandButtonMargin

    /// <summary>
    /// Defaults to zero on all four sides.
    /// </summary>
    public static readonly DependencyProperty ExpandButtonMarginProperty =
      DependencyProperty.Register("ExpandButtonMargin", typeof (Thickness), typeof (SiCExpander),
        new FrameworkPropertyMetadata(new Thickness(0)));

    [Category("Evvovik")]
    [Browsable(true)]
    [Description("Gibt zurück oder setzt eine Margin speziell für den ExpandButton.")]
    public Thickness ExpandButtonMargin
    {
      get { return (Thickness) GetValue(ExpandButtonMarginProperty); }
      set { SetValue(ExpandButtonMarginProperty, value); }
    }
    #endregion

    #endregion


    static SiCExpander()
    {
      // Makes WPF look up a style keyed by this type instead of by Expander, so the control needs
      // such a style to get its look.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCExpander), new FrameworkPropertyMetadata(typeof(SiCExpander)));
    }

    public SiCExpander() : base() { }

  }
}
