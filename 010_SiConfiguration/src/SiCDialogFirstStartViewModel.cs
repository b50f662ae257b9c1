/*
 * Backs the first-start wizard dialog with the available languages, a region list whose names
 * follow the chosen language, older installed versions to take settings from, and acceptance
 * flags. Choosing a language passes its culture name to SetCulture, and SiCLanguageManager's
 * CultureChanged event leads to ResetRegionList, which rebuilds the region names and can reselect
 * the stored region under its new name. Choosing a region maps the displayed name back to a region
 * element through the same language column and stores its numeric code with SetRegion.
 * _currentLanguage and a static flag shared by all instances connect these two paths.
 */
using FenraNo.Helpers;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace SiConfiguration
{
    /// <summary>
    /// Die Klasse ist zuständig für das Binden der Oberfläche der SiCDialogFirstStart
    /// </summary>
    public class SiCDialogFirstStartViewModel : DependencyObject
    {
        #region constants

        /// <summary>
        /// Start Sprache
        /// </summary>
        private static readonly string _startLanguage = "en-US";

        /// <summary>
        /// Sprachen, in deren Aufzählung die Regionen-Namen in ihrer eigenen Sprache angezeigt werden
        /// </summary>
        private static readonly string[] _languagesWithOwnRegionNames =
        {
            "de-DE",
            "en-GB",
            "es-ES",
            "fr-FR",
            "it-IT"
        };

        #endregion

        #region members

        /// <summary>
        /// Speicher für die aktuelle Sprache
        /// </summary>
        private string _currentLanguage = null;

        /// <summary>
        /// Flag für die Initialisierung der Secelectet Region
        /// </summary>
        private static bool _regionSelectedInitFlag = false;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Aktuell aktiver Schritt im Wizard
        /// </summary>
        public int ActiveStep
        {
            // Starts at 0. This class never reads or changes it.
            get => (int)GetValue(ActiveStepProperty);
            set => SetValue(ActiveStepProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich ActiveStep ändert.
        /// </summary>
        public static readonly DependencyProperty ActiveStepProperty =
            DependencyProperty.Register("ActiveStep", typeof(int), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Ob Endbenutzer-Lizenzvereinbarung akzeptiert wurde
        /// </summary>
        public bool IsEulaChecked
        {
            // Starts false and is only stored here, like IsDisclaimerChecked. Nothing in this
            // class checks either flag.
            get => (bool)GetValue(IsEulaCheckedProperty);
            set => SetValue(IsEulaCheckedProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich IsEulaChecked ändert.
        /// </summary>
        public static readonly DependencyProperty IsEulaCheckedProperty =
            DependencyProperty.Register("IsEulaChecked", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Ob Teilnahme an der Verbesserungs-Umfrage abgelehnt wurde
        /// </summary>
        public bool IsParticipationChecked
        {
            // Starts false. InitInstance forces it to true when the configuration manager reports
            // IsInLabStack; otherwise only callers of the setter or a binding change it.
            get => (bool)GetValue(IsParticipationCheckedProperty);
            set  => SetValue(IsParticipationCheckedProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich IsParticipationChecked ändert.
        /// </summary>
        public static readonly DependencyProperty IsParticipationCheckedProperty =
            DependencyProperty.Register("IsParticipationChecked", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Ob Haftungsausschluss akzeptiert wurde
        /// </summary>
        public bool IsDisclaimerChecked
        {
            get => (bool)GetValue(IsDisclaimerCheckedProperty);
            set => SetValue(IsDisclaimerCheckedProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich IsDisclaimerChecked ändert.
        /// </summary>
        public static readonly DependencyProperty IsDisclaimerCheckedProperty =
            DependencyProperty.Register("IsDisclaimerChecked", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Liste mit Sprachen
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Liste mit Sprachen")]
        public ObservableCollection<SiCConfigLanguageInfoViewModel> Languages
        {
            // InitInstance replaces it as a whole. Both selection callbacks test membership in
            // this collection, so a SelectedLanguage that was not taken from it never switches the
            // culture or maps a region.
            get => (ObservableCollection<SiCConfigLanguageInfoViewModel>)GetValue(LanguagesProperty);
            set => SetValue(LanguagesProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich Languages ändert.
        /// </summary>
        public static readonly DependencyProperty LanguagesProperty =
            DependencyProperty.Register("Languages", typeof(ObservableCollection<SiCConfigLanguageInfoViewModel>), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gewählte Sprache
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gewählte Sprache")]
        public SiCConfigLanguageInfoViewModel SelectedLanguage
        {
            get => (SiCConfigLanguageInfoViewModel)GetValue(SelectedLanguageProperty);
            // SetCurrentValue changes the effective value without replacing a local value or
            // binding on SelectedLanguageProperty, so assigning from code keeps a binding from the
            // view intact.
            set => SetCurrentValue(SelectedLanguageProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich SelectedLanguage ändert.
        /// </summary>
        public static readonly DependencyProperty SelectedLanguageProperty =
            DependencyProperty.Register("SelectedLanguage", typeof(SiCConfigLanguageInfoViewModel), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null, OnSelectedLanguagePropertyChanged));

        /// <summary>
        /// wird aufgrufen wen sich Select Item ändert 
        /// </summary>
        private static void OnSelectedLanguagePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // WPF runs this only when the value really changes. The culture is switched only for
            // an entry contained in the current Languages, so null or a foreign object leaves the
            // culture unchanged. The region list is rebuilt by OnCultureChanged or InitInstance,
            // not here.
            SiCDialogFirstStartViewModel model = sender as SiCDialogFirstStartViewModel;
            if (model != null && model.Languages.Contains(model.SelectedLanguage))
            {
                SiCConfigurationManagerBase.Instance.SetCulture(model.SelectedLanguage.Language);
            }
        }

        /// <summary>
        /// Liste mit Regionen
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Liste mit Regionen")]
        public List<string> Regions
        {
            // ResetRegionList replaces the whole list rather than editing it. A plain List raises
            // no change notifications, so only a new reference updates bindings.
            get => (List<string>)GetValue(RegionsProperty);
            set => SetValue(RegionsProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich Regions ändert.
        /// </summary>
        public static readonly DependencyProperty RegionsProperty =
            DependencyProperty.Register("Regions", typeof(List<string>), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gewählte Region
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gewählte Region")]
        public string SelectedRegion
        {
            get => (string)GetValue(SelectedRegionProperty);
            set => SetValue(SelectedRegionProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich SelectedRegion ändert.
        /// </summary>
        public static readonly DependencyProperty SelectedRegionProperty =
            DependencyProperty.Register("SelectedRegion", typeof(string), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null, OnSelectedRegionPropertyChanged));

        /// <summary>
        /// wird aufgrufen wen sich Select Item ändert 
        /// </summary>
        private static void OnSelectedRegionPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SiCDialogFirstStartViewModel model = sender as SiCDialogFirstStartViewModel;
            // Null values, and any text that is not in the current Regions list, are ignored. In
            // that case IsRegionSelected keeps its previous value.
            if (e.NewValue != null && model != null && model.Regions != null)
            {
                if (model.Regions.Contains(e.NewValue?.ToString()))
                {
                    string overviewRegionValue = e.NewValue.ToString();
                    SiCRegionElement regionEl = null;
                    // If the selected language is missing from Languages, no lookup runs, regionEl
                    // stays null, and the region counts as not selected.
                    if (model.Languages.Contains(model.SelectedLanguage))
                    {
                        // Mirrors getRegionName so that a name is looked up in the same column it
                        // was displayed from; both switches must list the same cultures. Example:
                        // with de-DE selected, the chosen text is matched against DeDEName; with
                        // en-US or any other culture outside the five, it is matched against
                        // EnUSName. If a column holds duplicate names, the first element in
                        // SiCRegionCollection.List wins.
                        switch (model.SelectedLanguage.Language)
                        {
                            case "de-DE":
                                regionEl = SiCRegionCollection.List.FirstOrDefault(r => r.DeDEName == overviewRegionValue);
                                break;
                            case "en-GB":
                                regionEl = SiCRegionCollection.List.FirstOrDefault(r => r.EnGBName == overviewRegionValue);
                                break;
                            case "es-ES":
                                regionEl = SiCRegionCollection.List.FirstOrDefault(r => r.EsESName == overviewRegionValue);
                                break;
                            case "fr-FR":
                                regionEl = SiCRegionCollection.List.FirstOrDefault(r => r.FrFRName == overviewRegionValue);
                                break;
                            case "it-IT":
                                regionEl = SiCRegionCollection.List.FirstOrDefault(r => r.ItITName == overviewRegionValue);
                                break;
                            default:
                                regionEl = SiCRegionCollection.List.FirstOrDefault(r => r.EnUSName == overviewRegionValue);
                                break;
                        }
                    }
                    if (regionEl != null)
                    {
                        // Going through the CLR setter here also sets the static init flag, which
                        // later allows ResetRegionList to restore the selection after a language
                        // switch.
                        model.IsRegionSelected = true;
                        //Übernimmt die SiCRegionElement-Instanz und codiert bei Erfolg das Landeskennzeichen in SiCConfigurationManagerBase
                        SiCConfigurationManagerBase.Instance.SetRegion(regionEl.NumericCodeInt());
                    }
                    else
                    {
                        // A listed name that matches no element clears the flag and leaves the
                        // stored region untouched.
                        model.IsRegionSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gibt an ob eine Region ausgewählt wurde
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt an ob eine Region ausgewählt wurde")]
        public bool IsRegionSelected
        {
            get => (bool)GetValue(IsRegionSelectedProperty);
            set
            {
                // The flag is static, so once any instance sets IsRegionSelected it stays true for
                // every instance in the process. It is set whether the value is true or false. A
                // binding writes the property through SetValue directly and does not reach this
                // line.
                _regionSelectedInitFlag = true;
                SetValue(IsRegionSelectedProperty, value);
            }
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich IsRegionSelected ändert.
        /// </summary>
        public static readonly DependencyProperty IsRegionSelectedProperty =
            DependencyProperty.Register("IsRegionSelected", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Liste mit den Alten Software-Versionen
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Liste mit den Alten Software-Versionen")]
        public ObservableCollection<string> OlderVersions
        {
            get => (ObservableCollection<string>)GetValue(OlderVersionsProperty);
            set => SetValue(OlderVersionsProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich OlderVersions ändert.
        /// </summary>
        public static readonly DependencyProperty OlderVersionsProperty =
            DependencyProperty.Register("OlderVersions", typeof(ObservableCollection<string>), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Die selektierte alte Version
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Die selektierte alte Version")]
        public string SelectedOlderVersion
        {
            get => (string)GetValue(SelectedOlderVersionProperty);
            // Only stored here. It stays null when no older version exists.
            set => SetValue(SelectedOlderVersionProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich SelectedOlderVersion ändert.
        /// </summary>
        public static readonly DependencyProperty SelectedOlderVersionProperty =
            DependencyProperty.Register("SelectedOlderVersion", typeof(string), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Auswahl der ParameterTransfer-Checkbox
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Auswahl der ParameterTransfer-Checkbox")]
        public bool IsParametersTransferChecked
        {
            // Starts false and is only stored here. It does not depend on SelectedOlderVersion.
            get { return (bool)GetValue(IsParametersTransferCheckedProperty); }
            set { SetValue(IsParametersTransferCheckedProperty, value); }
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich IsParametersTransferChecked ändert.
        /// </summary>
        public static readonly DependencyProperty IsParametersTransferCheckedProperty =
            DependencyProperty.Register("IsParametersTransferChecked", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

        #endregion

        #region constructor

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SiCDialogFirstStartViewModel" /> Klasse.
        /// </summary>
        public SiCDialogFirstStartViewModel()
        {
            // InitInstance runs before the handler is attached, so a CultureChanged raised during
            // initialisation does not reach this instance; InitInstance rebuilds the region list
            // itself instead. Because the event is static, the handler keeps this instance
            // referenced for as long as SiCLanguageManager holds it.
            InitInstance();

            //Registiert im SiCLanguageManager für das CultureChanged
            SiCLanguageManager.CultureChanged += OnCultureChanged;

        }
        #endregion

        #region Methodes

        /// <summary>
        /// Initialisiert die Instance. Sprachen-Liste und Regionsliste
        /// </summary>
        public void InitInstance()
        {
            // The first entry of the returned list becomes the default older version. An empty
            // list leaves SelectedOlderVersion unchanged.
            OlderVersions = new ObservableCollection<string>(SiCConfigurationManagerBase.Instance.GetOlderVersionsList());
            if(OlderVersions.Count > 0)
            {
                SelectedOlderVersion = OlderVersions[0];
            }

            // Languages is replaced before SelectedLanguage is set, so the membership test in the
            // selection callback sees the new entries. Regions starts empty here and is filled by
            // ResetRegionList.
            Languages = new ObservableCollection<SiCConfigLanguageInfoViewModel>();
            Regions = new List<string>();
            
            // Entries are ordered by native name, and that is the order the language list shows.
            foreach (var language in SiCLanguageManager.AvailabileCultures.OrderBy(o => o.NativeName).Select(
                culture => new SiCConfigLanguageInfoViewModel()
                {
                    Language = culture.Name,
                    LanguageNativeName = culture.NativeName
                }))
            {
                AddLanguageInfo(language);
            }
  
            // Prefers the culture that is already active, falls back to en-US, and leaves the
            // selection null if neither is among the available cultures.
            SiCConfigLanguageInfoViewModel newSelectedLanguage = Languages.Where(l => l.Language == SiCLanguageManager.CurrentCulture.Name).FirstOrDefault();
            if(newSelectedLanguage == null)
            {
                newSelectedLanguage = Languages.Where(l => l.Language == _startLanguage).FirstOrDefault();
            }

            // This assignment runs OnSelectedLanguagePropertyChanged, which passes the language to
            // SetCulture. A null selection changes nothing and also skips building the region
            // list.
            SelectedLanguage = newSelectedLanguage;
            if(SelectedLanguage != null)
            {
                ResetRegionList(SelectedLanguage.Language);
            }

            // Wenn für LabStack gestartet wurde dan immer auf true setzen für Participation
            if (SiCConfigurationManagerBase.Instance.IsInLabStack)
            {
                // Overrides the default of false on every initialisation when running in LabStack.
                IsParticipationChecked = true;
            }
        }

        /// <summary>
        /// Fügt eine LanguageInfo hinzu
        /// </summary>
        private void AddLanguageInfo(SiCConfigLanguageInfoViewModel language)
        {
            Languages.Add(language);
        }

        /// <summary>
        /// Wird aufgerufen wenn das Culture gewechselt wird
        /// </summary>
        private void OnCultureChanged(object sender, CultureChangeEventArgs e)
        {
            // Rebuilds the regions for whichever culture is now active, whether the change came
            // from SelectedLanguage or from elsewhere.
            ResetRegionList(e.NewCultureInfo.Name);
        }

        /// <summary>
        /// Get name regarding language
        /// </summary>
        /// <returns>string</returns>
        private string getRegionName(SiCRegionElement element, string languageId)
        {
            string newRegionName = null;
            // Five cultures have their own name column. Every other id, including null, gets
            // EnUSName. These cases must match _languagesWithOwnRegionNames and the switch in
            // OnSelectedRegionPropertyChanged, or displayed names will not map back to elements.
            switch (languageId)
            {
                case "de-DE":
                    newRegionName = element.DeDEName;
                    break;
                case "en-GB":
                    newRegionName = element.EnGBName;
                    break;
                case "es-ES":
                    newRegionName = element.EsESName;
                    break;
                case "fr-FR":
                    newRegionName = element.FrFRName;
                    break;
                case "it-IT":
                    newRegionName = element.ItITName;
                    break;
                default:
                    newRegionName = element.EnUSName;
                    break;
            }
            return newRegionName;
        }

        /// <summary>
        /// Reset Regions for Overview 
        /// </summary>
        private void ResetRegionList(string newLanguageId)
        {
            // Aktuelles Landeskennzeichen
            SiCRegionElement storedRegionElement = SiCRegionCollection.List.FirstOrDefault(r => r.NumericCodeInt().ToString() == SiCConfigurationManagerBase.Instance.GetRegion());
            // Alter Übersichtbegriff:
            string storedRegionName = null;
            // Flag ob ein neuer Satz an Regions-Namen ins Control gesetzt wurde 
            bool isRegionChanged = false;
            // Falls zuletzt das Control war und eine Sprache mit speziellen Regionsnamen im UI eingestellt ist, die Region neu setzen 
            if ((newLanguageId == null || _currentLanguage == null || (newLanguageId != _currentLanguage && (_languagesWithOwnRegionNames.Contains(_currentLanguage) || _languagesWithOwnRegionNames.Contains(newLanguageId)))))
            {
                // Reached on the first call, when the id is null, or when the language changes and
                // either the old or the new one has its own column. Switching between two
                // languages outside _languagesWithOwnRegionNames skips this block, because both
                // read EnUSName and the list would be the same; Regions and SelectedRegion then
                // stay as they are.
                isRegionChanged = true;

                // Regions-Liste neu aufbauen 
                List<string> overviewList = new List<string>();
                // storedRegionElement is the element whose NumericCodeInt, as text, equals
                // GetRegion(). If none matches, storedRegionName stays null and no selection is
                // restored.
                if (storedRegionElement != null)
                {
                    storedRegionName = getRegionName(storedRegionElement, newLanguageId);
                }
                foreach (SiCRegionElement region in SiCRegionCollection.List)
                {
                    // The element whose EnUSName is Default never appears in the list.
                    if (region.EnUSName == "Default")
                        continue;
                    string newRegionName = getRegionName(region, newLanguageId);
                    overviewList.Add(newRegionName);
                    
                }
                // OrderBy on strings uses the default comparer, which is culture-sensitive, so the
                // order follows the thread's current culture. Assigning a new list reference lets
                // bindings pick it up.
                Regions = overviewList.OrderBy(s => s).ToList();
            }
            // Updated even when nothing was rebuilt, so the next call compares against the latest
            // language.
            _currentLanguage = newLanguageId;
            // Falls der Übersichtbegriff im Control verändert wurde wird der in dieser ViewModel Klasse angezeigte auch angepasst 
            if (isRegionChanged && (storedRegionName != null) && _regionSelectedInitFlag)
            {
                // Runs only after a rebuild, when a stored region was found, and once the static
                // flag is set. Example: after a switch from de-DE to fr-FR, the stored region's
                // FrFRName is selected, and it is an entry of the new list. Setting it runs
                // OnSelectedRegionPropertyChanged again, which calls SetRegion with the same code.
                // If the text equals the current value, no callback fires.
                SelectedRegion = storedRegionName;
            }
        }
        #endregion
    }
}
