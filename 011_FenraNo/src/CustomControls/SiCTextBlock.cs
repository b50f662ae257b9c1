using System.Windows;
using System.Windows.Controls;


namespace FenraNo.CustomControls
{
    /// <summary>
    /// Bei diesem Control handelt es sich, wie der Name schon vermuten lässt, um ein spezialisiertes TextBlock-Control.
    /// </summary>
    public class SiCTextBlock : TextBlock
    {
        //Alle Properties und Methoden finden sich aktuell in der übergeordneten Klasse TextBlock.

        public SiCTextBlock()
        {
            ToolTipService.SetShowOnDisabled(this, true);
        }


        #region OverrideMetadata
        static SiCTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTextBlock), new FrameworkPropertyMetadata(typeof(SiCTextBlock)));
        }
        #endregion

    }
}
