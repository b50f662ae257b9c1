/*
 * What the framework knows of the running application: the product, which the program's entry sets before
 * anything else starts. The start notification for the auto update names it.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Managers
{
    public class SiCApplicationInformationManager
    {
        private static readonly SiCApplicationInformationManager _instance = new SiCApplicationInformationManager();

        private SiCApplicationInformationManager()
        {
            Product = EProduct.ePROD_Unknown;
        }

        public static SiCApplicationInformationManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public EProduct Product { get; set; }
    }
}
