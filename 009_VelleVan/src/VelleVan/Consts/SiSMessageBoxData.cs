using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageBoxData
    {
        // three different text constants

        public string sText;     //!< basic message string
        public string sTextLong; //!< string for extended parameter output (should not be translated), can stay null
        public string sCaption;  //!< message box head display

        public string sErrorCode; //!< optional error code to be recorded and to be visible if an error message box is built

        //! type of this message (order indicates the priority!)
        public EMessageBoxType eType;
        public EMessageBoxFlags eFlags;
        public UInt32 uiAutoCloseTimeout; //!< Automatically close the messagebox after this timeout; 0 = no timeout

        // return value
        public EMessageBoxResult eResult;

        //! ID for application identification, for extra messages (not used any more?)
        public UInt32 uiThreadID;

        // parameters to identify code position
        public string sExcClassName; //!< name of exception class as delivered from property VelleVan::SiCAPIException::sClassName
        public string sExcFileName;  //!< name of class/file where error appeared
        public UInt32 uiExcCodeLine;   //!< line number in file where error appeared
        public string sExcHistoryTrace; //!< history of code position

        public Boolean? tsIsEnabledCustBtnOne;        //!< False = Button not shown ("don't care" for buildin buttons)
        public Boolean? tsIsEnabledCustBtnTwo;        //!< False = Button not shown
        public Boolean? tsIsEnabledCustBtnThree;      //!< False = Button not shown
        public Boolean? tsIsEnabledCustBtnFour;       //!< False = Button not shown

        // Labels
        public string sLabelCustBtnOne; //!< Display text for button 1
        public string sLabelCustBtnTwo; //!< Display text for button 2
        public string sLabelCustBtnThree; //!< Display text for button 3
        public string sLabelCustBtnFour; //!< Display text for button 4

        // suppress to use the messagebox
        public Boolean bSuppressRendering;
        public Boolean bRenderAfterSuppression;

        // render table with colour as a message (only dialog)
        public Boolean bIsTableRepresentation;

        // The message box is hidden in the taskbar if false
        public Boolean bIsVisibleInTaskbar;

        // Message is related to ExitApplication and translated during int. test
        public Boolean bIsExitApplicationMessage;

        //! for generic messages: list content
        public SiEListControlType eListControlType;
        public List<SiSListTextData> aListTextData;   //!< string list to be filled by the calling entity((will be sent to RT via reference as char* array)
        public bool? tsIsVersionSpecific;              //!< whether RememberedAnswer will be compared agains application version
        public string sOptionalId;                     //!< Optional id for identifying Messagebox in UI. Generally It would be SI Error Code.
        public bool? tsResetRememberedAnswers;         //!< Checkbox specifying if remembered answers Should be reset.

        //! for generic messages: preconfigured content, chosen by 'eIndex'
        public IntPtr pData;    // data pointer from managed code; this is only defined, for further use

        //! background of the message box window
        public EColorSchemes useColorScheme;
    }
}
