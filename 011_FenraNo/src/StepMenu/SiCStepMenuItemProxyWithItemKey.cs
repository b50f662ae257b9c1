/*
 * Step menu proxy tagged with a function key and an optional label key of any type. The label key
 * defaults to default(TItemKey) when omitted. ToString yields the function key's text, which the
 * confirm template selector uses in automation ids.
 */
using System;

namespace FenraNo.StepMenu
{
    public class SiCStepMenuItemProxy<TItemKey> : SiCStepMenuItemProxy
    {
        public SiCStepMenuItemProxy(TItemKey itemKey, TItemKey itemLabelKey = default(TItemKey))
        {
            MenuItemFunction = itemKey;
            MenuItemLabel = itemLabelKey;
        }

        public TItemKey MenuItemFunction { get; private set; }

        public TItemKey MenuItemLabel { get; private set; }

        public override string ToString()
        {
            return Convert.ToString(MenuItemFunction);
        }
    }
}
