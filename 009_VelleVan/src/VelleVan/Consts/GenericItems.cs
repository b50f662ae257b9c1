/*
 * Declares more serializable message classes. The design mode and restoration type items derive
 * from the list item base, so they carry action, visibility, sort index and grouping. The rest are
 * flat records for subsystem activation, live image display, reconstruction plans and acquisition
 * window state.
 */
using System;
using System.Windows;
using VelleVan;

namespace VelleVan.Consts
{
  /// <summary>
  /// Provides item data for design interfaces.
  /// </summary>
  [Serializable]
  public class SiSDesignModeInfo : SiSListItemInfoBase
  {
    #region --- Data ---

    public EInterfaceRestorationDesignMode eDesignMode;

    #endregion
  }

  /// <summary>
  /// Provides item data for restoration type interfaces.
  /// </summary>
  [Serializable]
  public class SiSRestorationTypeInfo : SiSListItemInfoBase
  {
    #region --- Data ---

    public EInterfaceRestorationType eType;

    public int m_nToothNumber;

    #endregion
  }

  /// <summary>
  /// Class to send e.g. treatment type to Activate Subsystem
  /// </summary>
  [Serializable]
  public class SiSActivateSubsystemLevel1Data
  {
    /// <summary>
    /// This variable contains CAI or CAD or CAM to know which subsystem is active.
    /// </summary>
    public ESubsystemMap m_eActiveSubsystem;

    /// <summary>
    /// This variable contains if a case is open or not.
    /// </summary>
    public Boolean? m_bIsCaseOpen;
  }

  /// <summary>
  /// Class to define parameters used for the live image parameters
  /// </summary>
  [Serializable]
  public class SiSShowLiveImageParams
  {
    /// <summary>
    /// Nullable, so an unset request stays distinct from false; the size limits are plain ints that
    /// default to zero.
    /// </summary>
    public bool? m_bShow;
    public int m_iMaxHeight;
    public int m_iMaxWidth;
  }

  /// <summary>
  /// Class to send message from UI to CAI
  /// </summary>
  [Serializable]
  public class SiSReconstructionPlan
  {
    public ECAIReconstructionPlan m_eReconstructionPlan;
    public float m_fScaleTime;
  }

  /// <summary>
  /// Class to send enabled state of window to UI
  /// </summary>
  [Serializable]
  public class SWorkflowMessageLevel2AcquisitionData
  {
    /// <summary>
    /// The same element and enable pair as the other workflow window messages.
    /// </summary>
    public EWorkflowMessageMapLevel2Acquisition eElement;
    public bool bEnableWindow;
  }
}
