/*
 * Keyboard event data that carries a set of keys along with the usual keyboard device and
 * timestamp, exposed to handlers as a read-only view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace FenraNo.Manager
{
    public class SiCKeyPressedTimoutEventArgs : KeyboardEventArgs
    {
        private List<Key> _pressedKeys;

        /// <summary>
        /// Returns a read-only wrapper over the stored list, so handlers can read the keys but not
        /// change them.
        /// </summary>
        public ReadOnlyCollection<Key> PressedKeys
        {
            get
            {
                ReadOnlyCollection<Key> returnValue = null;
                if (_pressedKeys != null)
                {
                    returnValue = _pressedKeys.AsReadOnly();
                }

                return returnValue;
            }
        }

        public SiCKeyPressedTimoutEventArgs(KeyboardDevice keyboard, int timestamp, params Key[] keys)
            : base(keyboard, timestamp)
        {
            // The List constructor copies the array, so later changes to the caller's array do not
            // show in PressedKeys; passing no keys gives an empty list.
            _pressedKeys = new List<Key>(keys);

        }

    }
}
