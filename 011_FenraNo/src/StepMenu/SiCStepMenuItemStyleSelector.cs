/*
 * Chooses a container style for a step menu item from its StepMenuItemType, using one settable
 * style for each of Single, StartArrow, ContinuousArrow and StopArrow. A container that is not a
 * SiCStepMenuItem, or a type with no case, falls back to the base StyleSelector result.
 */
using System.Windows;
using System.Windows.Controls;
namespace FenraNo.StepMenu
{
    public class SiCStepMenuItemStyleSelector : StyleSelector
    {
        #region Properties

        public Style SingleStyle { get; set; }
        public Style StartArrowStyle { get; set; }
        public Style ContinuousArrowStyle { get; set; }
        public Style StopArrowStyle { get; set; }

        #endregion


        #region Member

        public override Style SelectStyle(object item, DependencyObject container)
        {
            var stepMenuItem = container as SiCStepMenuItem;
            if (stepMenuItem != null)
            {
                // A style property left unset returns null, which UpdateStyle in SiCStepMenuItem
                // treats as no change to the current Style.
                switch (stepMenuItem.StepMenuItemType)
                {
                    case SiEStepMenuItemType.Single:
                        return SingleStyle;

                    case SiEStepMenuItemType.StartArrow:
                        return StartArrowStyle;

                    case SiEStepMenuItemType.ContinuousArrow:
                        return ContinuousArrowStyle;

                    case SiEStepMenuItemType.StopArrow:
                        return StopArrowStyle;
                }
            }
            return base.SelectStyle(item, container);
        }

        #endregion
    }
}
