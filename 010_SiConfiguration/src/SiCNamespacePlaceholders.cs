/*
 * Names that SiCJsonConfigHelper imports without using anything of theirs: the namespace
 * SiConfiguration.JsonConfiguration, which exists for the compiler only while it holds a type, and the type
 * that its alias ExecutionContext names. Each gets this empty internal placeholder.
 */
namespace SiConfiguration.JsonConfiguration
{
    internal static class SiCNamespacePlaceholder { }
}

namespace SiConfiguration.Consts
{
    internal static class ExecutionContext { }
}
