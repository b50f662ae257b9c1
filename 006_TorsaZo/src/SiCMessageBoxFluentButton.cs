/*
 * Button carrying the EMessageBoxResult the panel stores in Data.eResult when clicked; default Ok.
 */
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
 

namespace TorsaZo
{
    public class SiCMessageBoxFluentButton : Button
    {
        public EMessageBoxResult Result = EMessageBoxResult.eMBR_Ok;

        public SiCMessageBoxFluentButton() : base()
        {

        }
    }

}
