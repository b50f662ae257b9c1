/*
 * Defines a Button whose only addition is its own default style key, so the theme style for this
 * type supplies its template instead of the plain Button style.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.StepMenu
{
    public class SiCStepMenuLevelUpButton : Button
    {
        #region ctor

        static SiCStepMenuLevelUpButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (SiCStepMenuLevelUpButton),
                new FrameworkPropertyMetadata(typeof (SiCStepMenuLevelUpButton)));
        }

        #endregion
    }
}
