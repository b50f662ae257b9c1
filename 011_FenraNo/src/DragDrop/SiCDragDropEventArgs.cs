/*
 * Event data for drag-and-drop notifications: the dragged data, where it came from and where it is
 * going, held in public fields. The parameterless constructor leaves all three null.
 */
using System;

namespace FenraNo.DragDrop
{
    public class SiCDragDropEventArgs : EventArgs
    {
        #region Public Properties/Fields

        #region DragData
        public object DragData;
        #endregion DragData

        #region DragSource
        public object DragSource;
        #endregion DragSource

        #region DragTarget
        public object DragTarget;
        #endregion DragTarget

        #endregion Public Properties/Fields

        #region Constructors

        public SiCDragDropEventArgs()
        { }

        /// <summary>
        /// The fields are untyped objects, so handlers must cast them to the types their drag
        /// source and target use.
        /// </summary>
        public SiCDragDropEventArgs(object data, object source, object target)
        {
            DragData = data;
            DragSource = source;
            DragTarget = target;
        }
        #endregion Constructors

    }

}
