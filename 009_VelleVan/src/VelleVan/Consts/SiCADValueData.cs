/*
 * Declares serializable payloads for setting a value on a CAD object or an interface object, and
 * for the matching responses. Each payload pairs an object enum with a value holder whose
 * uiDataTypes flags tell which of its typed fields are filled. The CAD holder also has tristate
 * and double fields, which the interface holder and its flag enum lack.
 */
using System;

namespace VelleVan.Consts {
   public enum ECADValueDataObject {
      eCADVDO_Undefined = 0,
      eCADVDO_ResetRememberAnswer,
      eCADVDO_ChangeOdontogram,
      eCADVDO_AutoCollapseToolMenu,
      eCADVDO_ShowInsertionAxisDistal,
      eCADVDO_ShowInsertionAxisMesial,
   }

   /// <summary>
   /// Each flag is a distinct power of two, so several can be combined in one mask; for example,
   /// Int and String give 1 | 2 = 3.
   /// </summary>
   public enum ECADValueDataTypeFlags {
      eCADVDT_Int = 1,
      eCADVDT_String = 2,
      eCADVDT_Boolean = 4,
      eCADVDT_Tristate = 8,
      eCADVDT_Double = 16,
   }

   public enum EInterfaceValueDataObject {
      eIVDO_Undefined = 0,
      eIVDO_DisplayUpperJaw = 1,
      eIVDO_DisplayLowerJaw = 2,
      eIVDO_DisplayRestorations = 3,
      eIVDO_DisplayPreOp = 4,
      eIVDO_DisplayGingivaMask = 5,
      eIVDO_DisplayBiogenericReference = 6,
      eIVDO_DisplayOcclusalContact = 7,
      eIVDO_DisplayAproximalContact = 8,
      eIVDO_ChangeOdontogram = 9,
      eIVDO_ShowInsertionAxisDistal = 10,
      eIVDO_ShowInsertionAxisMesial = 11,
      eIVDO_ResetRememberAnswer = 12,
      eIVDO_AutoCollapseToolMenu = 13,
   }

   public enum EInterfaceValueDataTypeFlags {
      eIVDT_Int = 1,
      eIVDT_String = 2,
      eIVDT_Boolean = 4,
   }

   public enum EInterfaceWorkflowMessageMapLevel3Restoration {
      eIWMML3R_FirstMessage = 0,
      /// <summary>
      /// Shares 0 with eIWMML3R_FirstMessage, so both names denote the same value.
      /// </summary>
      eIWMML3R_Undefined = 0,
      eIWMML3R_Back = 1,
      eIWMML3R_Forward = 2,
      eIWMML3R_ResetElement = 3,
      eIWMML3R_UpdateRestoration = 4,
      eIWMML3R_SelectionChanged = 5,
      eIWMML3R_ToolSelectionStart = 6,
      eIWMML3R_Undo = 7,
      eIWMML3R_Reset = 8,
      eIWMML3R_OK = 9,
      eIWMML3R_Cancel = 10,
      /// <summary>
      /// Equals the number of distinct message values, 0 through 10.
      /// </summary>
      eIWMML3R_NumMessages = 11,
   }

   [Serializable]
   public class SiSCADValueData  {
      /// <summary>
      /// Stored as UInt32 rather than as the flag enum, so testing its bits against
      /// ECADValueDataTypeFlags needs a cast.
      /// </summary>
      public UInt32 uiDataTypes;
      public Int32 iVal;
      public String sVal;
      public Boolean bVal;
      public Boolean? tsVal;
      public Double dVal;
   }

   [Serializable]
   public class SiSCADSetValueMsgData  {
      public ECADValueDataObject eDataObject;
      public SiSCADValueData ValueData;
   }

   [Serializable]
   public class SiSCADSetValueResponse  {
      public ECADValueDataObject eDataObject;
      public SiSCADValueData ValueData;
   }

   [Serializable]
   public class SiSInterfaceValueData  {
      public UInt32 uiDataTypes;
      public Int32 iVal;
      public String sVal;
      public Boolean bVal;
   }

   [Serializable]
   public class SiSInterfaceSetValueMsgData  {
      public EInterfaceValueDataObject eDataObject;
      public SiSInterfaceValueData ValueData;
   }

   [Serializable]
   public class SiSInterfaceSetValueResponse  {
      public EInterfaceValueDataObject eDataObject;
      public SiSInterfaceValueData ValueData;
   }
}
