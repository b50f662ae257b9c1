/*
 * Declares the data carried by a moving-legend message: enums for the kind of each legend item,
 * its target, its function and cursor details, and serializable classes for one item and a whole
 * legend. A SiSMessageGUIMovingLegendData pairs a target type with a list of
 * SiSMovingLegendItemInfo entries, and SiCAPIMessageGUIMovingLegend hands it to its registered
 * delegate.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
   public enum SiEMovingLegendType : int
   {
      eMLT_Text = 0,
      eMLT_TextAndValue = 1,
      /// <summary>
      /// Value 2 is not assigned, so a raw value of 2 matches no named member.
      /// </summary>
      eMLT_ColorAndText = 3,
      eMLT_Separator = 4,
      eMLT_Image = 5,
      eMLT_ImageAndText = 6,
      eMLT_ToggleButton = 7,
   }

   public enum SiEMovingLegendTargetType : int
   {
      eMLTT_CursorDetails = 0,
      eMLTT_OcclusalCompassLegend = 1,
   }

   public enum SiEMovingLegendFunction : int
   {
      eMLBF_Unknown = 0,
      eMLBF_AnalyzeRestorationContactsOcclusalCompassOcclusion,
      eMLBF_AnalyzeRestorationContactsOcclusalCompassProtrusion,
      eMLBF_AnalyzeRestorationContactsOcclusalCompassMediotrusion,
      eMLBF_AnalyzeRestorationContactsOcclusalCompassLaterotrusion,
      eMLBF_AnalyzeRestorationContactsOcclusalCompassLateroProtrusion,
   }

   public enum SiEMovingCursorDetail : int
   {
      eMCD_Unknown = 0,
      eMCD_Height = 1,
      eMCD_FissureHeight = 2,
      eMCD_Thickness = 3,
      eMCD_ConnectorThickness = 4,
      eMCD_CrossSection = 5,
      eMCD_Distance = 6,
      eMCD_RestorationBoundingBoxWidth = 7,
      eMCD_RestorationBoundingBoxLength = 8,
      eMCD_RestorationBoundingBoxHeight = 9,
      eMCD_RestorationVolume = 10,
      eMCD_CavityAnalysis = 11,
      /// <summary>
      /// Equals the number of members before it, 0 through 11, so it counts them.
      /// </summary>
      eMCD_Count = 12,
   }

   [Serializable]
   public class SiSMovingLegendItemInfo : SiSListItemInfoBase
   {
      public SiEMovingLegendType m_eLegendType;
      public SiEMovingLegendTargetType m_eLegendTargetType;
      public SiEMovingLegendFunction m_eLegendFunction;
      public string m_sDescription;
      public string m_sValue;
      public string m_sItemID;
      /// <summary>
      /// Nullable, so besides true and false it can also hold no value.
      /// </summary>
      public bool? m_toggleValue;
   }

   [Serializable]
   public class SiSMessageGUIMovingLegendData : SiSItemInfoBase
   {
      public SiEMovingLegendTargetType m_eLegendTargetType;
      public List<SiSMovingLegendItemInfo> aLegendItemList;
   }
}
