namespace VelleVan.Consts
{
	public enum ECAIVideoMode
	{
		eCAI_VM_Undefined	= -1,		// undefinierter Wert

		eCAI_VM_Play		= 0,		// Wiedergabe
		eCAI_VM_Record		= 1,		// Aufnahme
		eCAI_VM_Count		= 2
	}
}
