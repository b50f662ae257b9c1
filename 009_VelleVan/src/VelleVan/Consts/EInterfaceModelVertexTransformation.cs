#region Using Directives


#endregion

namespace VelleVan.Consts
{
    public enum EInterfaceModelVertexTransformation
    {
        eIMVT_InitialTransformation        = 0,                 // initiale Transformationen (LED, Marginkompensation, ...)
        eIMVT_UpperJawRotation             = 1,                 // Transformationen aus der Verschwenkung des OK zur Registrierung
        eIMVT_BuccalRegistration           = 2,                 // Transformationen aus der Bukkal-Registrierung
        eIMVT_BucRegCorrectionTool         = 3,                 // Tools zur nachtraeglichen Korrektur der Bukkalregistrierung
        eIMVT_ModelAxis                    = 4,                 // Achsenorientierung des Modells
        eIMVT_IncisalPin                   = 5,                 // Inzisal-Pin-Registrierung
        eIMVT_Count                        = 6,
        eIMVT_First                        = eIMVT_InitialTransformation,
        eIMVT_Last                         = eIMVT_IncisalPin
    }
}
