/*
 * Drop target contract: a check for accepting drag data, plus drag enter and drag leave
 * notifications.
 */
namespace FenraNo.DragDrop
{
	public interface SiIDragDropTarget
	{
		bool CanDrop(object dragData);
		void OnDragEnter();
		void OnDragLeave();
	}
}
