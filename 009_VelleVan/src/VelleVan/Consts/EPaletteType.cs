namespace VelleVan.Consts
{
	/// <summary>
	/// Die verschiedenen Palette-Typen
	/// </summary>
	public enum EPaletteType
	{
		ePT_None = 0,						// Keine Palette
		ePT_Grey,							// Graustufen
		ePT_Area,							// Flächenfärbung
		ePT_AreaFocus						// Fokus Flächenfärbung
	}
}
