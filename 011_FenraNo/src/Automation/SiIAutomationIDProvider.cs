namespace FenraNo.Automation
{
	/// <summary>
	/// Use this interface on a ViewModel to set an automation-ID for an item-control.
	/// </summary>
	public interface SiIAutomationIdProvider
	{
		string AutomationId { get; }
	}
}
