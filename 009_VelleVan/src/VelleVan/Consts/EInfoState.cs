/*
 * Single-bit info state flags, so several states can be set in one value.
 */
namespace VelleVan.Consts
{
	public enum EInfoState
	{
		eIS_HDR				= 0x01,
		eIS_ImpressionScan	= 0x02,
		eIS_AutoMeasure		= 0x04,
		eIS_ScanBody		= 0x08
	}
}
