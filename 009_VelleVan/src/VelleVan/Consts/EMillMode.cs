// Milling mode

namespace VelleVan.Consts
{
	/// <summary>
	/// Three milling modes numbered 0 to 2, with no undefined member.
	/// </summary>
	public enum EMillMode
	{
		eMM_FastMilling = 0,
		eMM_NormalMilling = 1,
		eMM_PreciseMilling = 2,
	}
}
