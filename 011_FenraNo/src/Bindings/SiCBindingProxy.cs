/*
 * Holds a single bindable Data value inside a Freezable. A Freezable placed in resources takes
 * part in WPF's inheritance context, so a binding on Data can use the host's data context and be
 * reached from elements that cannot see that context.
 */
using System.Windows;

namespace FenraNo.Bindings
{
    public class SiCBindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof (object), typeof (SiCBindingProxy), new FrameworkPropertyMetadata(null));


        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der festlegt, ob eine Zelle bei einem einzelnen Klick in den Editiermodus geht.")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// Freezable needs this factory to create instances when it clones. It returns an empty
        /// proxy, and the Freezable copy mechanism fills in the values.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new SiCBindingProxy();
        }
    }
}
