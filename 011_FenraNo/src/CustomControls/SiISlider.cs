/*
 * Slider contract with a read-only range and unit, and a settable current value, default and
 * state.
 */
namespace FenraNo.CustomControls
{
	public interface SiISlider
	{
		double Minimum { get; }
		double Maximum { get; }
		double CurrentValue { get; set; }
		double DefaultValue { get; set; }
		string Unit { get; }
		SiESliderState CurrentSliderState { get; set; }
	}
}
