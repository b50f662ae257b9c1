/*
 * Extension methods that classify WPF Key values: whether a key is a modifier, and whether it lies
 * inside the defined enum range.
 */
using System.Windows.Input;

namespace FenraNo
{
    public static class SiCKeyExtensions
    {
        /// <summary>
        /// Überprüft, ob die Taste eine Modifikationstaste ist
        /// </summary>
        /// <param name="currentKey"></param>
        /// <returns></returns>
        public static bool IsModifierKey(this Key currentKey)
        {
            // Key.None also counts as a modifier, so "no key" is treated like a pure modifier
            // press.
            var modifierKey = false;
            switch (currentKey)
            {
                case Key.LWin:
                case Key.RWin:
                case Key.LeftAlt:
                case Key.RightAlt:
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LeftCtrl:
                case Key.RightCtrl:
                case Key.None:
                    modifierKey = true;
                    break;
                default:
                    break;
            }
            return modifierKey;
        }

        /// <summary>
        /// Überprüft, ob es sich um eine definierte Taste handelt
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsDefinedKey(this Key key)
        {
            // Plain range check over the enum bounds; any integer cast to Key outside this range
            // returns false.
            return (key >= Key.None && key <= Key.OemClear);
        }


    }
}
