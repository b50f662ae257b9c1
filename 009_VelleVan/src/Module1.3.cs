/*
 * Tears down singly linked chains of native memory. Each routine reads the first eight bytes of a
 * header as the address of the first node. It then follows each node's first eight bytes to the
 * next node and hands every node to the C runtime's free. After the walk, bit 0 of flags decides
 * whether the header itself also goes through the sized operator delete with a size of 32. Every
 * routine returns the header address it was given, shares no state with the others, and differs
 * only in the pointer types it casts to, which never change what is read or freed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Binds the one-argument native operator delete. The attributes send the call straight to
	/// unmanaged code, and SuppressUnmanagedCodeSecurity skips the permission demand on each call.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	/// <summary>
	/// Sized native operator delete, where p1 is the byte count of the block. Every release routine
	/// in this class passes 32 for its header, so each header deleted here must have been allocated
	/// with operator new for that size.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	/// <summary>
	/// Imports free from msvcrt.dll with the cdecl convention the C runtime uses. Nodes handed to
	/// it must come from that runtime's malloc family. The loops stop on zero, so null is never
	/// passed.
	/// </summary>
	[DllImport("msvcrt.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	/// <summary>
	/// Frees every node of a chain whose head sits in a NativeBlock32_118 header, then deletes the
	/// header when bit 0 of flags is set. Example: a header pointing to A, where A links to B and
	/// B's link is zero, gives two free calls. With flags 1 the header is deleted as well. With
	/// flags 0 or 2 it stays allocated, but its head field still holds A's old address.
	/// </summary>
	internal static unsafe void* ReleaseChainRidge(NativeBlock32_118* chain, uint flags)
	{
		// The first eight bytes of the header are read as a 64-bit address. Zero means an empty
		// chain, so the loop is skipped and only the flag check runs. The header pointer itself
		// must not be null, because it is dereferenced here before any check.
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			// The link has to be read before free, because the node's memory must not be touched
			// once it is back with the runtime.
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			// Nodes go back through free while the header goes through operator delete, so the two
			// kinds of block must have come from matching allocators.
			free(node);
			node = next;
		}
		// Only bit 0 is tested. Flags 1, 3 or 5 delete the header, while 0, 2 or any even value
		// leave it with the caller; higher bits have no effect.
		if ((flags & 1u) != 0u)
		{
			// The size 32 is fixed and passed regardless of the header's declared type.
			delete(chain, 32ul);
		}
		// The same address comes back on both paths. After a delete it may be compared but not
		// dereferenced.
		return chain;
	}

	/// <summary>
	/// Same walk for a ChainHeaderHarbor header. Nodes are read as NativeBlock8_11 as in Ridge, so
	/// the two differ only in the parameter type.
	/// </summary>
	internal static unsafe void* ReleaseChainHarbor(ChainHeaderHarbor* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// Releases a chain under a NativeBlock32_6 header with nodes cast to NativeBlock8_9, the node
	/// type most routines here share. The cast only names the pointer, since just the leading link
	/// field is ever read.
	/// </summary>
	internal static unsafe void* ReleaseChainMeadow(NativeBlock32_6* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderCanyon variant over NativeBlock8_9 nodes. When flags leaves the header alive, the
	/// caller must not walk it again, because its head field still names freed memory.
	/// </summary>
	internal static unsafe void* ReleaseChainCanyon(ChainHeaderCanyon* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderLantern variant. A one-node chain costs exactly one free, because that node's
	/// zero link ends the loop after the first pass.
	/// </summary>
	internal static unsafe void* ReleaseChainLantern(ChainHeaderLantern* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderOrchard variant over NativeBlock8_9 nodes. The loop ends only on a zero link, so
	/// a chain must be terminated rather than circular.
	/// </summary>
	internal static unsafe void* ReleaseChainOrchard(ChainHeaderOrchard* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderPebble variant. The head is read once before any node is freed, so later changes
	/// to the header do not affect the walk.
	/// </summary>
	internal static unsafe void* ReleaseChainPebble(ChainHeaderPebble* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderQuarry variant with NativeBlock8_11 nodes, the same body as Ridge and Harbor.
	/// </summary>
	internal static unsafe void* ReleaseChainQuarry(ChainHeaderQuarry* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_103 header with NativeBlock8_9 nodes. Nodes are released head first, in link
	/// order.
	/// </summary>
	internal static unsafe void* ReleaseChainRafter(NativeBlock32_103* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_57 header whose nodes are typed BlockLinkFen, the only routine in this class
	/// using that node type. Each node still keeps its successor in its first eight bytes.
	/// </summary>
	internal static unsafe void* ReleaseChainSpindle(NativeBlock32_57* chain, uint flags)
	{
		BlockLinkFen* node = (BlockLinkFen*)*(long*)chain;
		while (node != null)
		{
			BlockLinkFen* next = (BlockLinkFen*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_56 header with BlockLinkGlen nodes, a node type also walked by Ember, Yarrow
	/// and Dell.
	/// </summary>
	internal static unsafe void* ReleaseChainTundra(NativeBlock32_56* chain, uint flags)
	{
		BlockLinkGlen* node = (BlockLinkGlen*)*(long*)chain;
		while (node != null)
		{
			BlockLinkGlen* next = (BlockLinkGlen*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_11 header with BlockLinkHummock nodes, shared with Iris.
	/// </summary>
	internal static unsafe void* ReleaseChainUmber(NativeBlock32_11* chain, uint flags)
	{
		BlockLinkHummock* node = (BlockLinkHummock*)*(long*)chain;
		while (node != null)
		{
			BlockLinkHummock* next = (BlockLinkHummock*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderVelvet header with BlockLinkKiln nodes. Flags 5, binary 101, still deletes the
	/// header because its lowest bit is set.
	/// </summary>
	internal static unsafe void* ReleaseChainVelvet(ChainHeaderVelvet* chain, uint flags)
	{
		BlockLinkKiln* node = (BlockLinkKiln*)*(long*)chain;
		while (node != null)
		{
			BlockLinkKiln* next = (BlockLinkKiln*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_122 header with BlockLinkMarsh nodes. Each link is read as a signed 64-bit
	/// value and cast to a pointer, so any nonzero value counts as another node.
	/// </summary>
	internal static unsafe void* ReleaseChainWillow(NativeBlock32_122* chain, uint flags)
	{
		BlockLinkMarsh* node = (BlockLinkMarsh*)*(long*)chain;
		while (node != null)
		{
			BlockLinkMarsh* next = (BlockLinkMarsh*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_9 header with BlockLinkNape nodes, the only routine using that node type.
	/// </summary>
	internal static unsafe void* ReleaseChainAnchor(NativeBlock32_9* chain, uint flags)
	{
		BlockLinkNape* node = (BlockLinkNape*)*(long*)chain;
		while (node != null)
		{
			BlockLinkNape* next = (BlockLinkNape*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_23 header with NativeBlock8_13 nodes, a type shared with Nectar, Crest and
	/// Moor.
	/// </summary>
	internal static unsafe void* ReleaseChainBeacon(NativeBlock32_23* chain, uint flags)
	{
		NativeBlock8_13* node = (NativeBlock8_13*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_13* next = (NativeBlock8_13*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_17 header with NativeBlock8_11 nodes. A four-node chain takes exactly four
	/// free calls, one per iteration.
	/// </summary>
	internal static unsafe void* ReleaseChainCobalt(NativeBlock32_17* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_42 header with BlockLinkCove nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainDune(NativeBlock32_42* chain, uint flags)
	{
		BlockLinkCove* node = (BlockLinkCove*)*(long*)chain;
		while (node != null)
		{
			BlockLinkCove* next = (BlockLinkCove*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_41 header with BlockLinkGlen nodes, the same walk as Tundra.
	/// </summary>
	internal static unsafe void* ReleaseChainEmber(NativeBlock32_41* chain, uint flags)
	{
		BlockLinkGlen* node = (BlockLinkGlen*)*(long*)chain;
		while (node != null)
		{
			BlockLinkGlen* next = (BlockLinkGlen*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_49 header with BlockLinkDome nodes, identical in body to Glacier.
	/// </summary>
	internal static unsafe void* ReleaseChainFjord(NativeBlock32_49* chain, uint flags)
	{
		BlockLinkDome* node = (BlockLinkDome*)*(long*)chain;
		while (node != null)
		{
			BlockLinkDome* next = (BlockLinkDome*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_36 header with BlockLinkDome nodes. With an empty chain and flags 1, the only
	/// native call made is the header delete.
	/// </summary>
	internal static unsafe void* ReleaseChainGlacier(NativeBlock32_36* chain, uint flags)
	{
		BlockLinkDome* node = (BlockLinkDome*)*(long*)chain;
		while (node != null)
		{
			BlockLinkDome* next = (BlockLinkDome*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_43 header with BlockLinkFold nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainHollow(NativeBlock32_43* chain, uint flags)
	{
		BlockLinkFold* node = (BlockLinkFold*)*(long*)chain;
		while (node != null)
		{
			BlockLinkFold* next = (BlockLinkFold*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_35 header with BlockLinkHummock nodes, matching Umber.
	/// </summary>
	internal static unsafe void* ReleaseChainIris(NativeBlock32_35* chain, uint flags)
	{
		BlockLinkHummock* node = (BlockLinkHummock*)*(long*)chain;
		while (node != null)
		{
			BlockLinkHummock* next = (BlockLinkHummock*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_68 header with NativeBlock8_4 nodes, the only routine in this class casting to
	/// that type.
	/// </summary>
	internal static unsafe void* ReleaseChainJuniper(NativeBlock32_68* chain, uint flags)
	{
		NativeBlock8_4* node = (NativeBlock8_4*)*(long*)chain;
		// The test uses the value just read from the previous node's link, so it checks the
		// address about to be freed, not the one already released.
		while (node != null)
		{
			NativeBlock8_4* next = (NativeBlock8_4*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_40 header with BlockLinkHedge nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainKettle(NativeBlock32_40* chain, uint flags)
	{
		BlockLinkHedge* node = (BlockLinkHedge*)*(long*)chain;
		while (node != null)
		{
			BlockLinkHedge* next = (BlockLinkHedge*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_46 header with BlockLinkLedge nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainLagoon(NativeBlock32_46* chain, uint flags)
	{
		BlockLinkLedge* node = (BlockLinkLedge*)*(long*)chain;
		while (node != null)
		{
			BlockLinkLedge* next = (BlockLinkLedge*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_44 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainMarble(NativeBlock32_44* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_7 header with NativeBlock8_13 nodes, the same body as Beacon.
	/// </summary>
	internal static unsafe void* ReleaseChainNectar(NativeBlock32_7* chain, uint flags)
	{
		NativeBlock8_13* node = (NativeBlock8_13*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_13* next = (NativeBlock8_13*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_8 header with BlockLinkMound nodes. A node linked into two chains would reach
	/// free twice, so each node must belong to one chain only.
	/// </summary>
	internal static unsafe void* ReleaseChainOpal(NativeBlock32_8* chain, uint flags)
	{
		BlockLinkMound* node = (BlockLinkMound*)*(long*)chain;
		while (node != null)
		{
			BlockLinkMound* next = (BlockLinkMound*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderPrism header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainPrism(ChainHeaderPrism* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderQuill header with BlockLinkPeak nodes, walked the same way in Ravine.
	/// </summary>
	internal static unsafe void* ReleaseChainQuill(ChainHeaderQuill* chain, uint flags)
	{
		BlockLinkPeak* node = (BlockLinkPeak*)*(long*)chain;
		while (node != null)
		{
			BlockLinkPeak* next = (BlockLinkPeak*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_91 header with BlockLinkRise nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainReef(NativeBlock32_91* chain, uint flags)
	{
		BlockLinkRise* node = (BlockLinkRise*)*(long*)chain;
		while (node != null)
		{
			BlockLinkRise* next = (BlockLinkRise*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_90 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainSummit(NativeBlock32_90* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_54 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainBramble(NativeBlock32_54* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_124 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainThicket(NativeBlock32_124* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_28 header with BlockLinkSedge nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainUpland(NativeBlock32_28* chain, uint flags)
	{
		BlockLinkSedge* node = (BlockLinkSedge*)*(long*)chain;
		while (node != null)
		{
			BlockLinkSedge* next = (BlockLinkSedge*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_109 header with BlockLinkTor nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainVortex(NativeBlock32_109* chain, uint flags)
	{
		BlockLinkTor* node = (BlockLinkTor*)*(long*)chain;
		while (node != null)
		{
			BlockLinkTor* next = (BlockLinkTor*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_67 header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainWicker(NativeBlock32_67* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_63 header with BlockLinkGlen nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainYarrow(NativeBlock32_63* chain, uint flags)
	{
		BlockLinkGlen* node = (BlockLinkGlen*)*(long*)chain;
		while (node != null)
		{
			BlockLinkGlen* next = (BlockLinkGlen*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_114 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainZephyr(NativeBlock32_114* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_92 header with BlockLinkVane nodes, the same node type as Gorge.
	/// </summary>
	internal static unsafe void* ReleaseChainAcorn(NativeBlock32_92* chain, uint flags)
	{
		BlockLinkVane* node = (BlockLinkVane*)*(long*)chain;
		while (node != null)
		{
			BlockLinkVane* next = (BlockLinkVane*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderBasin header with BlockLinkWold nodes, the only routine using that type.
	/// </summary>
	internal static unsafe void* ReleaseChainBasin(ChainHeaderBasin* chain, uint flags)
	{
		BlockLinkWold* node = (BlockLinkWold*)*(long*)chain;
		while (node != null)
		{
			BlockLinkWold* next = (BlockLinkWold*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderCopse header with BlockLinkBoulder nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainCopse(ChainHeaderCopse* chain, uint flags)
	{
		BlockLinkBoulder* node = (BlockLinkBoulder*)*(long*)chain;
		while (node != null)
		{
			BlockLinkBoulder* next = (BlockLinkBoulder*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderDrift header with BlockLinkCinder nodes, a type also walked by Estuary and Flint.
	/// </summary>
	internal static unsafe void* ReleaseChainDrift(ChainHeaderDrift* chain, uint flags)
	{
		BlockLinkCinder* node = (BlockLinkCinder*)*(long*)chain;
		while (node != null)
		{
			BlockLinkCinder* next = (BlockLinkCinder*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_126 header with BlockLinkCinder nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainEstuary(NativeBlock32_126* chain, uint flags)
	{
		BlockLinkCinder* node = (BlockLinkCinder*)*(long*)chain;
		while (node != null)
		{
			BlockLinkCinder* next = (BlockLinkCinder*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_13 header with BlockLinkGravel nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainFern(NativeBlock32_13* chain, uint flags)
	{
		BlockLinkGravel* node = (BlockLinkGravel*)*(long*)chain;
		while (node != null)
		{
			BlockLinkGravel* next = (BlockLinkGravel*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_106 header with BlockLinkVane nodes, matching Acorn.
	/// </summary>
	internal static unsafe void* ReleaseChainGorge(NativeBlock32_106* chain, uint flags)
	{
		BlockLinkVane* node = (BlockLinkVane*)*(long*)chain;
		while (node != null)
		{
			BlockLinkVane* next = (BlockLinkVane*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_47 header with BlockLinkPumice nodes, the same node type as Inlet.
	/// </summary>
	internal static unsafe void* ReleaseChainHeath(NativeBlock32_47* chain, uint flags)
	{
		BlockLinkPumice* node = (BlockLinkPumice*)*(long*)chain;
		while (node != null)
		{
			BlockLinkPumice* next = (BlockLinkPumice*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderInlet header with BlockLinkPumice nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainInlet(ChainHeaderInlet* chain, uint flags)
	{
		BlockLinkPumice* node = (BlockLinkPumice*)*(long*)chain;
		while (node != null)
		{
			BlockLinkPumice* next = (BlockLinkPumice*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_26 header with BlockLinkSable nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainJetty(NativeBlock32_26* chain, uint flags)
	{
		BlockLinkSable* node = (BlockLinkSable*)*(long*)chain;
		while (node != null)
		{
			BlockLinkSable* next = (BlockLinkSable*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderKnoll header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainKnoll(ChainHeaderKnoll* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderLichen header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainLichen(ChainHeaderLichen* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_85 header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainMesa(NativeBlock32_85* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_58 header with BlockLinkTalus nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainNook(NativeBlock32_58* chain, uint flags)
	{
		BlockLinkTalus* node = (BlockLinkTalus*)*(long*)chain;
		while (node != null)
		{
			BlockLinkTalus* next = (BlockLinkTalus*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderOasis header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainOasis(ChainHeaderOasis* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderPier header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainPier(ChainHeaderPier* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderRill header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainRill(ChainHeaderRill* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderShoal header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainShoal(ChainHeaderShoal* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_94 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainTrellis(NativeBlock32_94* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderBrook header with BlockLinkScree nodes, a type shared with Cairn and Tarn.
	/// </summary>
	internal static unsafe void* ReleaseChainBrook(ChainHeaderBrook* chain, uint flags)
	{
		BlockLinkScree* node = (BlockLinkScree*)*(long*)chain;
		while (node != null)
		{
			BlockLinkScree* next = (BlockLinkScree*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderCairn header with BlockLinkScree nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainCairn(ChainHeaderCairn* chain, uint flags)
	{
		BlockLinkScree* node = (BlockLinkScree*)*(long*)chain;
		while (node != null)
		{
			BlockLinkScree* next = (BlockLinkScree*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_21 header with BlockLinkBasalt nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainDelta(NativeBlock32_21* chain, uint flags)
	{
		BlockLinkBasalt* node = (BlockLinkBasalt*)*(long*)chain;
		while (node != null)
		{
			BlockLinkBasalt* next = (BlockLinkBasalt*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_123 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainGrove(NativeBlock32_123* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_87 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainHamlet(NativeBlock32_87* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_84 header with BlockLinkGranite nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainIsle(NativeBlock32_84* chain, uint flags)
	{
		BlockLinkGranite* node = (BlockLinkGranite*)*(long*)chain;
		while (node != null)
		{
			BlockLinkGranite* next = (BlockLinkGranite*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_18 header with BlockLinkQuartz nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainBluff(NativeBlock32_18* chain, uint flags)
	{
		BlockLinkQuartz* node = (BlockLinkQuartz*)*(long*)chain;
		while (node != null)
		{
			BlockLinkQuartz* next = (BlockLinkQuartz*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_22 header with NativeBlock8_13 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainCrest(NativeBlock32_22* chain, uint flags)
	{
		NativeBlock8_13* node = (NativeBlock8_13*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_13* next = (NativeBlock8_13*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderDell header with BlockLinkGlen nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainDell(ChainHeaderDell* chain, uint flags)
	{
		BlockLinkGlen* node = (BlockLinkGlen*)*(long*)chain;
		while (node != null)
		{
			BlockLinkGlen* next = (BlockLinkGlen*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderFlint header with BlockLinkCinder nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainFlint(ChainHeaderFlint* chain, uint flags)
	{
		BlockLinkCinder* node = (BlockLinkCinder*)*(long*)chain;
		while (node != null)
		{
			BlockLinkCinder* next = (BlockLinkCinder*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_16 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainGully(NativeBlock32_16* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_32 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainHaven(NativeBlock32_32* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_72 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainLoam(NativeBlock32_72* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_104 header with NativeBlock8_13 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainMoor(NativeBlock32_104* chain, uint flags)
	{
		NativeBlock8_13* node = (NativeBlock8_13*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_13* next = (NativeBlock8_13*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_117 header with BlockLinkPeak nodes, the same node type as Quill.
	/// </summary>
	internal static unsafe void* ReleaseChainRavine(NativeBlock32_117* chain, uint flags)
	{
		BlockLinkPeak* node = (BlockLinkPeak*)*(long*)chain;
		while (node != null)
		{
			BlockLinkPeak* next = (BlockLinkPeak*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_50 header with NativeBlock8_9 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainSpire(NativeBlock32_50* chain, uint flags)
	{
		NativeBlock8_9* node = (NativeBlock8_9*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_9* next = (NativeBlock8_9*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// ChainHeaderTarn header with BlockLinkScree nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainTarn(ChainHeaderTarn* chain, uint flags)
	{
		BlockLinkScree* node = (BlockLinkScree*)*(long*)chain;
		while (node != null)
		{
			BlockLinkScree* next = (BlockLinkScree*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_73 header with NativeBlock8_2 nodes, the only routine in this class casting to
	/// that type.
	/// </summary>
	internal static unsafe void* ReleaseChainVale(NativeBlock32_73* chain, uint flags)
	{
		NativeBlock8_2* node = (NativeBlock8_2*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_2* next = (NativeBlock8_2*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_14 header with NativeBlock8_11 nodes.
	/// </summary>
	internal static unsafe void* ReleaseChainWeald(NativeBlock32_14* chain, uint flags)
	{
		NativeBlock8_11* node = (NativeBlock8_11*)*(long*)chain;
		while (node != null)
		{
			NativeBlock8_11* next = (NativeBlock8_11*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}

	/// <summary>
	/// NativeBlock32_80 header with BlockLinkShale nodes. As in every routine above, a caller that
	/// keeps the header after flags 0 owns a head field that now points at freed memory.
	/// </summary>
	internal static unsafe void* ReleaseChainYew(NativeBlock32_80* chain, uint flags)
	{
		BlockLinkShale* node = (BlockLinkShale*)*(long*)chain;
		while (node != null)
		{
			BlockLinkShale* next = (BlockLinkShale*)*(long*)node;
			free(node);
			node = next;
		}
		if ((flags & 1u) != 0u)
		{
			delete(chain, 32ul);
		}
		return chain;
	}
}
