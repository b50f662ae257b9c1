/*
 * Serializable list item for one material with an ID, name, image ID and nullable favorite and
 * selection flags. Two static helpers return fixed key strings for the defined and undefined
 * favorite cases.
 */
using System;

namespace VelleVan.Consts
{
	[Serializable]
	[SiCGenerateViewModel]
	public class SiSMaterial : SiSListItemInfoBase
	{
		public uint m_uiMaterialID;

		public string m_MaterialName;

		public string m_ImageID;

		public bool? m_tsIsFavorite;

		public bool? m_tsShowCheckbox;

		public bool? m_tsShowRadioButton;

		public bool? m_tsIsChecked;

		public static string GetMaterialFavoritDefinedKey()
		{
			return "IDI_MaterialFavorite80";
		}

		public static string GetMaterialFavoritUndefinedKey()
		{
			return "IDI_MaterialFavoriteUndefined80";
		}
	}
}
