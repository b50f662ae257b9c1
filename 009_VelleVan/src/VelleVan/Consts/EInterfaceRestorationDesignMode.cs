namespace VelleVan.Consts
{
    public enum EInterfaceRestorationDesignMode
    {
        eIRDM_NoDesign                     = -2,                // no Design
        eIRDM_Unknown                      = -1,                // unbekannter Wert

        eIRDM_Biogeneric                   = 0,                 // bio-generisch
        eIRDM_Correlation                  = 1,                 // Korrelation
        eIRDM_BioReference,                                     // bio-generisch-Reference
        eIRDM_Framework,                                        // Framework
        eIRDM_Cylindric                    = 9,                 // zylindrisch
        eIRDM_Squared                      = 11,                // eckig
        eIRDM_Waxup                        = 13,                // Waxup
        eIRDM_Telescope,                                        // 14 Teleskopbrücke
        eIRDM_TForm,                                            // 15 Regelbrücke
        eIRDM_MissingNone,                                      // 16 Fehlstelle leer
        eIRDM_DrillInsert,                                      // 17 Fehlstelle gefüllt
        eIRDM_Anatomic,                                         // 18 Fehlstelle anatomisch
        eIRDM_Intersection,                                     // 19 Schnittkonstruktion
        eIRDM_Dolder,                                           // 20 Doldersteg
        eIRDM_Hader,                                            // 21 Hadersteg
        eIRDM_BottomLayer,                                      // 22 Unterlage mit koronaler Konstruktion
        eIRDM_TopLayer,                                         // 23 Überkappung
        eIRDM_MultilayerSelector,                               // 24 Selektor für Mehrschichter
        eIRDM_Mixed						= 25,					// 25 Mixed
       	eIRDM_ImplantBridge,					                // 26 Implantatbrücke
        eIRDM_PrettauGingiva,                                   // 27 Prettau-Gingiva
        eIRDM_DirectlyScrewed			= 30,					// 30 direct screwed
        eIRDM_ImplantPlanning			= 32,					// 32 Implantat-Bohrschablone
        eIRDM_DrillTemplate				= 33,					// 33 Bohrschablone
        eIRDM_PilotDrillPlanning		= 34,					// 34 Stützstift-Bohrschablone / Vorbohrschablone
        eIRDM_SurgicalGuideSTL			= 35,					// 35 STL-Operationskonstruktion
        eIRDM_ImplantPlanningSTL		= 36,					// 36 STL-Implantat-Bohrschablone
        eIRDM_Cavity					= 37,					// 37 Positiv-Herstellungskonstruktion
        eIRDM_Implant					= 38,					// 38 Implantate
        eIRDM_StressBreakerPos      	= 39,					// 39 Spannungsbrecher, positiv
      	eIRDM_StressBreakerNeg        	= 40,					// 40 Spannungsbrecher, negativ
      	eIRDM_OneToOneCopy				= 41,					// 41 1:1 Kopie
        eIRDM_DataBase					= 42,                   // 42 neue Datenbank mit Modellnamen
        eIRDM_Antecessor				= 43,                   // 43 Verwendung der Wax-Up Geometrie des Frontzahnproviosoriums
        eIRDM_AvaDentDentureStep1		= 44,					// 44 Prothese nach Design-Template
        eIRDM_AvaDentDentureStep2		= 45,					// 45 Prothese nach Gingiva-Template
        eIRDM_DentureTryIn				= 46,					// 46 Probeaufstellung
        eIRDM_ToothArch					= 47					// 47 Zahnreihe
    }
}
