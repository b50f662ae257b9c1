/*
 * Defines a keyboard input gesture for WPF commanding, plus an enum for when the gesture should
 * fire. The gesture matches a key event against one fixed key and an exact modifier combination.
 * The constructor validates the modifier and trigger values and then stores them. Matches receives
 * each input event and decides from the key and the current modifier state. Using Key.None as the
 * gesture key makes it a wildcard, so any key pressed with the right modifiers matches.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace FenraNo
{
#pragma warning disable 1591
    /// <summary>
    /// Aktion, die bei der KeyUp/KeyDown eines Keys ausgelöst werden soll
    /// </summary>
    public enum SiEActivationTrigger
    {
        /// <summary>
        /// normal, also beim KeyUp
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Bei Kontextmenü beim KeyDown
        /// </summary>
        KeyDown,
        /// <summary>
        /// Beim KeyUp. Identisch zu "Normal", aber für zukünftige Anforderungen
        /// </summary>
        OnKeyUp
    }
#pragma warning restore 1591



    /// <summary>
    /// Klasse eines KeyGestures: Eine Taste in Verbindung mit Modifikator wird durch die Gestenklasse erkannt.
    /// </summary>
    public class SiCKeyGesture : InputGesture
    {
        private const string ArgumentExceptionMessage = "Die KeyGesture kann nicht erzeugt werden, weil der Key als Modifier gesetzt ist.";

        #region Eigenschaften

        /// <summary>
        /// Liefert den Key, der beim KeyDown entgegen genommen werden soll
        /// </summary>
        public Key CurrentKey { get; private set; }

        /// <summary>
        /// Liefert den gewünschten Modifikator
        /// </summary>
        public ModifierKeys Modifiers { get; private set; }

        /// <summary>
        /// Liefert die Aktion, die beim KeyDown/KeyUp ausgelöst werden soll
        /// </summary>
        public SiEActivationTrigger CurrentActivationTrigger { get; private set; }
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Erzeugt eine neue KeyGesture anhand einer Taste und der gewünschten Modifier.
        /// </summary>
        /// <param name="currentKey">die Taste für die Gesten</param>
        /// <param name="modifiers">Anzugebende Modifier</param>
        /// <param name="currentActivationTrigger">Gibt an, wann geprüft werden soll: KeyDown/KeyUp</param>
        public SiCKeyGesture(Key currentKey, ModifierKeys modifiers = ModifierKeys.None, SiEActivationTrigger currentActivationTrigger = SiEActivationTrigger.Normal)
        {
            if (!ModifierKeysConverter.IsDefinedModifierKeys(modifiers))
            {
                // Undefined modifier flag combinations are rejected at once with an
                // InvalidEnumArgumentException; the key itself is not validated.
                throw new InvalidEnumArgumentException("modifiers", (int)modifiers, typeof(ModifierKeys));
            }
            if (!IsDefinedActivationTrigger(currentActivationTrigger))
            {
                throw new InvalidEnumArgumentException("currentKeyAction", (int)currentActivationTrigger, typeof(SiEActivationTrigger));
            }
            this.CurrentKey = currentKey;
            this.Modifiers = modifiers;
            this.CurrentActivationTrigger = currentActivationTrigger;
        }
        #endregion

        #region Methoden

        public static bool IsDefinedActivationTrigger(SiEActivationTrigger activationTrigger)
        {
            // This relies on the trigger values being contiguous from Normal (0) to OnKeyUp (2); a
            // member added after OnKeyUp falls outside the check.
            return (activationTrigger >= SiEActivationTrigger.Normal
                && activationTrigger <= SiEActivationTrigger.OnKeyUp);
        }

        /// <summary>
        /// Prüft, ob das Event die genannte Key + Modifier-Kombination beinhaltet
        /// </summary>
        /// <param name="targetElement"></param>
        /// <param name="inputEventArgs"></param>
        /// <returns></returns>
        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            var keyEventArgs = inputEventArgs as KeyEventArgs;
            // Non-keyboard events, and key values outside the defined Key range, never match.
            if (keyEventArgs != null && keyEventArgs.Key.IsDefinedKey())
            {
                var currentKey = keyEventArgs.Key;
                // While Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
                // the real key is swapped in here to let Alt combinations match.
                if (currentKey == Key.System)
                {
                    currentKey = keyEventArgs.SystemKey;
                }

                // Modifiers are read from the current keyboard state, not from the event, and must
                // equal the gesture's exactly, so a Ctrl gesture does not match Ctrl+Shift.
                // Example: CurrentKey None with Modifiers Control matches Ctrl plus any key.
                return (this.CurrentKey == currentKey || this.CurrentKey == Key.None) && this.Modifiers == Keyboard.Modifiers;
            }
            return false;
        }
        #endregion
    }
}
