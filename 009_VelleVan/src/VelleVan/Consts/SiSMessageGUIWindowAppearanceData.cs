/*
 * Serializable window appearance payload made of an optional background-square flag and a hex
 * color string.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// SiSMessageGUIWindowAppearanceData
    /// </summary>
    [Serializable]
    public class SiSMessageGUIWindowAppearanceData
    {
        public bool? m_tsIsBackgroundSquareActive;
        public string m_sHexBackgroundColor;

        public override string ToString()
        {
            // A null flag or color prints as nothing, so with both null the result is "Active: ,
            // Color ".
            return string.Format("Active: {0}, Color {1}", m_tsIsBackgroundSquareActive, m_sHexBackgroundColor);
        }
    }
}
