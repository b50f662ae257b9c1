namespace VelleVan.Consts
{
    public enum EProcessingMode
    {
        ePM_Unknown           = 0,  // Unknown Processing Mode
        ePM_Grinding          = 1,  // Subtractive machining
        ePM_Shaping           = 2,  // Additive machining
        ePM_Printing          = 3   // 3D Printing
    }
}
