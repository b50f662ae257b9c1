namespace VelleVan.Consts
{
  public sealed class Build
  {
    public const bool IsGcsDevelopmentVersion = false;
  }
}
