using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDialogFirstStartInfo : SiSItemInfoBase
    {
        public int m_iActiveStep;
        public bool m_bAcceptEula;
        public bool m_bParticipate;
        public bool m_bAcceptDisclaimer;
        public List<SiSConfigLanguageInfo> m_aLanguageList;
        public int m_iRegion;

        public override string ToString()
        {
            return string.Format("SiSDialogFirstStartInfo");
        }
    }

    [Serializable]
    public class SiSDialogDeleteFileInfo : SiSItemInfoBase
    {
        public SiEDeleteFileTimePeriod m_eDeleteFileTimePeriod;

        public override string ToString()
        {
            return string.Format("SiSDialogDeleteFileInfo");
        }
    }

    [Serializable]
    public class SiSDialogTextDisplayInfo : SiSItemInfoBase
    {
        public string m_sText;               //!< Displayed text

        public bool? m_tsShowDisable;        //!< Enables the 'DisableCheckbox' display and its contents.
        public bool? m_tsIsDisabled;        //!< State of the disable checkbox.

        public bool? m_tsShowDeeplink;        //!< Enables deeplink functionality and display
        public string m_sDeeplinkText;      //!< deeplink text
        public string m_sDeeplinkTarget;    //!< deeplink target

        public override string ToString()
        {
            return string.Format("SiSDialogTextDisplayInfo");
        }
    }

    [Serializable]
    public class SiSDialogInfo : SiSItemInfoBase
    {
        public string m_sID;                                  //!< Unique ID
        public SiEDialogType m_eDialogType;                      //!< Dialog type
        public string m_sHeader;                              //!< Header text
        public string m_sSubHeader;                           //!< Sub Header text

        public string m_sImageResourceId;                     //!< Absolute Filename of an image to be displayed as Icon

        public bool? m_tsHeaderHasIcon;                       //!<Allows the display of an Info Icon in the Header bar
        public bool? m_tsHeaderHasCloseButton;                //!<Allows the display of a close button in the Header bar

        public List<SiSButtonInfo> m_buttonList;              //!< Buttons displayed on the dialog
        public List<SiSStringKeyValuePair> m_optionalParameters; //!< Additional meta data to control the dialog display behaviour

        public bool? m_tsSuppressResponseOnClose;             //!< if true: Upon closing the calling DialogWrapper is not called
        public bool? m_tsIsSeparatorVisible;                  //!< if true: display of line between header and content
        public bool? m_tsRememberAnswer;                      //!< if true: Save answer to registry
        public bool? m_tsIsPopup;                             //!< if true: Interface does not stop to wait for answer
        public SiEPopupCorner m_ePopupCorner;                 //!< Corner, where the popup is displayed

        public SiSDialogPreExportInfo m_preExportInfo;            //!< Data for the PreExport dialog
        public List<SiSDialogDeleteFileInfo> m_deleteFileInfoList;  //!< Data for the DeleteFile dialog
        public SiSDialogFirstStartInfo m_firstStartInfo;          //!< Data for the FirstStart dialog
        public SiSDialogTextInputInfo m_textInputInfo;            //!< Data for the TextInput dialog
        public SiSDialogTextDisplayInfo m_textDisplayInfo;        //!< Data for the TextDisplay dialog

        public override string ToString()
        {
            return string.Format("({0}), {1}", m_eDialogType, eMsgAction);
        }
    }
}
