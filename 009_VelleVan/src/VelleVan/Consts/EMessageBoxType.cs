namespace VelleVan.Consts
{
	public enum EMessageBoxType
	{
		// buttons
		eMBT_Ok = 0,	// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_OkCancel = 1,	// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_RetryCancel = 5,	// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_YesNo = 4,	// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_YesNoCancel = 3,			// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_AbortRetryIgnore = 2,		// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_CancelRetryContinue = 6,	// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_OneCustomButton = 7,		// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_TwoCustomButtons = 8,		// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_ThreeCustomButtons = 9,	// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_FourCustomButtons = 10,	// https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxbutton
		eMBT_NoButtons = 11,

		// icons
		// Mitteilungen:
		/// <summary>Wird direkt und ausschließlich vom Displaycontroller verwendet. Entspricht dem windows-Icon MB_ICONEXCLAMATION (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eMBT_IconExclamation = 0x30,
		/// <summary>Entspricht dem windows-Icon MB_ICONWARNING (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eMBT_IconWarning = 0x30,
		/// <summary>Entspricht dem windows-Icon MB_ICONINFORMATION (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eMBT_IconInformation = 0x40,
		/// <summary>Entspricht dem windows-Icon MB_ICONASTERISK (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eMBT_IconAsterisk = 0x40,
		/// <summary>QUESTION_MESSAGE entspricht dem windows Fragezeichen-Icon (MessageBoximage.Question: https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage). Wird in SICAM derzeit nicht verwendet.</summary>
		eMBT_IconQuestion = 0x20,
		/// <summary>Entspricht dem windows-Icon MB_ICONSTOP (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eMBT_IconStop = 0x10,
		/// <summary>Entspricht dem windows-Icon MB_ICONERROR (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eMBT_IconError = 0x10,
		/// <summary>Entspricht dem windows-Icon MB_ICONHAND (https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboximage).</summary>
		eMBT_IconHand = 0x10,
		/// <summary>Nur für den Displaycontroller aktuell.</summary>
		eMBT_IconHint = 0x50,
		/// <summary>Nur für den Displaycontroller aktuell.</summary>
		eMBT_IconOK = 0x80,
		eMBT_IconServerWorkCstBtn = 0x97,
		eMBT_IconServerWarningCstBtn = 0xA7,
		eMBT_IconServerErrorCstBtn = 0xB8,
		eMBT_IconServerSyncTwoCstBtn = 0xC8,
		eMBT_IconDeleteItem = 0xD0,

		// default buttons
		eMBT_DefaultButton1 = 0,   // https://docs.microsoft.com/en-us/dotnet/api/system.windows.messageboxresult
		eMBT_DefaultButton2 = 0x100,
		eMBT_DefaultButton3 = 0x200,
		eMBT_DefaultButton4 = 0x300,

		eMBT_IconErrorOk = 0x10,
		eMBT_IconInformationOk = 0x40,
		eMBT_IconQuestionYesNo = 0x24,
		eMBT_IconWarningOk = 0x30,
		eMBT_IconOKOk = 0x80,
		eMBT_IconDeleteItemYesNo = 0xD4,
	}
}
