/*
 * Live-view options for acquisition, numbered without gaps from 0 to 30. They cover two views,
 * voice commands, capture modes, file import, text, guided scanning and one more scan mode.
 */
namespace VelleVan.Consts
{
    public enum SiEAcqLiveViewOption
    {
        eALVO_IntensityView = 0,
        eALVO_HighView = 1,
        eALVO_VoiceCommands = 2,
        /// <summary>
        /// Values 3 to 5 share one name prefix, and values 6 to 26 share another.
        /// </summary>
        eALVO_inEosCaptureGrid = 3,
        eALVO_inEosCaptureFree = 4,
        eALVO_inEosCaptureRotation = 5,
        eALVO_inEos2CaptureJaw = 6,
        eALVO_inEos2CaptureTripleTray = 7,
        eALVO_inEos2CaptureFree = 8,
        eALVO_inEos2CaptureRotation = 9,
        eALVO_inEos2CaptureGyration = 10,
        eALVO_inEos2CaptureScanbody = 11,
        eALVO_inEos2CaptureJawROI = 12,
        eALVO_inEos2CaptureJawComplete = 13,
        eALVO_inEos2CaptureJawReduced = 14,
        eALVO_inEos2CaptureTTROI = 15,
        eALVO_inEos2CaptureTTComplete = 16,
        eALVO_inEos2CaptureTTReduced = 17,
        eALVO_inEos2CaptureFreeManual = 18,
        eALVO_inEos2CaptureFreeAuto = 19,
        eALVO_inEos2CaptureRotation60 = 20,
        eALVO_inEos2CaptureRotation75 = 21,
        eALVO_inEos2CaptureRotationMulti = 22,
        eALVO_inEos2CaptureRotationSingle = 23,
        eALVO_inEos2CaptureRotMouse = 24,
        eALVO_inEos2CaptureScanbodySingle = 25,
        eALVO_inEos2CaptureScanbodyMultiple = 26,
        eALVO_FileCaptureImport = 27,
        eALVO_Text = 28,
        eALVO_GuidedScanning = 29,
        /// <summary>
        /// Every value is written out, so a new member needs its own number after 30.
        /// </summary>
        eALVO_KiScanMode = 30
    };
}
