/*
 * Picks a style for each data item from a list of type-and-style pairs, which XAML fills through
 * the Items content property.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;


namespace FenraNo.Selectors
{
    [ContentProperty("Items")]
    public class SiCTypeStyleSelector : StyleSelector
    {
        private ArrayList _items;

        /// <summary>
        /// Created on first access, so it is never null. SelectStyle ignores entries that are not
        /// SiCTypeStyleSelectorContainer.
        /// </summary>
        public IList Items
        {
            get
            {
                if (_items == null)
                    _items = new ArrayList();

                return _items;
            }
        }

        public SiCTypeStyleSelector()
            : base()
        { }

        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            Style style = null;

            if (Items != null)
            {
                // The loop does not stop at the first match, so when several entries name the same
                // type the last one wins. With no match the result stays null, which leaves the
                // item without a selected style.
                foreach (object itemInItems in Items)
                {
                    var tsc = itemInItems as SiCTypeStyleSelectorContainer;

                    if (tsc != null && tsc.TargetType == item.GetType() && tsc.TargetStyle != null)
                    {
                        style = tsc.TargetStyle;
                    }
                }
            }

            return style;
        }
    }
}
