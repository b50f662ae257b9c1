using System;
using System.ComponentModel;
using System.Globalization;

namespace FenraNo.Data
{
    /// <summary>
    /// Implementierung die eine <see cref="GroupDescription"/> als Klasse zur Verfügung stellt welche für das <see cref="CollectionViewSource"/> verwendet werden kann.
    /// <seealso cref="GroupDescription"/>
    /// </summary>
    public class SiCDelegateGroupDescription<TItem, TProperty> : GroupDescription where TItem : class
    {
        /// <summary>
        /// Funktion mit der die Gruppierung vorgenommen wird. Diese ist auf <see cref="TItem"/> typisiert.
        /// </summary>
        private Func<TItem, TProperty> _propertyGetter;

		/// <summary>
		/// Funktion mit der die Gruppierung vorgenommen wird. Diese ist auf <see cref="TItem"/> typisiert.
		/// </summary>
		public Func<TItem, TProperty> PropertyGetter
        {
            get { return _propertyGetter; }
            set
            {
                _propertyGetter = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PropertyGetter"));
            }
        }

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref=" SiCDelegateGroupDescription"/>
        /// </summary>
        /// <param name="propertyGetter">Funktion mit der die Gruppierung vorgenommen wird. Diese ist auf <see cref="TItem"/> typisiert.</param>
        public SiCDelegateGroupDescription(Func<TItem, TProperty> propertyGetter)
        {
            PropertyGetter = propertyGetter;
        }

        /// <summary>
        /// Ermittelt den Namen, der in der GUI-Repräsentation der Gruppe angezeigt werden soll.
        /// </summary>
        /// <param name="item">Repräsentation des eigentlichen Elementes</param>
        public override object GroupNameFromItem(object item, int level, CultureInfo culture)
        {
            TItem objItem = item as TItem;

            if (objItem != null && this.PropertyGetter != null)
            {
                return this.PropertyGetter.Invoke(objItem);
            }

            return item;
        }
    }
}
