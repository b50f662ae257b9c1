namespace VelleVan.Consts
{
    /// <summary>
    /// Different scanbody types
    /// </summary>
    public enum EScanbodyType
    {
        /// <summary>Unknown scanbody.</summary>
        eSBT_Unknown = -1,
        /// <summary>Evvovik scanbody.</summary>
        eSBT_Evvovik = 0,									
        /// <summary>Evvovik chairside scanbody.</summary>
        eSBT_EvvovikChairside = 1,					
        /// <summary>Evvovik one-piece scanbody.</summary>
        eSBT_EvvovikOnePiece = 2,						
        /// <summary>Third party scanbody.</summary>
        eSBT_ThirdParty = 3,
        /// <summary>Atlantis FLO scanbody.</summary>
        eSBT_AtlantisFLO = 4,
        /// <summary>Atlantis FlOs scanbody.</summary>
        eSBT_AtlantisFLOS = 5,
        /// <summary>Atlantis IO FLO scanbody.</summary>
        eSBT_AtlantisIOFLO = 6
    }
}
