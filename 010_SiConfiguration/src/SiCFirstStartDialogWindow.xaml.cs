/*
 * Runs the first-start wizard as a modal window in which three buttons (Start, Next, Back) all
 * fire one routed command, and the handlers tell them apart by comparing the event's
 * OriginalSource with the stored button references. The view model's ActiveStep (0 region, 1
 * licence, 2 older versions, 3 improvement participation, 4 beta disclaimer) is the only page
 * state. CanDoButtonClickCommand gates each button from the model's checkboxes,
 * DoButtonClickCommand moves the step and skips pages that don't apply, and SetStepButtons then
 * shows the buttons the new step needs. Start saves the choices through WriteConfig, marks
 * IsCompleted and closes, while any other close goes through the abort confirmation in OnClosing.
 */
namespace SiConfiguration
{
  using FenraNo;
  using FenraNo.CustomControls;
  using FenraNo.Helpers;
  using FenraNo.Manager;
  using System;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  /// <summary>
  /// Interaktionslogik für SiCFirstStartDialog.xaml
  /// </summary>
  public partial class SiCFirstStartDialogWindow : SiCModalWindow
  {
    #region Fields
    /// <summary>
    /// Kept as fields because the command handlers identify the clicked button by comparing
    /// OriginalSource against these exact references.
    /// </summary>
    private SiCButton _nextButton = new SiCButton();
    private SiCButton _backButton = new SiCButton();
    private SiCButton _startButton = new SiCButton();
    /// <summary>
    /// One command shared by all three buttons; it is bound to its handlers only in OnLoaded, so no
    /// button can execute before the window has loaded.
    /// </summary>
    private readonly RoutedUICommand _buttonClickCommand = new RoutedUICommand("ButtonClickCommand", "ButtonClickCommand", typeof(SiCFirstStartDialogWindow));
    private CommandBinding _buttonClickBinding;
    #endregion

    #region Constructor
    /// <summary>
    /// Konstuktor
    /// </summary>
    public SiCFirstStartDialogWindow()
    {
      InitializeComponent();

      // Buttons
      this.ButtonItems = new ObservableCollection<SiCButton>();
      // The title is translated once here and again in OnCultureChanged, which applies the same
      // upper-case rule.
      string titleText = SiCLanguageManager.TranslateString("IDS_Dialog_eDT_FirstStart");

      this._startButton.Content = SiCLanguageManager.TranslateString("IDS_eDT_FirstStart_Button_Start");
      this._startButton.Command = this.ButtonClickCommand;
      DockPanel.SetDock(this._startButton, Dock.Right);

      this._nextButton.Content = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Next");
      this._nextButton.Command = this.ButtonClickCommand;
      DockPanel.SetDock(this._nextButton, Dock.Right);

      this._backButton.Content = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Previous");
      this._backButton.Command = this.ButtonClickCommand;
      // In the MaterialDesign style Back docks on the right beside the others, and both Start and
      // Next are made default buttons so Enter can trigger them.
      if (SiCThemeSettings.CurrentControlStyle == EControlStyle.MaterialDesign)
      {
        DockPanel.SetDock(this._backButton, Dock.Right);
        this._startButton.IsDefault = true;
        this._nextButton.IsDefault = true;
      }
      else
      {
        DockPanel.SetDock(this._backButton, Dock.Left);
      }

      // All three buttons stay in the collection for the window's lifetime; SetStepButtons only
      // toggles their Visibility.
      this.ButtonItems.Add(this._startButton);
      this.ButtonItems.Add(this._nextButton);
      this.ButtonItems.Add(this._backButton);

      if (SiCThemeSettings.CurrentControlStyle == EControlStyle.MaterialDesign)
      {
        // TitleToUpperCase records the choice so OnCultureChanged can repeat it on later
        // translations without checking the theme again.
        this.TitleToUpperCase = true;
        this.Title = titleText.ToUpper();
      }
      else
      {
        this.Title = titleText;
      }

      // Every handler reads the view model back from DataContext with "as" and a null check, so if
      // DataContext held another type the buttons would stay disabled and clicks would do nothing.
      var model = new SiCDialogFirstStartViewModel();
      this.DataContext = model;
      // True only when older versions exist, the build is a beta and it isn't the premium stack;
      // it is computed once here and not updated afterwards.
      this.IsBetaWithParameterTransfer = model.OlderVersions.Count > 0 && SiCConfigurationManagerBase.Instance.IsBeta && !SiCConfigurationManagerBase.Instance.IsCerecPremiumStack;
    }
    #endregion

    #region Properties

    #region ButtonItems
    /// <summary>
    /// Registered with a null default; the constructor always assigns a fresh collection before any
    /// button is added.
    /// </summary>
    public static readonly DependencyProperty ButtonItemsProperty = DependencyProperty.Register("ButtonItems", typeof(ObservableCollection<SiCButton>), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(null));
    [Browsable(true), Category("Evvovik"), Description("Liste der Buttons")]
    public ObservableCollection<SiCButton> ButtonItems
    {
      get
      {
        return (ObservableCollection<SiCButton>)GetValue(ButtonItemsProperty);
      }
      set
      {
        SetValue(ButtonItemsProperty, value);
      }
    }
    #endregion

    #region IsCloseButtonVisible
    public static readonly DependencyProperty IsCloseButtonVisibleProperty = DependencyProperty.Register("IsCloseButtonVisible", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(false));
    [Browsable(true), Category("Evvovik"), Description("Sichtbarkeit des X-Buttons")]
    public bool IsCloseButtonVisible
    {
      get { return (bool)GetValue(IsCloseButtonVisibleProperty); }
      set { SetValue(IsCloseButtonVisibleProperty, value); }
    }
    #endregion

    #region IsSeparatorVisible
    public static readonly DependencyProperty IsSeparatorVisibleProperty = DependencyProperty.Register("IsSeparatorVisible", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(true));
    [Browsable(true), Category("Evvovik"), Description("Sichtbarkeit der Trennlinie zu den Buttons")]
    public bool IsSeparatorVisible
    {
      get { return (bool)GetValue(IsSeparatorVisibleProperty); }
      set { SetValue(IsSeparatorVisibleProperty, value); }
    }
    #endregion

    #region Buttons
    public RoutedUICommand ButtonClickCommand
    {
      get
      {
        return this._buttonClickCommand;
      }
    }
    #endregion

    #region TitleToUpperCase
    public static readonly DependencyProperty TitleToUpperCaseProperty = DependencyProperty.Register("TitleToUpperCase", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(false));
    /// <summary>
    /// Setzt den Header in Großbuchstaben
    /// </summary>
    [Browsable(true), Category("Evvovik"), Description("Setzt den Header in Großbuchstaben")]
    public bool TitleToUpperCase
    {
      get { return (bool)GetValue(TitleToUpperCaseProperty); }
      set { SetValue(TitleToUpperCaseProperty, value); }
    }
    #endregion

    #region IsCompleted
    /// <summary>
    /// Set only on the Start path, just before Close, so that OnClosing lets that close through
    /// without the abort prompt.
    /// </summary>
    public static readonly DependencyProperty IsCompletedProperty = DependencyProperty.Register("IsCompleted", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(false));
    /// <summary>
    /// Gibt zurück, ob der Start-Button geklickt wurde
    /// </summary>
    [Browsable(true), Category("Evvovik"), Description("Start-Button geklickt")]
    public bool IsCompleted
    {
      get { return (bool)GetValue(IsCompletedProperty); }
      set { SetValue(IsCompletedProperty, value); }
    }
    #endregion

    #region IsBetaWithParameterTransfer
    public static readonly DependencyProperty IsBetaWithParameterTransferProperty = DependencyProperty.Register("IsBetaWithParameterTransfer", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(false));
    /// <summary>
    /// Gibt zurück ob die Software ein Beta ist und ob der ParameterTransfer-Schritt sichtbar ist.
    /// </summary>
    [Browsable(true), Category("Evvovik"), Description("Gibt zurück ob die Software ein Beta ist und ob der ParameterTransfer-Schritt sichtbar ist.")]
    public bool IsBetaWithParameterTransfer
    {
      get { return (bool)GetValue(IsBetaWithParameterTransferProperty); }
      set { SetValue(IsBetaWithParameterTransferProperty, value); }
    }
    #endregion

    #endregion

    #region Events
    /// <summary>
    /// Wird aufgerufen, wenn der Dialog geöffnet wird.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event-Argumente</param>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // Binding the shared command on load routes every button's enable check and click to
      // CanDoButtonClickCommand and DoButtonClickCommand.
      this._buttonClickBinding = new CommandBinding(this.ButtonClickCommand, this.DoButtonClickCommand, this.CanDoButtonClickCommand);
      this.CommandBindings.Add(this._buttonClickBinding);

      // Kulturändernde Events aktivieren
      SiCLanguageManager.CultureChanged += new EventHandler<CultureChangeEventArgs>(this.OnCultureChanged);

      this.Cursor = Cursors.Arrow;

      // Applies the button visibility for the model's current step as soon as the window is shown.
      SetStepButtons();
    }

    /// <summary>
    /// Wird aufgerufen, wenn der Dialog geschlossen wird.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event-Argumente</param>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      this.CommandBindings.Remove(this._buttonClickBinding);

      // Kulturändernde Events deaktivieren
      SiCLanguageManager.CultureChanged -= new EventHandler<CultureChangeEventArgs>(this.OnCultureChanged);
    }

    /// <summary>
    /// Wird bei Kulturwechsel aufgerufen
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Eventargumente</param>
    private void OnCultureChanged(object sender, CultureChangeEventArgs e)
    {
      this._startButton.Content = SiCLanguageManager.TranslateString("IDS_eDT_FirstStart_Button_Start");
      this._nextButton.Content = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Next");
      this._backButton.Content = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Previous");

      var headerText = SiCLanguageManager.TranslateString("IDS_Dialog_eDT_FirstStart");

      // Uses the flag set in the constructor, so the title keeps the case chosen when the window
      // was created.
      if (this.TitleToUpperCase)
      {
        this.Title = headerText.ToUpper();
      }
      else
      {
        this.Title = headerText;
      }
    }

    /// <summary>
    /// Prüft die Commands welche vom Dialog kommen (OK)
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event-Argumente</param>
    private void CanDoButtonClickCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      var commandButton = e.OriginalSource as SiCButton;
      var model = this.DataContext as SiCDialogFirstStartViewModel;

      // Starts disabled; each branch below enables the button only when its step's requirement is
      // met, so an ActiveStep outside 0 to 4 leaves Next disabled.
      e.CanExecute = false;

      if (commandButton != null && model != null)
      {
        if (commandButton == this._nextButton)
        {
          switch (model.ActiveStep)
          {
            case 0:
              // Step 0 needs a region unless the build is Ortho, which matches WriteConfig saving
              // no region for Ortho.
              if (model.IsRegionSelected || SiCConfigurationManagerBase.Instance.IsCerecOrtho)
              {
                e.CanExecute = true;
              }

              break;
            case 1:
              if (model.IsEulaChecked)
              {
                e.CanExecute = true;
              }

              break;
            case 2:
              // Step 2 (older versions) has nothing to confirm.
              e.CanExecute = true;
              break;
            case 3:
              // Step 3 requires the participation box only in a beta; outside a beta it can always
              // advance.
              if (model.IsParticipationChecked || !SiCConfigurationManagerBase.Instance.IsBeta)
              {
                e.CanExecute = true;
              }

              break;
          }
        }
        else if (commandButton == this._backButton)
        {
          // Back is always enabled; on step 0 SetStepButtons hides it instead.
          e.CanExecute = true;
        }
        else if (commandButton == this._startButton)
        {
          // Start finishes either on step 3 or on step 4 once the disclaimer is checked. Example:
          // a non-beta build on step 3 with the participation box unchecked is enabled, because
          // !IsBeta is true.
          if (model.ActiveStep == 3 && (model.IsParticipationChecked || !SiCConfigurationManagerBase.Instance.IsBeta))
          {
            e.CanExecute = true;
          }
          else if (model.ActiveStep == 4 && model.IsDisclaimerChecked)
          {
            e.CanExecute = true;
          }
        }
      }
    }

    /// <summary>
    /// Stößt den Befehlsaufruf an (OK)
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event-Argumente</param>
    private void DoButtonClickCommand(object sender, ExecutedRoutedEventArgs e)
    {
      var commandButton = e.OriginalSource as SiCButton;

      if (commandButton != null)
      {
        var model = this.DataContext as SiCDialogFirstStartViewModel;

        if (model != null)
        {
          if (commandButton == _nextButton)
          {
            // Next advances one step and then skips pages in this order: step 2 if there are no
            // older versions, then step 3 on the premium stack. Example: premium stack with no
            // older versions, from step 1: 2, then 3, then 4.
            model.ActiveStep += 1;

            if (model.ActiveStep == 2 && model.OlderVersions.Count == 0)
            {
              model.ActiveStep += 1;
            }

            if (SiCConfigurationManagerBase.Instance.IsCerecPremiumStack && model.ActiveStep == 3)
            {
              model.ActiveStep += 1;
            }

            SetStepButtons();
          }
          else if (commandButton == _backButton)
          {
            // Back goes one step and then skips step 2, first on the premium stack and then when
            // there are no older versions. Example: not premium and no older versions, from step
            // 3: 2, then 1.
            model.ActiveStep -= 1;

            if (SiCConfigurationManagerBase.Instance.IsCerecPremiumStack && model.ActiveStep == 2)
            {
              model.ActiveStep -= 1;
            }

            if (model.ActiveStep == 2 && model.OlderVersions.Count == 0)
            {
              model.ActiveStep -= 1;
            }

            SetStepButtons();
          }
          else if (commandButton == _startButton)
          {
            // Saving comes before IsCompleted is set, and IsCompleted before Close, so OnClosing
            // sees the flag and skips the abort prompt.
            this.WriteConfig();
            this.IsCompleted = true;
            this.Close();
          }

          // The command is marked handled only when a view model was found.
          e.Handled = true;
        }
      }
    }
    #endregion

    /// <summary>
    /// Stellt die Sichtbarkeit der Buttons je nach Schritt ein
    /// </summary>
    private void SetStepButtons()
    {
      var model = this.DataContext as SiCDialogFirstStartViewModel;

      if (model != null)
      {
        // Hidden rather than Collapsed keeps each button's layout space, so the button row doesn't
        // shift between steps.
        switch (model.ActiveStep)
        {
          case 0:
            this._startButton.Visibility = Visibility.Hidden;
            this._nextButton.Visibility = Visibility.Visible;
            this._backButton.Visibility = Visibility.Hidden;
            break;
          case 1:
            this._startButton.Visibility = Visibility.Hidden;
            this._nextButton.Visibility = Visibility.Visible;
            this._backButton.Visibility = Visibility.Visible;
            break;
          case 2:
            this._startButton.Visibility = Visibility.Hidden;
            this._nextButton.Visibility = Visibility.Visible;
            this._backButton.Visibility = Visibility.Visible;
            break;
          case 3:
            // Outside a beta, step 3 is the last page, so Start replaces Next; in a beta, Next
            // leads on to the disclaimer at step 4.
            if (!SiCConfigurationManagerBase.Instance.IsBeta)
            {
              this._startButton.Visibility = Visibility.Visible;
              this._nextButton.Visibility = Visibility.Hidden;
              this._backButton.Visibility = Visibility.Visible;
            }
            else
            {
              this._startButton.Visibility = Visibility.Hidden;
              this._nextButton.Visibility = Visibility.Visible;
              this._backButton.Visibility = Visibility.Visible;
            }

            break;
          case 4:
            this._startButton.Visibility = Visibility.Visible;
            this._nextButton.Visibility = Visibility.Hidden;
            this._backButton.Visibility = Visibility.Visible;
            break;
        }
      }
    }

    /// <summary>
    /// Schreibt Region und Lizenz weg
    /// </summary>
    private void WriteConfig()
    {
      var vm = this.DataContext as SiCDialogFirstStartViewModel;

      if (vm != null)
      {
        // Writes the model's current licence choice as it stands when Start is pressed.
        SiCConfigurationManagerBase.Instance.SetLicenseAgreementAccepted(vm.IsEulaChecked);

        // Ortho builds store no region, matching step 0, which lets them pass without one.
        if (!SiCConfigurationManagerBase.Instance.IsCerecOrtho)
        {
          string regNr = string.Empty;
          // SelectedRegion is matched against the region name column for the current culture, and
          // any culture not listed falls back to the en-US names. Example: "it-IT" compares
          // against ItITName, while "nl-NL" compares against EnUSName.
          switch (SiCConfigurationManagerBase.Instance.GetCulture())
          {
            case "de-DE":
              regNr = SiCRegionCollection.List.Where(r => r.DeDEName == vm.SelectedRegion).FirstOrDefault().NumericCode;
              break;
            case "en-GB":
              regNr = SiCRegionCollection.List.Where(r => r.EnGBName == vm.SelectedRegion).FirstOrDefault().NumericCode;
              break;
            case "es-ES":
              regNr = SiCRegionCollection.List.Where(r => r.EsESName == vm.SelectedRegion).FirstOrDefault().NumericCode;
              break;
            case "fr-FR":
              regNr = SiCRegionCollection.List.Where(r => r.FrFRName == vm.SelectedRegion).FirstOrDefault().NumericCode;
              break;
            case "it-IT":
              regNr = SiCRegionCollection.List.Where(r => r.ItITName == vm.SelectedRegion).FirstOrDefault().NumericCode;
              break;
            default:
              regNr = SiCRegionCollection.List.Where(r => r.EnUSName == vm.SelectedRegion).FirstOrDefault().NumericCode;
              break;
          }

          // NumericCode is held as text and converted with int.Parse, which throws if it isn't a
          // plain integer.
          SiCConfigurationManagerBase.Instance.SetRegion(int.Parse(regNr));
        }

        // Participation is saved in every build, under the installation scope in the root section.
        SiCConfigurationManagerBase.Instance.SetConfigBool(SiEConfigScope.Installation, SiEConfigSection.Root, "ParticipateSoftwareImprovement", vm.IsParticipationChecked);
      }
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      // Any close before Start is cancelled first, so the window stays open unless the user
      // confirms the abort.
      if (!IsCompleted)
      {
        e.Cancel = true;

        // The abort box is shown modally, and its Result is read only after it has closed.
        var abortBox = new SiCDialogAbortMessageBox();
        abortBox.ShowDialog();

        // Yes ends the whole application rather than just this window; any other answer leaves the
        // wizard open on its current step.
        if (abortBox.Result == MessageBoxResult.Yes)
        {
          // Stoppe das Program (falls irgendwo weitergemacht wird)
          System.Windows.Application.Current.Shutdown();
        }
      }
    }
  }
}
