/*
 * Stands in for msclr::interop::context_node_base, the base class of the marshal_as context nodes in
 * Microsoft's C++/CLI marshalling library (msclr/marshal.h). The library is compiled into the native
 * bridge and is not part of this repository; the holders in src/msclr/interop derive from it.
 */
namespace msclr.interop
{
    internal abstract class context_node_base
    {
    }
}
