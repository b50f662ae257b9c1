/*
 * Button style patterns; each small variant sits one above its base value.
 */
namespace FenraNo.CustomControls
{
	public enum SiEStylePatternButton
	{
		Default = 0,
		DefaultSmall = 1,

		List = 2,
		ListSmall = 3,

		Bevel = 4,
		BevelSmall = 5,
		BevelOnPressed = 8,
		BevelOnPressedSmall = 9,

		OnlyContent = 1000
	}
}
