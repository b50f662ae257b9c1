/*
 * The level-1 workflow commands of the main window's tabs: each activates a subsystem by posting its
 * EWorkflowMessageMapLevel1 action to the core.
 */
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Commands.WorkflowMessage.Level1
{
    public static class SiCWFM1
    {
        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabAdministrationActivate =
            new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>("Administration", "TabAdministrationActivate", typeof(SiCWFM1), EWorkflowMessageMapLevel1.eWMML1_AdministrationActivate);

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabAcquisitionActivate =
            new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>("Acquisition", "TabAcquisitionActivate", typeof(SiCWFM1), EWorkflowMessageMapLevel1.eWMML1_AcquisitionActivate);

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabMarginActivate =
            new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>("Margin", "TabMarginActivate", typeof(SiCWFM1), EWorkflowMessageMapLevel1.eWMML1_MarginActivate);
    }
}
