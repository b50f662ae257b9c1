/*
 * Lock visualisation modes as sequential values 0 to 8, not bits, so they cannot be combined.
 */
namespace VelleVan.Consts
{
	public enum ELockInterfaceMode
	{
		eLIFM_NoVisualize = 0x00,
		eLIFM_Normal = 0x01,
		eLIFM_SubSystemChange = 0x02,
		eLIFM_ProgramStart = 0x03,
		eLIFM_ProgramShutdown = 0x04,
		eLIFM_CaseCreate = 0x05,
		eLIFM_CaseClose = 0x06,
		eLIFM_CaseLoad = 0x07,
		eLIFM_CaseSave = 0x08
	}
}
