// Namespace of the documentation generator's attributes; SiSScanbodyTypeInfo imports it, and the
// attribute it uses (SiCGenerateViewModel) lives in VelleVan.Consts.
namespace VelleVan.JaegerDocuGeneratorUtility
{
}
