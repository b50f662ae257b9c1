#region Using Directives


#endregion

#pragma warning disable 1591

namespace VelleVan.Consts
{
    public enum EInterfaceModelType
    {
        eIMT_InvalidModel                  = -1,                // not a model
        eIMT_FirstModel                    = 0,
        eIMT_LowerJaw                      = eIMT_FirstModel,   // 3D Modell Unterkiefer
        eIMT_UpperJaw                      = eIMT_LowerJaw + 1, // 3D Modell Oberkiefer
        eIMT_BiogenRefLower                = eIMT_LowerJaw + 2, // bio-generisches Referenzmodell Unterkiefer
        eIMT_BiogenRefUpper                = eIMT_LowerJaw + 3, // bio-generisches Referenzmodell Oberkiefer
        eIMT_GingivaMaskLower              = eIMT_LowerJaw + 4, // Gingivamaske Unterkiefer
        eIMT_GingivaMaskUpper              = eIMT_LowerJaw + 5, // Gingivamaske Oberkiefer
        eIMT_PreOpLower                    = eIMT_LowerJaw + 6, // 3D Modell Unterkiefer vor der Präparation
        eIMT_PreOpUpper                    = eIMT_LowerJaw + 7, // 3D Modell Oberkiefer vor der Präparation
        eIMT_BuccalReg                     = eIMT_LowerJaw + 8, // Bukkal-Registrierung
        eIMT_BiteLower                     = eIMT_LowerJaw + 9, // Bissinformation Unterkiefer
        eIMT_BiteUpper                     = eIMT_LowerJaw + 10, // Bissinformation Oberkiefer
        eIMT_MiscLower                     = eIMT_LowerJaw + 11, // sonstige 3D Informationen im UK
        eIMT_MiscUpper                     = eIMT_LowerJaw + 12, // sonstige 3D Informationen im OK
        eIMT_VirtualFGPLower               = eIMT_LowerJaw + 13, // virtueller FGP
        eIMT_VirtualFGPUpper               = eIMT_LowerJaw + 14, // virtueller FGP im OK
        eIMT_ArticulationReg               = eIMT_LowerJaw + 15, // Artikulationssensor
        eIMT_ScanbodyLower                 = eIMT_LowerJaw + 16, // Scanbody Fusion Target unten
        eIMT_ScanbodyUpper                 = eIMT_LowerJaw + 17, // Scanbody Fusion Target oben
        eIMT_GingivaMaskRefinedLower       = eIMT_LowerJaw + 18, // nachbearbeitete Gingivamaske Unterkiefer
        eIMT_GingivaMaskRefinedUpper       = eIMT_LowerJaw + 19, // nachbearbeitete Gingivamaske Oberkiefer
        eIMT_OrthoABOExportLower           = eIMT_LowerJaw + 20, // Ortho ABO Export Unterkiefer
        eIMT_OrthoABOExportUpper           = eIMT_LowerJaw + 21, // Ortho ABO Export Oberkiefer
        eIMT_BlockoutLower                 = eIMT_LowerJaw + 22, // Blockout - X-Key-Modell Unterkiefer
        eIMT_BlockoutUpper                 = eIMT_LowerJaw + 23, // Blockout - X-Key-Modell Oberkiefer
        eIMT_DentureBiteRim                = eIMT_LowerJaw + 24, // Modell einer Bissschablone      
        eIMT_Count                         = eIMT_LowerJaw + 25
    }
}
