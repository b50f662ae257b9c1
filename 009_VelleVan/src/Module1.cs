internal partial class Module1
{
    /// <summary>
    /// Turns the native tristate into a bool? by reading its first four bytes as an int. Zero gives
    /// null, any positive value gives true and any negative value gives false. For example, a raw
    /// value of 1 yields true, -1 yields false and 0 yields a null result.
    /// </summary>
    internal static unsafe bool? ToNullableBool(SiCTristate* value)
    {
        bool? result;
        // The tristate is read as a raw 32-bit integer, so only its sign and whether it is zero
        // decide the result, never its exact magnitude.
        int raw = *(int*)value;
        if (raw != (int)0)
        {
            int flag;
            // Zero is already excluded by the outer test, so this branch only has to separate
            // positive values (true) from negative ones (false).
            if (raw >= (int)0)
            {
                flag = (int)1;
            }
            else
            {
                flag = (int)0;
            }
            bool isSet = flag != (int)0;
            result = isSet;
        }
        else
        {
            // A zero raw value means no state, so the result is the null default of bool? rather
            // than false.
            bool? none = default;
            result = none;
        }
        return result;
    }
    /// <summary>
    /// Passes the 64-bit value stored at the start of self to omh with no zero check.
    /// ReleaseHandleFirst and ReleaseHandleSecond, by contrast, skip the call when that value is
    /// zero.
    /// </summary>
    internal static unsafe void ReleaseHandleValue(msclr.interop.details.ae* self)
    {
        omh(*(long*)self);
    }
    internal static unsafe void ReleaseExceptionPointer(IException* self)
    {
    }
    /// <summary>
    /// Assigns rList into self by calling hqc on self and then hpa with rList, always in that
    /// order. It returns self so the call can be chained like an assignment operator.
    /// </summary>
    internal static unsafe NativeLayout40_20* AssignListFrom(NativeLayout40_20* self, NativeLayout40_20* rList)
    {
        // When both pointers name the same object, both calls are skipped. That way hqc never runs
        // on the very object that hpa would then read from, and self comes back untouched.
        if ((nint)rList != (nint)self)
        {
            hqc((NativeBlock50*)self);
            hpa((NativeBlock50*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Follows the same guarded two-step pattern as AssignListFrom, but goes through hqd and then
    /// hpd on the NativeSlot19 view of self. Assigning an object to itself does nothing, and self
    /// is returned either way.
    /// </summary>
    internal static unsafe Block40Slot55* AssignListFromOther(Block40Slot55* self, Block40Slot55* rList)
    {
        if ((nint)rList != (nint)self)
        {
            hqd((NativeSlot19*)self);
            hpd((NativeSlot19*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Frees a singly linked chain of blocks whose head pointer sits in the first eight bytes of
    /// block. Each node keeps its successor in its own first eight bytes, which is exactly the
    /// layout the GrowChainBlock methods build with malloc, so free matches their allocations. Bit
    /// 0 of flags decides whether delete is also called on block with a size of 32, and block is
    /// returned in every case.
    /// </summary>
    internal static unsafe void* DestroyChainBlockA(NativeBlock32_1* block, uint flags)
    {
        BlockLinkScree* node, next;
        // A zero head means the chain is empty and nothing is freed. This test is needed because
        // the do-while loop below would otherwise read through a null node on its first pass.
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkScree*)head;
            do
            {
                // The successor link is read before free, because the node's memory, its link
                // field included, may not be read once it has been released.
                next = (BlockLinkScree*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        // Only the lowest bit of flags is tested, so 1 and 3 behave alike. With flags 0 the chain
        // is freed but block itself is left to its owner. With flags 1, delete is also called on
        // it.
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Performs the same chain teardown as DestroyChainBlockA, here over fe nodes. fe is the node
    /// type GrowChainBlockC allocates at 40 bytes per element plus an eight-byte link.
    /// </summary>
    internal static unsafe void* DestroyChainBlockB(NativeBlock32_60* block, uint flags)
    {
        fe* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (fe*)head;
            do
            {
                next = (fe*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Performs the same teardown over NativeBlock8_5 nodes, the type GrowChainBlockA pushes at 56
    /// bytes per element. The low bit of flags again selects the delete call on block.
    /// </summary>
    internal static unsafe void* DestroyChainBlockC(NativeBlock32_24* block, uint flags)
    {
        NativeBlock8_5* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_5*)head;
            do
            {
                next = (NativeBlock8_5*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a chain of NativeBlock8_11 nodes, the type GrowChainBlockB allocates at 88 bytes per
    /// element. The head link is read from block's first eight bytes and the loop stops at a zero
    /// link.
    /// </summary>
    internal static unsafe void* DestroyChainBlockD(NativeBlock32_45* block, uint flags)
    {
        NativeBlock8_11* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_11*)head;
            do
            {
                next = (NativeBlock8_11*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Performs the same teardown as DestroyChainBlockC, but the container is an er and the nodes
    /// are NativeBlock8_5 blocks. An empty head frees nothing, and the pointer passed in is
    /// returned.
    /// </summary>
    internal static unsafe void* DestroyChainBlockE(er* block, uint flags)
    {
        NativeBlock8_5* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_5*)head;
            do
            {
                next = (NativeBlock8_5*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Pushes new NativeBlock8_5 blocks onto the front of the chain at *rpHead, with room for
    /// uiElementCount elements of 56 bytes each plus an eight-byte link. Counts above 76695844 are
    /// split into full chunks. Each chunk is the largest 56-byte-element allocation whose byte size
    /// still fits in 32 bits (76695844 * 56 + 8 = 4294967272). Whatever remains goes into one final
    /// block, and a count of zero allocates nothing.
    /// </summary>
    internal static unsafe void GrowChainBlockA(NativeBlock8_5** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        NativeBlock8_5* block;
        // Counts at or below the per-chunk limit skip the loop entirely and are served by the
        // single block further down.
        if (uiElementCount > (uint)76695844)
        {
            // chunkCount is the number of full chunks to allocate before the remainder. For
            // 100000000 elements it is (100000000 - 76695845) / 76695844 + 1 = 0 + 1 = 1.
            chunkCount = (uiElementCount - 76695845u) / (uint)76695844 + 1u;
            do
            {
                // Each chunk stores the current head as its link and then becomes the new head.
                // The newest block is therefore always first, and a DestroyChainBlock walk reaches
                // every block.
                NativeBlock8_5* chunk = (NativeBlock8_5*)malloc(4294967272ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // Adding 4218271452 wraps around in 32-bit arithmetic, which subtracts the
                // 76695844 elements just placed. For 100000000 elements this leaves 23304156.
                uiElementCount = uiElementCount + 4218271452u;
                // Adding uint.MaxValue wraps to a decrement by one, so the loop runs exactly
                // chunkCount times.
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        // A remainder of zero allocates nothing, which covers an input of 0. An input of exactly 2
        // * 76695844 gives one chunk in the loop, then a remainder of 76695844 that becomes a
        // second full-sized block here.
        if (uiElementCount > 0u)
        {
            // The count is widened to ulong before the multiplication, so 23304156 * 56 + 8 =
            // 1305032744 bytes is computed without 32-bit overflow.
            block = (NativeBlock8_5*)malloc(uiElementCount * 56ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the same chunked push-front scheme for NativeBlock8_11 with 88-byte elements. A full
    /// chunk holds 48806446 elements (48806446 * 88 + 8 = 4294967256 bytes), and the chain is freed
    /// by DestroyChainBlockD.
    /// </summary>
    internal static unsafe void GrowChainBlockB(NativeBlock8_11** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        NativeBlock8_11* block;
        if (uiElementCount > (uint)48806446)
        {
            // For 50000000 elements: (50000000 - 48806447) / 48806446 + 1 = 1 chunk, leaving a
            // remainder of 1193554.
            chunkCount = (uiElementCount - 48806447u) / (uint)48806446 + 1u;
            do
            {
                NativeBlock8_11* chunk = (NativeBlock8_11*)malloc(4294967256ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4246160850 wraps to subtracting 48806446 per chunk.
                uiElementCount = uiElementCount + 4246160850u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            // Continuing the example, the remainder block is 1193554 * 88 + 8 = 105032760 bytes.
            block = (NativeBlock8_11*)malloc(uiElementCount * 88ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the same scheme for fe with 40-byte elements. A full chunk holds 107374182 elements
    /// (107374182 * 40 + 8 = 4294967288 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockC(fe** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        fe* block;
        if (uiElementCount > (uint)107374182)
        {
            chunkCount = (uiElementCount - 107374183u) / (uint)107374182 + 1u;
            do
            {
                fe* chunk = (fe*)malloc(4294967288ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4187593114 wraps to subtracting 107374182, the elements covered by the chunk
                // just pushed.
                uiElementCount = uiElementCount + 4187593114u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (fe*)malloc(uiElementCount * 40ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the same scheme for BlockLinkScree with 24-byte elements. A full chunk holds 178956970
    /// elements, and DestroyChainBlockA and DestroyChainBlockO walk chains of this node type.
    /// </summary>
    internal static unsafe void GrowChainBlockD(BlockLinkScree** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkScree* block;
        if (uiElementCount > (uint)178956970)
        {
            // For 200000000 elements: (200000000 - 178956971) / 178956970 + 1 = 1 chunk. The
            // remaining 21043030 then need 21043030 * 24 + 8 = 505032728 bytes.
            chunkCount = (uiElementCount - 178956971u) / (uint)178956970 + 1u;
            do
            {
                BlockLinkScree* chunk = (BlockLinkScree*)malloc(4294967288ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4116010326 wraps to subtracting 178956970 per chunk.
                uiElementCount = uiElementCount + 4116010326u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkScree*)malloc(uiElementCount * 24ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Always returns null, whatever typeInfo is passed.
    /// </summary>
    internal static unsafe void* GetDeleterNull(NativeLayouts._Ref_count_base* self, type_info* typeInfo)
    {
        return null;
    }
    /// <summary>
    /// The body is empty, so the flag-driven calls from the DestroyChainBlock methods have no
    /// further effect on block here.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* size)
    {
    }
    /// <summary>
    /// Frees a chain of NativeBlock8_5 nodes headed in the first eight bytes of a NativeBlock32_78,
    /// then calls delete on the container when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyChainBlockF(NativeBlock32_78* block, uint flags)
    {
        NativeBlock8_5* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_5*)head;
            do
            {
                next = (NativeBlock8_5*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the guarded assignment pattern through hqg and then hpj on the Block32Record01 view of
    /// self. Passing self as rList skips both calls.
    /// </summary>
    internal static unsafe Block40Slot11* AssignListFromThird(Block40Slot11* self, Block40Slot11* rList)
    {
        if ((nint)rList != (nint)self)
        {
            hqg((Block32Record01*)self);
            hpj((Block32Record01*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Frees a chain of NativeBlock8_9 nodes, the type GrowChainBlockE allocates at 80 bytes per
    /// element, and returns block.
    /// </summary>
    internal static unsafe void* DestroyChainBlockG(NativeBlock32_51* block, uint flags)
    {
        NativeBlock8_9* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_9*)head;
            do
            {
                next = (NativeBlock8_9*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the chunked push-front scheme for NativeBlock8_9 with 80-byte elements. A full chunk
    /// holds 53687091 elements (53687091 * 80 + 8 = 4294967288 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockE(NativeBlock8_9** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        NativeBlock8_9* block;
        if (uiElementCount > (uint)53687091)
        {
            chunkCount = (uiElementCount - 53687092u) / (uint)53687091 + 1u;
            do
            {
                NativeBlock8_9* chunk = (NativeBlock8_9*)malloc(4294967288ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4241280205 wraps to subtracting 53687091 per chunk.
                uiElementCount = uiElementCount + 4241280205u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (NativeBlock8_9*)malloc(uiElementCount * 80ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Frees a chain of NativeBlock8_2 nodes, the type GrowChainBlockF allocates at 48 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockH(NativeBlock32_69* block, uint flags)
    {
        NativeBlock8_2* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_2*)head;
            do
            {
                next = (NativeBlock8_2*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the same scheme for NativeBlock8_2 with 48-byte elements and full chunks of 89478485
    /// elements. For example, 100000000 elements give one chunk plus a remainder block of 10521515
    /// * 48 + 8 = 505032728 bytes.
    /// </summary>
    internal static unsafe void GrowChainBlockF(NativeBlock8_2** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        NativeBlock8_2* block;
        if (uiElementCount > (uint)89478485)
        {
            chunkCount = (uiElementCount - 89478486u) / (uint)89478485 + 1u;
            do
            {
                NativeBlock8_2* chunk = (NativeBlock8_2*)malloc(4294967288ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4205488811 wraps to subtracting 89478485 per chunk.
                uiElementCount = uiElementCount + 4205488811u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (NativeBlock8_2*)malloc(uiElementCount * 48ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Builds a new managed SiSMessageGUIPortalLogoutData and fills it by treating the native
    /// struct as an IxnoRexItemInfoBase. Only what MarshalIxnoRexItemInfoBaseToManaged copies from
    /// that base layout reaches the result.
    /// </summary>
    internal static unsafe VelleVan.Consts.SiSMessageGUIPortalLogoutData ToManagedPortalLogoutData(SiSMessageGUIPortalLogoutData* from)
    {
        VelleVan.Consts.SiSMessageGUIPortalLogoutData result = new VelleVan.Consts.SiSMessageGUIPortalLogoutData();
        MarshalIxnoRexItemInfoBaseToManaged((IxnoRexItemInfoBase*)from, result);
        return result;
    }
    internal static unsafe void NoOpRelease(ai* self)
    {
    }
    /// <summary>
    /// Frees a chain of BlockLinkBasalt nodes, the type GrowChainBlockG allocates at 144 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockI(NativeBlock32_33* block, uint flags)
    {
        BlockLinkBasalt* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkBasalt*)head;
            do
            {
                next = (BlockLinkBasalt*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkBasalt with 144-byte elements. A full chunk holds
    /// 29826161 elements (29826161 * 144 + 8 = 4294967192 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockG(BlockLinkBasalt** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkBasalt* block;
        if (uiElementCount > (uint)29826161)
        {
            chunkCount = (uiElementCount - 29826162u) / (uint)29826161 + 1u;
            do
            {
                BlockLinkBasalt* chunk = (BlockLinkBasalt*)malloc(4294967192ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4265141135 wraps to subtracting 29826161 per chunk.
                uiElementCount = uiElementCount + 4265141135u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkBasalt*)malloc(uiElementCount * 144ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Frees a chain of BlockLinkKiln nodes, the type GrowChainBlockJ allocates at 232 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockJ(NativeBlock32_75* block, uint flags)
    {
        BlockLinkKiln* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkKiln*)head;
            do
            {
                next = (BlockLinkKiln*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Performs the same teardown with an of container and NativeBlock8_13 nodes, the type
    /// GrowChainBlockI allocates at 96 bytes per element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockK(of* block, uint flags)
    {
        NativeBlock8_13* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_13*)head;
            do
            {
                next = (NativeBlock8_13*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a chain of BlockLinkQuartz nodes, the type GrowChainBlockH allocates at 104 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockL(NativeBlock32_31* block, uint flags)
    {
        BlockLinkQuartz* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkQuartz*)head;
            do
            {
                next = (BlockLinkQuartz*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkQuartz with 104-byte elements. A full chunk holds
    /// 41297762 elements (41297762 * 104 + 8 = 4294967256 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockH(BlockLinkQuartz** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkQuartz* block;
        if (uiElementCount > (uint)41297762)
        {
            chunkCount = (uiElementCount - 41297763u) / (uint)41297762 + 1u;
            do
            {
                BlockLinkQuartz* chunk = (BlockLinkQuartz*)malloc(4294967256ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4253669534 wraps to subtracting 41297762 per chunk.
                uiElementCount = uiElementCount + 4253669534u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkQuartz*)malloc(uiElementCount * 104ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the chunked scheme for NativeBlock8_13 with 96-byte elements. A full chunk holds
    /// 44739242 elements (44739242 * 96 + 8 = 4294967240 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockI(NativeBlock8_13** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        NativeBlock8_13* block;
        if (uiElementCount > (uint)44739242)
        {
            chunkCount = (uiElementCount - 44739243u) / (uint)44739242 + 1u;
            do
            {
                NativeBlock8_13* chunk = (NativeBlock8_13*)malloc(4294967240ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4250228054 wraps to subtracting 44739242 per chunk.
                uiElementCount = uiElementCount + 4250228054u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (NativeBlock8_13*)malloc(uiElementCount * 96ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkKiln with 232-byte elements, the largest element size
    /// here apart from afs. A full chunk holds only 18512790 elements (18512790 * 232 + 8 =
    /// 4294967288 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockJ(BlockLinkKiln** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkKiln* block;
        if (uiElementCount > (uint)18512790)
        {
            chunkCount = (uiElementCount - 18512791u) / (uint)18512790 + 1u;
            do
            {
                BlockLinkKiln* chunk = (BlockLinkKiln*)malloc(4294967288ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4276454506 wraps to subtracting 18512790 per chunk.
                uiElementCount = uiElementCount + 4276454506u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkKiln*)malloc(uiElementCount * 232ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Frees another BlockLinkQuartz chain, this one headed in a NativeBlock32_86, then applies the
    /// same bit 0 rule for delete.
    /// </summary>
    internal static unsafe void* DestroyChainBlockM(NativeBlock32_86* block, uint flags)
    {
        BlockLinkQuartz* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkQuartz*)head;
            do
            {
                next = (BlockLinkQuartz*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a NativeBlock8_2 chain headed in a NativeBlock32_77 and returns block.
    /// </summary>
    internal static unsafe void* DestroyChainBlockN(NativeBlock32_77* block, uint flags)
    {
        NativeBlock8_2* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_2*)head;
            do
            {
                next = (NativeBlock8_2*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Creates a managed IxnoRexComConfiguration and fills only its base fields from the native
    /// struct viewed as IxnoRexItemInfoBase.
    /// </summary>
    internal static unsafe VelleVan.Consts.IxnoRexComConfiguration ToManagedPortalComConfiguration(IxnoRexComConfiguration* from)
    {
        VelleVan.Consts.IxnoRexComConfiguration result = new VelleVan.Consts.IxnoRexComConfiguration();
        MarshalIxnoRexItemInfoBaseToManaged((IxnoRexItemInfoBase*)from, result);
        return result;
    }
    /// <summary>
    /// Frees a BlockLinkScree chain headed in a NativeBlock32_111. The nodes are 24-byte-element
    /// blocks from GrowChainBlockD.
    /// </summary>
    internal static unsafe void* DestroyChainBlockO(NativeBlock32_111* block, uint flags)
    {
        BlockLinkScree* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkScree*)head;
            do
            {
                next = (BlockLinkScree*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the guarded assignment pattern through ihn and then igy on the NativeSlot33 view.
    /// Self-assignment skips both calls.
    /// </summary>
    internal static unsafe Block40Slot69* AssignListFromFourth(Block40Slot69* self, Block40Slot69* rList)
    {
        if ((nint)rList != (nint)self)
        {
            ihn((NativeSlot33*)self);
            igy((NativeSlot33*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Uses the guarded assignment pattern through iho and then ihb on the NativeBlock27 view, and
    /// returns self for chaining.
    /// </summary>
    internal static unsafe Block40Slot126* AssignListFromFifth(Block40Slot126* self, Block40Slot126* rList)
    {
        if ((nint)rList != (nint)self)
        {
            iho((NativeBlock27*)self);
            ihb((NativeBlock27*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Frees a NativeBlock8_9 chain headed in a NativeBlock32_115.
    /// </summary>
    internal static unsafe void* DestroyChainBlockP(NativeBlock32_115* block, uint flags)
    {
        NativeBlock8_9* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_9*)head;
            do
            {
                next = (NativeBlock8_9*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a NativeBlock8_9 chain headed in a NativeBlock32_116.
    /// </summary>
    internal static unsafe void* DestroyChainBlockQ(NativeBlock32_116* block, uint flags)
    {
        NativeBlock8_9* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_9*)head;
            do
            {
                next = (NativeBlock8_9*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a NativeBlock8_9 chain headed in a NativeBlock32_59.
    /// </summary>
    internal static unsafe void* DestroyChainBlockR(NativeBlock32_59* block, uint flags)
    {
        NativeBlock8_9* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_9*)head;
            do
            {
                next = (NativeBlock8_9*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a chain of ud nodes, the type GrowChainBlockL allocates at 168 bytes per element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockS(NativeBlock32_105* block, uint flags)
    {
        ud* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (ud*)head;
            do
            {
                next = (ud*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a chain of BlockLinkCove nodes, the type GrowChainBlockK allocates at 192 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockT(NativeBlock32_108* block, uint flags)
    {
        BlockLinkCove* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkCove*)head;
            do
            {
                next = (BlockLinkCove*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkCove with 192-byte elements. A full chunk holds
    /// 22369621 elements (22369621 * 192 + 8 = 4294967240 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockK(BlockLinkCove** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkCove* block;
        if (uiElementCount > (uint)22369621)
        {
            chunkCount = (uiElementCount - 22369622u) / (uint)22369621 + 1u;
            do
            {
                BlockLinkCove* chunk = (BlockLinkCove*)malloc(4294967240ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4272597675 wraps to subtracting 22369621 per chunk.
                uiElementCount = uiElementCount + 4272597675u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkCove*)malloc(uiElementCount * 192ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the chunked scheme for ud with 168-byte elements. A full chunk holds 25565281 elements
    /// (25565281 * 168 + 8 = 4294967216 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockL(ud** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        ud* block;
        if (uiElementCount > (uint)25565281)
        {
            chunkCount = (uiElementCount - 25565282u) / (uint)25565281 + 1u;
            do
            {
                ud* chunk = (ud*)malloc(4294967216ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4269402015 wraps to subtracting 25565281 per chunk.
                uiElementCount = uiElementCount + 4269402015u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (ud*)malloc(uiElementCount * 168ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Frees a chain of BlockLinkNape nodes, the type GrowChainBlockM allocates at 216 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockU(NativeBlock32_88* block, uint flags)
    {
        BlockLinkNape* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkNape*)head;
            do
            {
                next = (BlockLinkNape*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkNape with 216-byte elements. A full chunk holds
    /// 19884107 elements (19884107 * 216 + 8 = 4294967120 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockM(BlockLinkNape** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkNape* block;
        if (uiElementCount > (uint)19884107)
        {
            chunkCount = (uiElementCount - 19884108u) / (uint)19884107 + 1u;
            do
            {
                BlockLinkNape* chunk = (BlockLinkNape*)malloc(4294967120ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4275083189 wraps to subtracting 19884107 per chunk.
                uiElementCount = uiElementCount + 4275083189u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkNape*)malloc(uiElementCount * 216ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Frees a NativeBlock8_5 chain headed in a NativeBlock32_89.
    /// </summary>
    internal static unsafe void* DestroyChainBlockV(NativeBlock32_89* block, uint flags)
    {
        NativeBlock8_5* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_5*)head;
            do
            {
                next = (NativeBlock8_5*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Recovers the managed SiIAPIAcquireDisplay that a GCHandle stored in the holder's first eight
    /// bytes keeps alive. The handle itself is not freed here; FreeDisplayHandle does that.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe VelleVan.Acquire.SiIAPIAcquireDisplay GetDisplayFromHandle(xk* holder)
    {
        System.IntPtr handlePtr = new System.IntPtr(*(long*)holder);
        // The explicit conversion turns the stored integer back into a GCHandle. A zero value, as
        // left behind by FreeDisplayHandle, makes this conversion throw.
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        // The cast throws if the handle's target is some other type.
        return (VelleVan.Acquire.SiIAPIAcquireDisplay)handle.Target;
    }
    /// <summary>
    /// Releases the GCHandle stored in the holder, then zeroes the slot. The free must come first,
    /// because zeroing first would lose the only copy of the handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
    internal static unsafe void FreeDisplayHandle(xk* holder)
    {
        System.IntPtr handlePtr = new System.IntPtr(*(long*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(long*)holder = 0L;
    }
    /// <summary>
    /// Passes the stored value to oyr only when it is non-zero, then zeroes it, so a second call
    /// does nothing.
    /// </summary>
    internal static unsafe void ReleaseCriticalSection(CbCriticalSectionAuto* self)
    {
        ulong section = (ulong)(*(long*)self);
        if (section != 0ul)
        {
            oyr(section);
            *(long*)self = 0L;
        }
    }
    /// <summary>
    /// Recovers the managed SiIAPIImageDisplay target from the GCHandle stored in the holder's
    /// first eight bytes, without freeing the handle.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe VelleVan.Acquire.SiIAPIImageDisplay GetImageDisplayFromHandle(xr* holder)
    {
        System.IntPtr handlePtr = new System.IntPtr(*(long*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (VelleVan.Acquire.SiIAPIImageDisplay)handle.Target;
    }
    /// <summary>
    /// Frees the GCHandle stored in the holder, then clears the slot so a later conversion of it
    /// throws instead of reusing a freed handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
    internal static unsafe void FreeImageDisplayHandle(xr* holder)
    {
        System.IntPtr handlePtr = new System.IntPtr(*(long*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        handle.Free();
        *(long*)holder = 0L;
    }
    /// <summary>
    /// Ignores self and returns whatever the SiCAPIAcquireDisplayManager singleton gives back for
    /// target.
    /// </summary>
    internal static unsafe IAcquireDisplay* GetAcquireDisplayForTarget(VelleVan.Acquire.SiCAcquireDisplaySourceImpl* self, SiEDisplayTarget target)
    {
        return VelleVan.Acquire.SiCAPIAcquireDisplayManager.Instance.GetAcquireDisplay(target);
    }
    /// <summary>
    /// When the first eight bytes of self are non-zero, calls iqa and then iqb on the same object
    /// viewed as a yl. A zero value skips both calls.
    /// </summary>
    internal static unsafe void ReleaseYlPair(xw* self)
    {
        if (*(long*)self != 0L)
        {
            iqa((yl*)self);
            iqb((yl*)self);
        }
    }
    /// <summary>
    /// Passes the stored value to omh only when it is non-zero, and leaves the slot unchanged
    /// afterwards.
    /// </summary>
    internal static unsafe void ReleaseHandleFirst(NativeLayouts.NativeBlock8_01* self)
    {
        long value = *(long*)self;
        if (value != 0L)
            omh(value);
    }
    /// <summary>
    /// Behaves the same as ReleaseHandleFirst: a zero value skips omh, and the slot is not cleared.
    /// </summary>
    internal static unsafe void ReleaseHandleSecond(NativeLayouts.NativeBlock8_01* self)
    {
        long value = *(long*)self;
        if (value != 0L)
            omh(value);
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkGravel with 32-byte elements. A full chunk holds
    /// 134217727 elements (134217727 * 32 + 8 = 4294967272 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockN(BlockLinkGravel** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkGravel* block;
        if (uiElementCount > (uint)134217727)
        {
            chunkCount = (uiElementCount - 134217728u) / (uint)134217727 + 1u;
            do
            {
                BlockLinkGravel* chunk = (BlockLinkGravel*)malloc(4294967272ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4160749569 wraps to subtracting 134217727 per chunk.
                uiElementCount = uiElementCount + 4160749569u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkGravel*)malloc(uiElementCount * 32ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the guarded assignment pattern through irt and then iro on the NativeBlock09 view of
    /// self.
    /// </summary>
    internal static unsafe Block40Slot108* AssignListFromSixth(Block40Slot108* self, Block40Slot108* rList)
    {
        if ((nint)rList != (nint)self)
        {
            irt((NativeBlock09*)self);
            iro((NativeBlock09*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Frees a chain of BlockLinkPeak nodes, the type GrowChainBlockO allocates at 136 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockW(NativeBlock32_98* block, uint flags)
    {
        BlockLinkPeak* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkPeak*)head;
            do
            {
                next = (BlockLinkPeak*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkPeak with 136-byte elements. A full chunk holds
    /// 31580641 elements (31580641 * 136 + 8 = 4294967184 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockO(BlockLinkPeak** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkPeak* block;
        if (uiElementCount > (uint)31580641)
        {
            chunkCount = (uiElementCount - 31580642u) / (uint)31580641 + 1u;
            do
            {
                BlockLinkPeak* chunk = (BlockLinkPeak*)malloc(4294967184ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4263386655 wraps to subtracting 31580641 per chunk.
                uiElementCount = uiElementCount + 4263386655u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkPeak*)malloc(uiElementCount * 136ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the guarded assignment pattern through ixh and then ivc on the NativeSlot11 view.
    /// </summary>
    internal static unsafe Block40Slot47* AssignListFromSeventh(Block40Slot47* self, Block40Slot47* rList)
    {
        if ((nint)rList != (nint)self)
        {
            ixh((NativeSlot11*)self);
            ivc((NativeSlot11*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Uses the guarded assignment pattern through ixi and then ivf on the NativeBlock10 view.
    /// </summary>
    internal static unsafe Block40Slot109* AssignListFromEighth(Block40Slot109* self, Block40Slot109* rList)
    {
        if ((nint)rList != (nint)self)
        {
            ixi((NativeBlock10*)self);
            ivf((NativeBlock10*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Uses the guarded assignment pattern through ixj and then ivi on the NativeBlock11 view.
    /// </summary>
    internal static unsafe Block40Slot110* AssignListFromNinth(Block40Slot110* self, Block40Slot110* rList)
    {
        if ((nint)rList != (nint)self)
        {
            ixj((NativeBlock11*)self);
            ivi((NativeBlock11*)self, rList);
        }
        return self;
    }
    /// <summary>
    /// Frees a chain of BlockLinkVane nodes, the type GrowChainBlockQ allocates at 128 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockX(NativeBlock32_19* block, uint flags)
    {
        BlockLinkVane* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkVane*)head;
            do
            {
                next = (BlockLinkVane*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a chain of NativeBlock8_3 nodes headed in a NativeBlock32_82, with the same empty-head
    /// check and flags rule.
    /// </summary>
    internal static unsafe void* DestroyChainBlockY(NativeBlock32_82* block, uint flags)
    {
        NativeBlock8_3* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_3*)head;
            do
            {
                next = (NativeBlock8_3*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a chain of BlockLinkRise nodes headed in a NativeBlock32_38.
    /// </summary>
    internal static unsafe void* DestroyChainBlockZ(NativeBlock32_38* block, uint flags)
    {
        BlockLinkRise* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkRise*)head;
            do
            {
                next = (BlockLinkRise*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a chain of afs nodes, the type GrowChainBlockR allocates at 408 bytes per element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockAA(NativeBlock32_52* block, uint flags)
    {
        afs* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (afs*)head;
            do
            {
                next = (afs*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a NativeBlock8_5 chain headed in a NativeBlock32_101.
    /// </summary>
    internal static unsafe void* DestroyChainBlockAB(NativeBlock32_101* block, uint flags)
    {
        NativeBlock8_5* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_5*)head;
            do
            {
                next = (NativeBlock8_5*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a NativeBlock8_9 chain headed in a NativeBlock32_100.
    /// </summary>
    internal static unsafe void* DestroyChainBlockAC(NativeBlock32_100* block, uint flags)
    {
        NativeBlock8_9* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (NativeBlock8_9*)head;
            do
            {
                next = (NativeBlock8_9*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a chain of BlockLinkGranite nodes, the type GrowChainBlockP allocates at 112 bytes per
    /// element.
    /// </summary>
    internal static unsafe void* DestroyChainBlockAD(NativeBlock32_99* block, uint flags)
    {
        BlockLinkGranite* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkGranite*)head;
            do
            {
                next = (BlockLinkGranite*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a BlockLinkVane chain headed in a NativeBlock32_37.
    /// </summary>
    internal static unsafe void* DestroyChainBlockAE(NativeBlock32_37* block, uint flags)
    {
        BlockLinkVane* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkVane*)head;
            do
            {
                next = (BlockLinkVane*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a BlockLinkGranite chain headed in a NativeBlock32_20.
    /// </summary>
    internal static unsafe void* DestroyChainBlockAF(NativeBlock32_20* block, uint flags)
    {
        BlockLinkGranite* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkGranite*)head;
            do
            {
                next = (BlockLinkGranite*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Frees a BlockLinkQuartz chain headed in a NativeBlock32_39.
    /// </summary>
    internal static unsafe void* DestroyChainBlockAG(NativeBlock32_39* block, uint flags)
    {
        BlockLinkQuartz* node, next;
        ulong head = (ulong)(*(long*)block);
        if (head != 0ul)
        {
            node = (BlockLinkQuartz*)head;
            do
            {
                next = (BlockLinkQuartz*)(*(long*)node);
                free(node);
                node = next;
            } while (next != null);
        }
        if ((flags & 1u) != 0u)
            delete(block, (void*)32ul);
        return block;
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkGranite with 112-byte elements. A full chunk holds
    /// 38347922 elements (38347922 * 112 + 8 = 4294967272 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockP(BlockLinkGranite** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkGranite* block;
        if (uiElementCount > (uint)38347922)
        {
            chunkCount = (uiElementCount - 38347923u) / (uint)38347922 + 1u;
            do
            {
                BlockLinkGranite* chunk = (BlockLinkGranite*)malloc(4294967272ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4256619374 wraps to subtracting 38347922 per chunk.
                uiElementCount = uiElementCount + 4256619374u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkGranite*)malloc(uiElementCount * 112ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the chunked scheme for BlockLinkVane with 128-byte elements. A full chunk holds
    /// 33554431 elements (33554431 * 128 + 8 = 4294967176 bytes).
    /// </summary>
    internal static unsafe void GrowChainBlockQ(BlockLinkVane** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        BlockLinkVane* block;
        if (uiElementCount > (uint)33554431)
        {
            chunkCount = (uiElementCount - 33554432u) / (uint)33554431 + 1u;
            do
            {
                BlockLinkVane* chunk = (BlockLinkVane*)malloc(4294967176ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4261412865 wraps to subtracting 33554431 per chunk.
                uiElementCount = uiElementCount + 4261412865u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (BlockLinkVane*)malloc(uiElementCount * 128ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
    /// <summary>
    /// Uses the chunked scheme for afs with 408-byte elements, the largest here. A full chunk holds
    /// only 10526880 elements (10526880 * 408 + 8 = 4294967048 bytes). For example, 20000000
    /// elements give one chunk and a remainder block of 9473120 * 408 + 8 = 3865032968 bytes.
    /// </summary>
    internal static unsafe void GrowChainBlockR(afs** rpHead, uint uiElementCount)
    {
        uint chunkCount;
        afs* block;
        if (uiElementCount > (uint)10526880)
        {
            chunkCount = (uiElementCount - 10526881u) / (uint)10526880 + 1u;
            do
            {
                afs* chunk = (afs*)malloc(4294967048ul);
                *(long*)chunk = *(long*)rpHead;
                *(long*)rpHead = (long)chunk;
                // 4284440416 wraps to subtracting 10526880 per chunk.
                uiElementCount = uiElementCount + 4284440416u;
                chunkCount = chunkCount + uint.MaxValue;
            } while (chunkCount > 0u);
        }
        if (uiElementCount > 0u)
        {
            block = (afs*)malloc(uiElementCount * 408ul + 8ul);
            *(long*)block = *(long*)rpHead;
            *(long*)rpHead = (long)block;
        }
    }
}
