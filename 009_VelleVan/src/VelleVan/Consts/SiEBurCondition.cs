/*
 * Bur conditions have Unknown at -1 and OK at 0, and later members count up from there, so
 * eBC_ConditionRemoved is 8.
 */
namespace VelleVan.Consts
{
    public enum SiEBurCondition
    {
        eBC_ConditionUnknown = -1,
        eBC_ConditionOK = 0,
        eBC_ConditionBlunt,
        eBC_ConditionBroken,
        eBC_ConditionWrongTypeDetected,
        eBC_ConditionDamaged,
        eBC_ConditionSlipping,
        eBC_ConditionNew,
        eBC_ConditionReplaced,
        eBC_ConditionRemoved,
    }
}
