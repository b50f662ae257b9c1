// Stand-in for PresentationFramework's ThemeInfoAttribute and ResourceDictionaryLocation, so that Mono can read
// FenraNo's assembly attributes in the test run. It holds the values and does nothing else; WPF reads them on Windows.
namespace System.Windows
{
    public enum ResourceDictionaryLocation
    {
        None = 0,
        SourceAssembly = 1,
        ExternalAssembly = 2
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
            ThemeDictionaryLocation = themeDictionaryLocation;
            GenericDictionaryLocation = genericDictionaryLocation;
        }

        public ResourceDictionaryLocation ThemeDictionaryLocation { get; }

        public ResourceDictionaryLocation GenericDictionaryLocation { get; }
    }
}
