namespace VelleVan.Consts
{
	//BEGIN_VERSION_LIST
	/// <summary>
	/// different product identifiers
	/// </summary>
	public enum EProduct
	{
		ePROD_Unknown = 0,											// unknown product
		ePROD_Cerec = 1,												// Cerec
		ePROD_InLab = 2,												// inLab
		ePROD_InLabForAbutments = 3,							// inLab Abutments
		ePROD_CerecConnect = 4,			/*SCCT*/		// CerecConnect
		ePROD_InLabStack = 5,											// inLab Stack

		ePROD_ConnectSLA = 6,		/*Connect 3D*/		// Connect SLA
		ePROD_ApolloDI_deprecated = 7,		/*Connect SLS*/		// ApolloDI
		ePROD_EvvovikConnectPortal = 8,		// EvvovikConnectPortal
		ePROD_BrainCAM = 9,
		ePROD_CerecOrtho = 10,
		ePROD_EvvovikConnect = 11,	/*Connect Online*/
		ePROD_CERECPremium_Deprecated = 12,		/*CERECOffice SW*/	// the 'CERECOffice software with extended functionality' is called now 'CERECPremium'
		ePROD_CERECPremiumStack = 13,		// CERECPremiumStack
		ePROD_Fona_Deprecated = 14, // Fona
		ePROD_Atlantis = 15, // Atlantis
		ePROD_iTeroElement = 16,
	    ePROD_exocadProject = 17,
        ePROD_TestSuite = 17,
		ePROD_prepCheck = 18,
		PREPCHECK = ePROD_prepCheck,								// name used by the PrepCheck GUI
	}
}
