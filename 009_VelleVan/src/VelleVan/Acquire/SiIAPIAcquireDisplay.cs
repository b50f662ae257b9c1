namespace VelleVan.Acquire
{
	/// <summary>
	/// A display of the GUI that the acquisition shows its scene in (SiCAPIAcquireDisplayManager.SetDisplays).
	/// </summary>
	public interface SiIAPIAcquireDisplay
	{
	}
}
