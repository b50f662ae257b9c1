/*
 * Numbers the configuration scopes and sections with an explicit value on every member, so adding
 * a member does not shift existing numbers; a new member should take the next free value.
 */
using System;

namespace SiConfiguration
{
	/// <summary>
	/// Enumeration of all configuration scopes
	/// </summary>
	public enum SiEConfigScope
	{
		System = 0,
		User = 1,
		Common = 2,
		App = 3,
		Version = 4,
		Installation = 5
	};

	/// <summary>
	/// Enumeration of all configuration sections
	/// </summary>
	public enum SiEConfigSection
	{
		RememberedAnswers = 0,
		MainWindow = 1,
		LiveView = 2,
		ToolAid = 3,
		Usability = 4,
		ConnectPortal = 5,
		SmileDesignView = 6,
		Debug = 7,
		GridSettings = 8,
		SidePanels = 9,
		Help = 10,
		ModelAnalysisView = 11,
		HelpBar = 12,
		PatientData = 13,
		StepMenu = 14,
		Root = 15,
		Sounds = 16,
	};
}
