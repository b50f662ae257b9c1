namespace FenraNo.CustomControls
{
	/// <summary>
	/// An action shown as a plain button in a <see cref="SiCDataGrid"/>: a property of this type gets a
	/// <see cref="SiCDataGridButtonColumn"/>, as one of type <see cref="SiIDataGridActionToggleButton"/> gets a toggle button.
	/// </summary>
	public interface SiIDataGridActionButton : SiIDataGridAction
	{
	}
}
