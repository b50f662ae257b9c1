// Feedback codes for mill mode


namespace VelleVan.Consts
{
	// Concept that implies overlaps in feedback reporting:
	// Mill mode selection can have at most three feedbacks:
	// - At the geometry level (margin thickness and margin ramp width
	//    - mutually exclusive by the geometry module)
	// - At the Equipment level (na, machining process and instruments - all together or at most one)
	// - At the global level (single restoration and mill device)
	//
    public enum EMillModeFeedback
    {
		eMMF_OK = 0,

        eMMF_NASmallMarginThickness = 1,
        eMMF_NASmallMarginRampWidth = 2,
		eMMF_NASmallMarginThicknessMarginRampWidth,

        eMMF_NAMillDevice,
        eMMF_NARestorationType,
        eMMF_NAMaterial,
        eMMF_NAGeometry,
        eMMF_NAInstruments,
        eMMF_NASingleRestoration,
        eMMF_NAMachiningProcess,

		eMMF_Last = eMMF_NAMachiningProcess
    }
}
