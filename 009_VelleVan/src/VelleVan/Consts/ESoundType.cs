namespace VelleVan.Consts
{
	public enum ESoundType
	{
		eSNDT_None = -2,
		eSNDT_Simple = -1,
		eSNDT_Ok = 0,

		// Windows sound types                                      // Beschreibung
		/// <summary>Entspricht dem windows-Icon MB_ICONEXCLAMATION (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eSNDT_IconExclamation = 0x30,
		/// <summary>Entspricht dem windows-Icon MB_ICONASTERISK (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eSNDT_IconAsterisk = 0x40,
		/// <summary>Entspricht dem windows-Icon MB_ICONQUESTION (MessageBoximage.Question: https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).
		/// Zeigt ein Fragezeichen in einem Meldungsfeld an. Wird nicht von SICAM verwendet.</summary>
		eSNDT_IconQuestion = 0x20,
		/// <summary>Entspricht dem windows-Icon MB_ICONHAND (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).
		/// Wird vom Displaycontroller und bei Set map canceled (SICAM0) verwendet.</summary>
		eSNDT_IconHand = 0x10,					// Entspricht MessageBoxIcon.Hand. Wird vom Displaycontroller und bei Set map canceled (SICAM0) verwendet.

		eSNDT_GlassIn = 0x100,
		eSNDT_GlassOut = 0x200,
		eSNDT_SpeechOn = 0x300,
		eSNDT_SpeechOff = 0x400,
		eSNDT_SpeechMisrecognition = 0x500,
		eSNDT_SpeechDisambiguation = 0x600,
		eSNDT_CameraOn = 0x700,
		eSNDT_CameraOff = 0x800,
		eSNDT_CameraNotFound = 0x900,
		eSNDT_CameraMeasureCompleted = 0xA00,
		eSNDT_UserNotification = 0xB00,
		eSNDT_AcqFocusError = 0xC00,
		eSNDT_AcqRegistrationError = 0xD00,
		eSNDT_ClusterRegistrationSuccessful = 0xE00,
		eSNDT_ClusterRegistrationUnsuccessful = 0xF00,
		eSNDT_SequentialRegistrationSuccessful = 0x1000,
		eSNDT_CameraVolumeLevelCCT1 = 0x1100,
		eSNDT_CameraVolumeLevelCCT2 = 0x1200,
		eSNDT_CameraVolumeLevelCCT3 = 0x1300,
		eSNDT_CameraVolumeLevelCCT4 = 0x1400,
		eSNDT_CameraVolumeLevelCCT5 = 0x1500,
		eSNDT_CameraVolumeLevelCCTCustomSound = 0x1600,
		eSNDT_InEos2MeasureStarted = 0x1700,
		eSNDT_InEos2MeasureCompleted = 0x1800,
		eSNDT_InEos2PlanningError = 0x1900,
		/// <summary>StartupSoundDummy does not play a sound, but has unique value for EventHandler</summary>
		eSNDT_StartupSoundDummy = 0x2000,
		eSNDT_MillingCompleted = 0x4000,
		eSNDT_MillingError = 0x8000,
	}
}
