namespace VelleVan.Consts
{
	/// <summary>Different implant connection types.</summary>
	public enum EImplantConnection
	{
		/// <summary>None connection type.</summary>
		None                        = 0,
		/// <summary>TiBase connection type.</summary>
		TiBase                      = 1,
		/// <summary>Directly screwed connection type.</summary>
		DirectlyScrewed             = 2,
		/// <summary>Multi unit abutment connection type.</summary>
		MultiUnitAbutment           = 3,
		/// <summary>Multi unit abutment screwed connection type.</summary>
		MultiUnitAbutmentScrewed    = 4,		
		/// <summary>Preformed abutment connection type.</summary>
		PreformedAbutment           = 5,
		/// <summary>Third party connection type.</summary>
		ThirdParty			        = 6,
		/// <summary>Special maximum value.</summary>
		Last                        = 6
    }
}
