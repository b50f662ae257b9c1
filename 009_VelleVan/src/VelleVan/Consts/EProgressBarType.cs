namespace VelleVan.Consts
{
	public enum EProgressBarType
	{
		ePBT_Download = 0,						// progress bar for downloading
		ePBT_Serialization = 1,				// progress bar for MCD serialization
		ePBT_ExportSupportData = 2,			// Progress for exporting SCP or CTF
	}
}
