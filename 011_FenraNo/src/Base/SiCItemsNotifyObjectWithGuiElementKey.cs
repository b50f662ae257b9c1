/*
 * Variant of SiCItemsNotifyObject that keeps the GUI element key in a plain field and reports it
 * as ItemKey. A changed key raises notifications for both GuiElementKey and ItemKey.
 */
using FenraNo.Data;

namespace FenraNo.Base
{
	public abstract class SiCItemsNotifyObject<TGuiElementKey, TItem> : SiCItemsNotifyObject<TItem> where TItem : SiIChildObject
	{
		private TGuiElementKey _guiElementKey;

		public TGuiElementKey GuiElementKey
		{
			get { return _guiElementKey; }
			set
			{
				if (!Equals(_guiElementKey, value))
				{
					_guiElementKey = value;
					OnPropertyChanged("GuiElementKey");
					OnPropertyChanged("ItemKey");
				}
			}
		}

		public override object ItemKey
		{
			get { return _guiElementKey; }
		}
	}
}
