/*
 * Locations an image scene can belong to, numbered 1 to 9 in sequence; zero, the default value,
 * means undefined.
 */
namespace VelleVan.Consts
{
	public enum ED3DImageSceneLocations
	{
		eD3DISL_Undefined = 0,
		eD3DISL_Automatic = 1,
		eD3DISL_Acquisition = 2,
		eD3DISL_Margin = 3,
		eD3DISL_Restoration = 4,
		eD3DISL_ModelAnalysis = 5,
		eD3DISL_Simulation = 6,
		eD3DISL_Mill = 7,
		eD3DISL_StackDesign = 8,
		eD3DISL_StackMill = 9
	}
}
