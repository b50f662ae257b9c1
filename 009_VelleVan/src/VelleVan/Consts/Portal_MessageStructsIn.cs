using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SiCommonPortalInterface;

namespace VelleVan.Consts
{
    #region General....MessageStructsIn

    /// <summary>
    /// Datacontainer class to hand over communication specific portal information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComShadeInfo
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns the Shade Guide that is associated with the current restoration
        /// </summary>
        public string m_sShadeGuide = null;

        /// <summary>
        /// Sets or returns the Shade Color that is associated with the current restoration
        /// </summary>
        public string m_sShadeColor = null;
        #endregion MEMBERS
    }


    /// <summary>
    /// Datacontainer class to hand over communication specific portal information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComMaterialInfo
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns the Material type that is associated with the current restoration
        /// </summary>
        public string m_sMaterialType = null;

        /// <summary>
        /// Sets or returns the Company that manufactures the material that is associated with the current restoration
        /// </summary>
        public string m_sCompany = null;

        /// <summary>
        /// Sets or returns the Material that is associated with the current restoration
        /// </summary>
        public string m_sMaterial = null;
        #endregion MEMBERS
    }


    /// <summary>
    /// Datacontainer class to hand over communication specific portal information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComRestorationElementFeatures
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns a flag indicated whether or not a preparation margin is used in the current restoration
        /// </summary>
        public bool m_bPreparationMargin = false;

        /// <summary>
        /// Sets or returns a flag indicated whether or not a base (z-base/e.max) is used in the current restoration
        /// </summary>
        public bool m_bBaseLine = false;
        #endregion MEMBERS
    }


    /// <summary>
    /// Datacontainer class to hand over the communication specific portal information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComRestorationElement
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns the restoration type (Crown, Inlay, Onlay,..) for the current restoration
        /// </summary>
        public string m_sRestorationType = null;

        /// <summary>
        /// Sets or returns the design mode (Contact, occlusal) for the current restoration
        /// </summary>
        public string m_sDesignMode = null;

        /// <summary>
        /// Sets or returns the tooth number of the current restoration
        /// </summary>
        public int m_iToothNumber = 0;

        /// <summary>
        /// Sets or returns meta information for the current restoration
        /// </summary>
        public string m_sMetaInfo = null;

        /// <summary>
        /// Sets or returns feature information for the current restoration
        /// </summary>
        public IxnoRexComRestorationElementFeatures m_infoFeatures;
        #endregion MEMBERS
    }


    /// <summary>
    /// Datacontainer class to hand over the communication specific portal information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComRestorationInfo
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns restoration element information for a primary or the only restoration
        /// </summary>
        public IxnoRexComMaterialInfo m_material = null;

        /// <summary>
        /// Sets or returns shade information of the final restoration
        /// </summary>
        public IxnoRexComShadeInfo m_shadeFinal = null;

        /// <summary>
        /// Sets or returns shade information of general stump shade
        /// </summary>
        public IxnoRexComShadeInfo m_shadeStump = null;

        /// <summary>
        /// Sets or returns meta information for the current restoration
        /// </summary>
        public string m_sMetaInfo = null;

        /// <summary>
        /// Sets or returns a list of all elements (teeth) of the current restoration
        /// </summary>
        public List<IxnoRexComRestorationElement> m_lstElements = null;
        #endregion MEMBERS
    }


    /// <summary>
    /// Datacontainer class to hand over the communication specific portal information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComFileInfo
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns the File name including extension as well as name of the snaped .si file
        /// </summary>
        public string m_sFileName = null;

        /// <summary>
        /// Sets or returns the GUID of the snaped .si file
        /// </summary>
        public string m_sGUID = null;
        #endregion MEMBERS
    }
    #endregion General....MessageStructsIn


    #region ComProduct MessageStructsIn

    /// <summary>
    /// Datacontainer class to hand over the communication specific product information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComProductInfo
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns the name of the portal client (Portal, Connect-Service, PMS, Dental-Designer...)
        /// </summary>
        public string m_sProduct = null;

        /// <summary>
        /// Sets or returns the version number of the portal client (Portal, Connect-Service, PMS, Dental-Designer...)
        /// </summary>
        public string m_sVersion;
        #endregion MEMBERS
    }

    #endregion ComProduct MessageStructsIn

    #region SiCAPIMessageGUIPortalLogin MessagesStructsIn

    /// <summary>
    /// Datacontainer class to hand over GUI login information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexGuiLoginInfo
    {
        #region MEMBERS

        /// <summary>
        /// Stores the username and password for the GUI login
        /// </summary>
        public string m_sCredentialsBlob = null;

        #endregion MEMBERS
    }

    #endregion SiCAPIMessageGUIPortalLogin MessagesStructsIn
    #region SiCAPIMessageGUIPortalSystemInfoLevel2 MessagesStructsIn

    /// <summary>
    /// Datacontainer class to hand over the communication specific HW information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComSystemInfo
    {
        #region MEMBERS

        /// <summary>
        /// Sets or returns the name of the computer on the network
        /// </summary>
        public string m_sMachineName = null;

        /// <summary>
        /// Sets or returns the vendor name of the PC
        /// </summary>
        public string m_sVendorName = null;

        /// <summary>
        /// Sets or returns the model name of the PC
        /// </summary>
        public string m_sModelName = null;

        /// <summary>
        /// Sets or returns the number of processors in the PC
        /// </summary>
        public int m_iCPUCount = 0;

        /// <summary>
        /// Sets or returns the speed of the processor in Mhz
        /// </summary>
        public int m_iCPUSpeed = 0;

        /// <summary>
        /// Sets or returns additional features of the installed dongle (like "Portal", "Root", "Explorer", "All")
        /// </summary>
        public string m_sFeature = null;

        /// <summary>
        /// Sets or returns the operating system and patches installed
        /// </summary>
        public string m_sOperatingSystem = null;

        /// <summary>
        /// Sets or returns the logical drive identification number for the first hard disk read by the device driver (obsolete)
        /// </summary>
        public string m_sWorkstationID = null;

        /// <summary>
        /// Sets or returns the media access control number of the last network adapter found (physikal netztwork adapter)
        /// </summary>
        public string m_sMacAddress = null;

        /// <summary>
        /// Sets or returns the serial numer of the hard disk
        /// </summary>
        public string m_sHDDSerialNo = null;

        /// <summary>
        /// Sets or returns the ID of the processor
        /// </summary>
        public string m_sProcessorID = null;

        /// <summary>
        /// Sets or returns the vendor name of the PC as read by Microsoft Hardware Identification
        /// </summary>
        public string m_sHWInfoVendor = null;

        /// <summary>
        /// Sets or returns the name of the PC as read by Microsoft Hardware Identification
        /// </summary>
        public string m_sHWInfoName = null;

        /// <summary>
        /// Sets or returns the version of the PC as read by Microsoft Hardware Identification
        /// </summary>
        public string m_sHWInfoVersion = null;

        /// <summary>
        /// Sets or returns the serial number of the PC as read by Microsoft Hardware Identification
        /// </summary>
        public string m_sHWInfoIdentifyingNumber = null;

        #endregion MEMBERS
    }

    /// <summary>
    /// Datacontainer class to hand over the communication specific camera information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComCameraInfo
    {
        #region MEMBERS

        /// <summary>
        /// Sets or returns the name of the camera type
        /// </summary>
        public string m_sCamera = null;

        /// <summary>
        /// Sets or returns the serial number of the camera
        /// </summary>
        public string m_sSerialNumber = null;

        /// <summary>
        /// Sets or returns a value whether the camera supports a guided scanning feature
        /// </summary>
        public bool m_bGuidedScanning = false;

        #endregion MEMBERS
    }


    /// <summary>
    /// Datacontainer class to hand over the communication specific dongle information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComDongleInfo
    {
        #region MEMBERS
        
        /// <summary>
        /// Sets or returns the unique ID of the dongle
        /// </summary>
        public string m_sGUID = null;

        #endregion MEMBERS
    }


    /// <summary>
    /// Datacontainer class to hand over the communication specific patient information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComPatientInfo
    {
        #region MEMBERS
        
        /// <summary>
        /// Sets or returns the patient first name
        /// </summary>
        public string m_sFirstName = null;

        /// <summary>
        /// Sets or returns the patient last name
        /// </summary>
        public string m_sLastName = null;

        /// <summary>
        /// Sets or returns the patient's external id
        /// </summary>
        public string m_sExtId = null;

        /// <summary>
        /// Sets or returns the patient's birth date
        /// </summary>
        public string m_sDateOfBirth = null;

        /// <summary>
        /// Sets or returns the unique ID of the patient
        /// </summary>
        public string m_sUniqueID = null;

        /// <summary>
        /// Sets or returns the dentist this patient belongs tow
        /// </summary>
        public string m_sDentist = null;

        /// <summary>
        /// Sets or returns the unique ID of the patient picture. Within the portal, this will be a md5 hash of the picture.
        /// </summary>
        public string m_sPictureGUID = null;

        /// <summary>
        /// Sets or returns the unique ID of the dentist this patient belongs to
        /// </summary>
        public string m_DentistUUID = null;

        #endregion MEMBERS
    }


    /// <summary>
    /// Datacontainer class to hand over the communication specific case information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComCaseInfo
    {
        #region MEMBERS

        /// <summary>
        /// Sets or returns the unique ID of the case as read from dongle
        /// </summary>
        public string m_sCaseID = null;

        #endregion MEMBERS
    }
    #endregion SiCAPIMessageGUIPortalSystemInfoLevel2 MessagesStructsIn


    #region SiCAPIMessageGUIPortalConfigurationLevel2 MessagesStructsIn
    /// <summary>
    /// Datacontainer class to hand over the communication specific configuration information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComConfigurationInfo
    {
        #region MEMBERS

        /// <summary>
        /// Sets or returns the actual acquisition device type
        /// </summary>
        public string m_sACType = null;

        /// <summary>
        /// Sets or returns the information about all dongles plugged in
        /// </summary>
        public List<IxnoRexComDongleInfo> m_lstInfoDongle = null;

        /// <summary>
        /// Sets or returns the information about the plugged in camera type
        /// </summary>
        public IxnoRexComCameraInfo m_infoCamera = null;

        /// <summary>
        /// Sets or returns the information about the PC the GUI is actually running on
        /// </summary>
        public IxnoRexComSystemInfo m_infoSystem = null;
        #endregion MEMBERS
    }
    #endregion SiCAPIMessageGUIPortalConfigurationLevel2 MessagesStructsIn

    #region SiCAPIMessageGUIPortalChat2 MesagesStructsIn

    /// <summary>
    /// Datacontainer class to hand over communication specific chat information for a step.
    /// </summary>
    [Serializable]
    public class IxnoRexComChatInfo
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns the event that triggerd the chat
        /// </summary>
        public SiEPortalChatDataEvent m_ePortalChatEvent;

        /// <summary>
        /// Sets or returns the orderid that triggerd the chat (currently not used)
        /// </summary>
        public string m_sOrdernumber = null; // currently not used
        #endregion MEMBERS
    }

    #endregion SiCAPIMessageGUIPortalChat2 MesagesStructsIn
    #region SiCAPIMessageGUIPortalCaseInfo2 MesagesStructsIn

    /// <summary>
    /// Datacontainer class to hand over communication specific case info for a step
    /// </summary>
    [Serializable]
    public class IxnoRexComCaseInfoInfo
    {
        #region MEMBERS
        /// <summary>
        /// Sets or returns the event that triggers the case info message
        /// </summary>
        public SiEPortalCaseInfoDataEvent m_ePortalCaseInfo;

        /// <summary>
        /// Sets or returns the order id  that triggers the case info message
        /// </summary>
        public string m_sOrdernumber = null;
        #endregion MEMBERS
    }
    #endregion SiCAPIMessageGUIPortalCaseInfo2 MesagesStructsIn

    #region SiCAPIMessageGUIPortalActivation2 MesagesStructsIn
    /// <summary>
    /// Datacontainer class to hand over the communication specific portal information for a step.
    /// ComPortalGuiConfigurationiSi
    /// </summary>
    [Serializable]
    public class IxnoRexGuiConfigurationInfo
    {
        #region MEMBERS
        /// <summary>
        /// This value stores the actually used portal web service
        /// </summary>
        public string m_sWebServiceURL;

        /// <summary>
        /// Identity string, that will be used in a Https header to avoid multiple sessions.
        /// This field must be identical on GUI and thereclient side
        /// </summary>
        public string m_sSecurityIdentity;

        /// <summary>
        /// This value stores the actually used portal webservice for the portal update and notification function
        /// </summary>
        public string m_sUpdateServiceURL;

        /// <summary>
        /// This value stores the actually used portal download folder for the GUI assemblies
        /// </summary>
        public string m_sDownloadFolderAssembly;

        /// <summary>
        /// Defines the operating mode Banner (Connect service) the GUI is called from.
        /// </summary>
        public SiEPortalManagerSessionType m_ePortalManagerSessionType;
        #endregion MEMBERS
    }
    #endregion SiCAPIMessageGUIPortalActivation2 MesagesStructsIn
    #region DDAPIMessageCommonContext MessagesStructsIn
    /// <summary>
    /// The message used by the adapter to send Data to a PMS.
    /// </summary>
    [Serializable]
    public class IxnoRexComCommonContext
    {
        #region MEMBERS
        /// <summary>
        /// Actual Jso data
        /// </summary>
        public string m_sDataJso;

        /// <summary>
        /// Content of the data
        /// </summary>
        public SiEPortalCommonContextDataType m_eDataType;
        #endregion MEMBERS
    }
    #endregion Additions for Chairside 2.9
    #region API_DDAPIMessageUserContext MessagesStringsIn
    /// <summary>
    /// The message used by the adapter to send data to a PMS.
    /// </summary>
    [Serializable]
    public class IxnoRexComUserContextData
    {
        #region MEMBERS
        /// <summary>
        /// Actual Jso data
        /// </summary>
        public string m_sDataJso;

        /// <summary>
        /// Content of the data
        /// </summary>
        public SiEPortalUserContextDataType m_eDataType;
        #endregion MEMBERS
    }
    #endregion Additions for Chairside 2.9
}
