/*
 * Adds a key that identifies the object in the GUI and exposes it as ItemKey. Setting the key
 * therefore raises notices for both properties.
 */
namespace FenraNo.Base
{
    /// <summary>
    ///     Basisklasse für alle Data, die selektierbar sind.
    /// </summary>
    /// <typeparam name="TGuiElementKey">Der Typ des Identifikationsschlüssel.</typeparam>
    /// <typeparam name="TItem">Der enthaltene Objekt-Typ.</typeparam>
    public abstract class SiCSelectableItemsNotifyObject<TGuiElementKey, TItem> :
        SiCSelectableItemsNotifyObject<TItem> where TItem : SiIChildObject, SiISelectable
    {
        private TGuiElementKey _guiElementKey;

        /// <summary>
        ///     Gibt zurück bzw. setzt eine GUI-Eigenschaft, welche die Identifizierung im GUI ermöglicht, 
        ///     wenn diese Data im GUI verwendet werden soll.
        /// </summary>
        public TGuiElementKey GuiElementKey
        {
            get { return _guiElementKey; }

            set
            {
                // The static object.Equals also handles null on either side, so changing from null
                // to null raises nothing.
                if (!Equals(_guiElementKey, value))
                {
                    _guiElementKey = value;
                    OnPropertyChanged("GuiElementKey");
                    // ItemKey reads GuiElementKey, so its notice must be raised as well, or
                    // bindings to ItemKey would keep the old value.
                    OnPropertyChanged("ItemKey");
                }
            }
        }

        /// <summary>
        ///     Gibt den Wert für den ItemKey zurück.
        /// </summary>
        public override object ItemKey
        {
            // A value-type key is boxed on every read.
            get { return GuiElementKey; }
        }
    }
}
