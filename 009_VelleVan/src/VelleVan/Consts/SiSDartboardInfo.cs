/*
 * Serializable record pairing a range-manipulation mouse event with the X/Y center and X/Y radii
 * of a valid area and an X/Y cursor position; ToManagedDartboardInfo returns this type for
 * insertion-axis messages.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// SiSDartboardInfo
    /// </summary>
    [Serializable]
    public class SiSDartboardInfo
    {
        public SiERangeManipulation m_eMouseEvent;
        public double m_dCenterXOfValidArea;
        public double m_dCenterYOfValidArea;
        public double m_dRadiusXOfValidArea;
        public double m_dRadiusYOfValidArea;
        public double m_dCursorPositionX;
        public double m_dCursorPositionY;

        public SiSDartboardInfo()
        {
            // A new instance holds eRM_Unknown here and -1000.0 in all six doubles, both radii
            // included.
            m_eMouseEvent = SiERangeManipulation.eRM_Unknown;
            m_dCenterXOfValidArea = -1000.0;
            m_dCenterYOfValidArea = -1000.0;
            m_dRadiusXOfValidArea = -1000.0;
            m_dRadiusYOfValidArea = -1000.0;
            m_dCursorPositionX = -1000.0;
            m_dCursorPositionY = -1000.0;
        }
    }
}
