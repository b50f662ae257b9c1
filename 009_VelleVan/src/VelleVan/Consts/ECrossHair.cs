/*
 * Crosshair display states; zero means no crosshair, so a default enum value shows none.
 */
namespace VelleVan.Consts
{
	public enum ECrossHair
	{
		ECHNone					= 0,
		ECHDefault				= 1,
		ECHDefaultShaken		= 2,
		ECHAutoMeasureRunning	= 3,
		ECHBeforeAutoMeasure	= 4,
		ECHSearch				= 5
	}
}
