/*
 * Namespaces that files of FenraNo import without using any type of theirs. A namespace exists for the
 * compiler only while it holds a type, so each gets this empty internal placeholder.
 */
namespace FenraNo.AttachedProperties
{
    internal static class SiCNamespacePlaceholder { }
}

namespace FenraNo.CustomControls.Controls
{
    internal static class SiCNamespacePlaceholder { }
}

namespace FenraNo.CustomControls.Gamification
{
    internal static class SiCNamespacePlaceholder { }
}

namespace FenraNo.Gamification
{
    internal static class SiCNamespacePlaceholder { }
}

namespace FenraNo.Extensions
{
    internal static class SiCNamespacePlaceholder { }
}

namespace FenraNo.Helper
{
    internal static class SiCNamespacePlaceholder { }
}

namespace FenraNo.MarkupExtensions
{
    internal static class SiCNamespacePlaceholder { }
}

namespace FenraNo.Priv
{
    internal static class SiCNamespacePlaceholder { }
}

namespace SiCommon
{
    internal static class SiCNamespacePlaceholder { }
}

namespace SiCrossControls
{
    internal static class SiCNamespacePlaceholder { }
}
