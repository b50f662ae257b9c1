/*
 * Serializable value holder that pairs a GUI element type with its position and size as 32-bit
 * integers; the full constructor sets all five fields, and the parameterless one gives defaults.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSGUIElementRenderAreaData
    {
        public SiSGUIElementRenderAreaData(EGUIElementType element, Int32 x, Int32 y, Int32 width, Int32 height)
        {
            GUIElement = element;
            Width = width;
            Height = height;
            PositionX = x;
            PositionY = y;
        }

        /// <summary>
        /// Default state is element type eGET_Undefined with zero width and height at the origin.
        /// </summary>
        public SiSGUIElementRenderAreaData()
        {
            GUIElement = EGUIElementType.eGET_Undefined;
            Width = 0;
            Height = 0;
            PositionX = 0;
            PositionY = 0;
        }

        public EGUIElementType GUIElement;
        public Int32 Width;
        public Int32 Height;
        public Int32 PositionX;
        public Int32 PositionY;
    }
}
