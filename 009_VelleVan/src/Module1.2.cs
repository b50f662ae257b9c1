internal partial class Module1 {
    /// <summary>
    /// Pushes enough fresh chunks onto the front of a singly linked chunk list to hold
    /// uiElementCount records of 120 bytes each, where each chunk starts with an 8-byte link to the
    /// previous head. At most 35791394 records go in one chunk, because 35791394 * 120 + 8 =
    /// 4294967288 is the largest such size that fits in a uint. Larger counts are split into full
    /// chunks plus one remainder chunk. A count of zero allocates nothing and leaves the head
    /// unchanged.
    /// </summary>
    internal static unsafe void ExtendRecordChain(BlockLinkRise** rpHead, uint uiElementCount) {
        uint d;
        BlockLinkRise* e;
        // Only counts above one chunk's capacity need full chunks before the remainder chunk.
        if (uiElementCount > 35791394) {
            // d counts the full chunks so that the leftover count lands in 1..35791394. For
            // example, 35791395 gives d = 1 and leaves 1, and 71582788 gives d = 1 and leaves
            // exactly 35791394, which the tail step then allocates as a second full chunk.
            d = (uiElementCount - 35791395) / 35791394 + 1;
            do {
                // The full-chunk size is 35791394 records * 120 bytes + 8 bytes of link header.
                // The new chunk's first 8 bytes take the old head, then the head is pointed at the
                // new chunk, so the newest chunk is always first.
                BlockLinkRise* p = (BlockLinkRise*)malloc(4294967288);
                *(long*)p = (long)(*(long*)rpHead);
                *(long*)rpHead = (long)p;
                // Adding 4259175902 to a uint wraps around and equals subtracting 35791394, which
                // takes one full chunk's worth of records off the count.
                uiElementCount = uiElementCount + 4259175902;
                // Adding 4294967295 to a uint wraps around and equals subtracting 1, so the loop
                // runs exactly d times.
                d = d + 4294967295;
            } while (d > 0);
        }
        // After the loop the count is either the original small count or the remainder in
        // 1..35791394. Zero means there is nothing left to allocate.
        if (uiElementCount > 0) {
            // The remainder chunk is sized for exactly the records left plus the 8-byte link. The
            // cap above keeps the uint product from wrapping, since 35791394 * 120 < 4294967296.
            e = (BlockLinkRise*)malloc(uiElementCount * 120 + 8);
            *(long*)e = (long)(*(long*)rpHead);
            *(long*)rpHead = (long)e;
        }
    }

    /// <summary>
    /// Same chunked front-insertion as ExtendRecordChain, but for 504-byte records. It caps each
    /// chunk at 8521760 records because 8521760 * 504 + 8 = 4294967048 still fits in a uint, and
    /// each chunk again begins with an 8-byte link to the previous head.
    /// </summary>
    internal static unsafe void ExtendWideRecordChain(NativeBlock8_3** rpHead, uint uiElementCount) {
        uint d;
        NativeBlock8_3* e;
        // Counts at or below 8521760 skip straight to the single remainder chunk.
        if (uiElementCount > 8521760) {
            // d is the number of full chunks to emit first. For example, 17043521 gives (17043521
            // - 8521761) / 8521760 + 1 = 1 full chunk, leaving 8521761 - 0 ... precisely 8521761
            // records after subtracting one chunk, which is then handled as the remainder.
            d = (uiElementCount - 8521761) / 8521760 + 1;
            do {
                // A full chunk is 8521760 * 504 bytes of records plus the 8-byte header. It is
                // linked in front of the current head exactly as in the 120-byte variant.
                NativeBlock8_3* p = (NativeBlock8_3*)malloc(4294967048);
                *(long*)p = (long)(*(long*)rpHead);
                *(long*)rpHead = (long)p;
                // Adding 4286445536 wraps the uint and equals subtracting 8521760, one full chunk
                // of records.
                uiElementCount = uiElementCount + 4286445536;
                // Adding 4294967295 wraps the uint and decrements the chunk counter by one.
                d = d + 4294967295;
            } while (d > 0);
        }
        // A remainder of zero is only possible when the original count was zero.
        if (uiElementCount > 0) {
            // Sized as remaining records * 504 + 8. This cannot wrap, because the remainder never
            // exceeds the 8521760 cap.
            e = (NativeBlock8_3*)malloc(uiElementCount * 504 + 8);
            *(long*)e = (long)(*(long*)rpHead);
            *(long*)rpHead = (long)e;
        }
    }

    /// <summary>
    /// Hands the login-info block to DestroyNativeValueHolder by reinterpreting its pointer as a
    /// NativeValueHolder.
    /// </summary>
    internal static unsafe void FreeGuiLoginInfo(IxnoRexGuiLoginInfo* d) {
        DestroyNativeValueHolder((ATL.NativeValueHolder*)(d));
    }

    /// <summary>
    /// Builds a managed dongle-info object whose only populated field is the GUID string. The
    /// string is read through omd from the native block and copied into a managed string.
    /// </summary>
    internal static unsafe VelleVan.Consts.IxnoRexComDongleInfo ReadDongleInfo(IxnoRexComDongleInfo* from) {
        string d;
        char* e;
        VelleVan.Consts.IxnoRexComDongleInfo p = new VelleVan.Consts.IxnoRexComDongleInfo();
        e = omd((ATL.ag*)(from));
        // A null native pointer becomes a null managed string rather than an empty one.
        if (e == null) {
            d = null;
        } else {
            // new string(char*) copies characters up to the first null terminator, so the managed
            // value does not keep referring to native memory.
            d = new string(e);
        }
        p.m_sGUID = d;
        return p;
    }

    /// <summary>
    /// Builds a managed login-info object from the native one, filling only the credentials blob
    /// string obtained via omd. A null native pointer yields a null field.
    /// </summary>
    internal static unsafe VelleVan.Consts.IxnoRexGuiLoginInfo ReadGuiLoginInfo(IxnoRexGuiLoginInfo* from) {
        string d;
        char* e;
        VelleVan.Consts.IxnoRexGuiLoginInfo p = new VelleVan.Consts.IxnoRexGuiLoginInfo();
        e = omd((ATL.ag*)(from));
        if (e == null) {
            d = null;
        } else {
            // Copies the null-terminated native characters into a new managed string.
            d = new string(e);
        }
        p.m_sCredentialsBlob = d;
        return p;
    }

    /// <summary>
    /// Releases a case-info block by passing it, reinterpreted, to DestroyNativeValueHolder.
    /// </summary>
    internal static unsafe void FreeCaseInfo(IxnoRexComCaseInfo* d) {
        DestroyNativeValueHolder((ATL.NativeValueHolder*)(d));
    }

    /// <summary>
    /// Converts a native case-info block into the managed counterpart, setting only the case ID
    /// string read through omd.
    /// </summary>
    internal static unsafe VelleVan.Consts.IxnoRexComCaseInfo ReadCaseInfo(IxnoRexComCaseInfo* from) {
        string d;
        char* e;
        VelleVan.Consts.IxnoRexComCaseInfo p = new VelleVan.Consts.IxnoRexComCaseInfo();
        e = omd((ATL.ag*)(from));
        // A missing native string is kept as null in m_sCaseID.
        if (e == null) {
            d = null;
        } else {
            d = new string(e);
        }
        p.m_sCaseID = d;
        return p;
    }

    /// <summary>
    /// Copy-assigns rList into d by calling jfn on d and then jfd with d and rList. It returns d so
    /// calls can be chained.
    /// </summary>
    internal static unsafe Block40Slot123* AssignList(Block40Slot123* d, Block40Slot123* rList) {
        // Self-assignment is skipped entirely, so assigning an object to itself leaves it
        // untouched.
        if (rList != d) {
            jfn((NativeBlock24*)(d));
            jfd((NativeBlock24*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Tears down a 32-byte holder whose first 8 bytes point to a singly linked chain of
    /// BlockLinkRise chunks, such as the ones ExtendRecordChain builds. Every chunk is freed in
    /// order. The holder itself is deleted only when bit 0 of A_0 is set, and the same pointer
    /// value is returned either way.
    /// </summary>
    internal static unsafe void* ReleaseNodeChain(NativeBlock32_113* d, uint A_0) {
        BlockLinkRise* e, p;
        ulong t;
        // The first 8 bytes of the holder are the chain head. Zero means an empty chain, and the
        // loop is skipped.
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (BlockLinkRise*)t;
            do {
                // The next link is read out of the chunk's header before the chunk is freed, since
                // freed memory must not be read.
                p = (BlockLinkRise*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        // Bit 0 of A_0 selects whether the 32-byte holder is also deleted. Other bits are ignored.
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Same chain teardown as ReleaseNodeChain, walking NativeBlock8_5 chunks through their leading
    /// 8-byte links. It deletes the 32-byte holder only when A_0 has bit 0 set.
    /// </summary>
    internal static unsafe void* ReleaseNodeChainAlt(NativeBlock32_112* d, uint A_0) {
        NativeBlock8_5* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_5*)t;
            do {
                // Captures the successor before freeing the current chunk.
                p = (NativeBlock8_5*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Passes the block, viewed as Block40Slot20, to kal with the argument 10, and returns the same
    /// pointer for chaining.
    /// </summary>
    internal static unsafe ama* ResetAmaBlock(ama* d) {
        kal((Block40Slot20*)(d), 10);
        return d;
    }

    /// <summary>
    /// Same pattern for amb: calls kan on it as Block40Slot44 with 10 and returns it.
    /// </summary>
    internal static unsafe amb* ResetAmbBlock(amb* d) {
        kan((Block40Slot44*)(d), 10);
        return d;
    }

    /// <summary>
    /// Calls kap on the block as NativeLayout40_36 with 10 and returns the same pointer.
    /// </summary>
    internal static unsafe Block40Record77* ResetAmcBlock(Block40Record77* d) {
        kap((NativeLayout40_36*)(d), 10);
        return d;
    }

    /// <summary>
    /// Copy-assigns rList into d via kqw then jqc, both on d viewed as Block32Record15. It does
    /// nothing when both pointers are equal.
    /// </summary>
    internal static unsafe Block40Slot25* AssignBlock40Slot25(Block40Slot25* d, Block40Slot25* rList) {
        if (rList != d) {
            kqw((Block32Record15*)(d));
            jqc((Block32Record15*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Self-assignment-guarded assign: kro runs on d first, then jqv combines d with rList. The
    /// method returns d.
    /// </summary>
    internal static unsafe NativeLayout40_17* AssignNativeLayout40_17(NativeLayout40_17* d, NativeLayout40_17* rList) {
        if (rList != d) {
            kro((NativeBlock47*)(d));
            jqv((NativeBlock47*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Runs krt on d and then jra with rList, unless d and rList are the same object.
    /// </summary>
    internal static unsafe Block40Slot28* AssignBlock40Slot28(Block40Slot28* d, Block40Slot28* rList) {
        if (rList != d) {
            krt((Block32Record18*)(d));
            jra((Block32Record18*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign through NativeSlot58: kru on d, then jrd with the source. It returns the
    /// target.
    /// </summary>
    internal static unsafe Block40Slot94* AssignBlock40Slot94(Block40Slot94* d, Block40Slot94* rList) {
        if (rList != d) {
            kru((NativeSlot58*)(d));
            jrd((NativeSlot58*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// When rList differs from d, calls krv on d and then jrg with rList. It returns d.
    /// </summary>
    internal static unsafe Block40Slot97* AssignBlock40Slot97(Block40Slot97* d, Block40Slot97* rList) {
        if (rList != d) {
            krv((NativeSlot61*)(d));
            jrg((NativeSlot61*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Same guarded two-call assign, using krx and jrk on d viewed as Block32Record21.
    /// </summary>
    internal static unsafe Block40Slot31* AssignBlock40Slot31(Block40Slot31* d, Block40Slot31* rList) {
        if (rList != d) {
            krx((Block32Record21*)(d));
            jrk((Block32Record21*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls ksb then jrp on d, viewed as NativeBlock05, skipping both when d equals rList.
    /// </summary>
    internal static unsafe Block40Slot104* AssignBlock40Slot104(Block40Slot104* d, Block40Slot104* rList) {
        if (rList != d) {
            ksb((NativeBlock05*)(d));
            jrp((NativeBlock05*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign via ksc on d followed by jrs with rList, and returns d.
    /// </summary>
    internal static unsafe NativeLayout40_27* AssignNativeLayout40_27(NativeLayout40_27* d, NativeLayout40_27* rList) {
        if (rList != d) {
            ksc((NativeBlock57*)(d));
            jrs((NativeBlock57*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// ksd is applied to d and then jrv to d and rList, but only for distinct pointers.
    /// </summary>
    internal static unsafe NativeLayout40_29* AssignNativeLayout40_29(NativeLayout40_29* d, NativeLayout40_29* rList) {
        if (rList != d) {
            ksd((NativeBlock59*)(d));
            jrv((NativeBlock59*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Distinct source and target get kse on the target and then jry from the source. The target is
    /// returned.
    /// </summary>
    internal static unsafe NativeLayout40_08* AssignNativeLayout40_08(NativeLayout40_08* d, NativeLayout40_08* rList) {
        if (rList != d) {
            kse((NativeBlock38*)(d));
            jry((NativeBlock38*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Assigns through NativeBlock60 with ksf then jsb. Equal pointers leave d untouched.
    /// </summary>
    internal static unsafe NativeLayout40_30* AssignNativeLayout40_30(NativeLayout40_30* d, NativeLayout40_30* rList) {
        if (rList != d) {
            ksf((NativeBlock60*)(d));
            jsb((NativeBlock60*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign: ksg on d, then jse with rList, returning d for chaining.
    /// </summary>
    internal static unsafe Block40Slot68* AssignBlock40Slot68(Block40Slot68* d, Block40Slot68* rList) {
        if (rList != d) {
            ksg((NativeSlot32*)(d));
            jse((NativeSlot32*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls ksh and then jsh on d viewed as NativeSlot59, only when rList is a different object.
    /// </summary>
    internal static unsafe Block40Slot95* AssignBlock40Slot95(Block40Slot95* d, Block40Slot95* rList) {
        if (rList != d) {
            ksh((NativeSlot59*)(d));
            jsh((NativeSlot59*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Self-assignment check, then ksi on d and jsk with rList.
    /// </summary>
    internal static unsafe NativeLayout40_11* AssignNativeLayout40_11(NativeLayout40_11* d, NativeLayout40_11* rList) {
        if (rList != d) {
            ksi((NativeBlock41*)(d));
            jsk((NativeBlock41*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// For distinct pointers, runs ksj on d followed by jsn with the source. It returns d.
    /// </summary>
    internal static unsafe NativeLayout40_09* AssignNativeLayout40_09(NativeLayout40_09* d, NativeLayout40_09* rList) {
        if (rList != d) {
            ksj((NativeBlock39*)(d));
            jsn((NativeBlock39*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Assign via NativeSlot21: ksm on the target, then jst with rList. It is skipped on
    /// self-assignment.
    /// </summary>
    internal static unsafe Block40Slot57* AssignBlock40Slot57(Block40Slot57* d, Block40Slot57* rList) {
        if (rList != d) {
            ksm((NativeSlot21*)(d));
            jst((NativeSlot21*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded kss-then-jta sequence on d viewed as Block32Slot01. It returns d.
    /// </summary>
    internal static unsafe NativeLayout40_33* AssignNativeLayout40_33(NativeLayout40_33* d, NativeLayout40_33* rList) {
        if (rList != d) {
            kss((Block32Slot01*)(d));
            jta((Block32Slot01*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// kst on d and then jtd with rList, unless both point to the same block.
    /// </summary>
    internal static unsafe NativeLayout40_32* AssignNativeLayout40_32(NativeLayout40_32* d, NativeLayout40_32* rList) {
        if (rList != d) {
            kst((NativeBlock62*)(d));
            jtd((NativeBlock62*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign through NativeBlock42 using ksu then jtg.
    /// </summary>
    internal static unsafe NativeLayout40_12* AssignNativeLayout40_12(NativeLayout40_12* d, NativeLayout40_12* rList) {
        if (rList != d) {
            ksu((NativeBlock42*)(d));
            jtg((NativeBlock42*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// For a distinct source, calls ksv on d and jtj on d with rList. It returns d.
    /// </summary>
    internal static unsafe Block40Slot102* AssignBlock40Slot102(Block40Slot102* d, Block40Slot102* rList) {
        if (rList != d) {
            ksv((NativeBlock03*)(d));
            jtj((NativeBlock03*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// ksz is applied to d, then jtq combines it with rList, guarded against self-assignment.
    /// </summary>
    internal static unsafe Block40Slot119* AssignBlock40Slot119(Block40Slot119* d, Block40Slot119* rList) {
        if (rList != d) {
            ksz((NativeBlock20*)(d));
            jtq((NativeBlock20*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign: kta on d, then jtt with the source.
    /// </summary>
    internal static unsafe Block40Slot38* AssignBlock40Slot38(Block40Slot38* d, Block40Slot38* rList) {
        if (rList != d) {
            kta((NativeSlot02*)(d));
            jtt((NativeSlot02*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Runs ktb then jtw on d viewed as NativeBlock35 when rList is a different pointer.
    /// </summary>
    internal static unsafe NativeLayout40_05* AssignNativeLayout40_05(NativeLayout40_05* d, NativeLayout40_05* rList) {
        if (rList != d) {
            ktb((NativeBlock35*)(d));
            jtw((NativeBlock35*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Distinct-pointer check, then ktc on the target and jtz from the source.
    /// </summary>
    internal static unsafe Block40Slot64* AssignBlock40Slot64(Block40Slot64* d, Block40Slot64* rList) {
        if (rList != d) {
            ktc((NativeSlot28*)(d));
            jtz((NativeSlot28*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded ktd-then-juc assign through NativeBlock01. It returns d.
    /// </summary>
    internal static unsafe Block40Slot100* AssignBlock40Slot100(Block40Slot100* d, Block40Slot100* rList) {
        if (rList != d) {
            ktd((NativeBlock01*)(d));
            juc((NativeBlock01*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls kte on d and juf with rList, skipping both for self-assignment.
    /// </summary>
    internal static unsafe Block40Slot101* AssignBlock40Slot101(Block40Slot101* d, Block40Slot101* rList) {
        if (rList != d) {
            kte((NativeBlock02*)(d));
            juf((NativeBlock02*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign via ktf then jui, returning the target.
    /// </summary>
    internal static unsafe NativeLayout40_23* AssignNativeLayout40_23(NativeLayout40_23* d, NativeLayout40_23* rList) {
        if (rList != d) {
            ktf((NativeBlock53*)(d));
            jui((NativeBlock53*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// ktg on d followed by jul with rList, only when the pointers differ.
    /// </summary>
    internal static unsafe NativeLayout40_34* AssignNativeLayout40_34(NativeLayout40_34* d, NativeLayout40_34* rList) {
        if (rList != d) {
            ktg((Block32Slot02*)(d));
            jul((Block32Slot02*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Assigns through Block32Record08 with kth then juo, leaving d unchanged if d equals rList.
    /// </summary>
    internal static unsafe Block40Slot18* AssignBlock40Slot18(Block40Slot18* d, Block40Slot18* rList) {
        if (rList != d) {
            kth((Block32Record08*)(d));
            juo((Block32Record08*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded kti-then-jur sequence. It returns d.
    /// </summary>
    internal static unsafe Block40Slot17* AssignBlock40Slot17(Block40Slot17* d, Block40Slot17* rList) {
        if (rList != d) {
            kti((Block32Record07*)(d));
            jur((Block32Record07*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// For distinct pointers, calls ktj on d and then juu with rList.
    /// </summary>
    internal static unsafe Block40Slot54* AssignBlock40Slot54(Block40Slot54* d, Block40Slot54* rList) {
        if (rList != d) {
            ktj((NativeSlot18*)(d));
            juu((NativeSlot18*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// ktk is applied to d, then jux with the source, skipped on self-assignment.
    /// </summary>
    internal static unsafe Block40Slot56* AssignBlock40Slot56(Block40Slot56* d, Block40Slot56* rList) {
        if (rList != d) {
            ktk((NativeSlot20*)(d));
            jux((NativeSlot20*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign via ktl then jva on d viewed as NativeSlot14.
    /// </summary>
    internal static unsafe Block40Slot50* AssignBlock40Slot50(Block40Slot50* d, Block40Slot50* rList) {
        if (rList != d) {
            ktl((NativeSlot14*)(d));
            jva((NativeSlot14*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls ktm on d and jvd with rList when they differ, and returns d.
    /// </summary>
    internal static unsafe Block40Slot78* AssignBlock40Slot78(Block40Slot78* d, Block40Slot78* rList) {
        if (rList != d) {
            ktm((NativeSlot42*)(d));
            jvd((NativeSlot42*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded ktn-then-jvg assign through NativeSlot09.
    /// </summary>
    internal static unsafe Block40Slot45* AssignBlock40Slot45(Block40Slot45* d, Block40Slot45* rList) {
        if (rList != d) {
            ktn((NativeSlot09*)(d));
            jvg((NativeSlot09*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Distinct source and target get kto on d and then jvj with rList.
    /// </summary>
    internal static unsafe Block40Slot53* AssignBlock40Slot53(Block40Slot53* d, Block40Slot53* rList) {
        if (rList != d) {
            kto((NativeSlot17*)(d));
            jvj((NativeSlot17*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Runs ktp then jvm on d unless rList is d itself.
    /// </summary>
    internal static unsafe Block40Slot46* AssignBlock40Slot46(Block40Slot46* d, Block40Slot46* rList) {
        if (rList != d) {
            ktp((NativeSlot10*)(d));
            jvm((NativeSlot10*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign: ktq on the target, then jvp from the source. It returns d.
    /// </summary>
    internal static unsafe Block40Slot59* AssignBlock40Slot59(Block40Slot59* d, Block40Slot59* rList) {
        if (rList != d) {
            ktq((NativeSlot23*)(d));
            jvp((NativeSlot23*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// ktr on d followed by jvs with rList, guarded against equal pointers.
    /// </summary>
    internal static unsafe Block40Slot51* AssignBlock40Slot51(Block40Slot51* d, Block40Slot51* rList) {
        if (rList != d) {
            ktr((NativeSlot15*)(d));
            jvs((NativeSlot15*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls kts and then jvv on d viewed as NativeSlot16 when rList differs.
    /// </summary>
    internal static unsafe Block40Slot52* AssignBlock40Slot52(Block40Slot52* d, Block40Slot52* rList) {
        if (rList != d) {
            kts((NativeSlot16*)(d));
            jvv((NativeSlot16*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign via ktt then jvy, returning the target pointer.
    /// </summary>
    internal static unsafe Block40Slot27* AssignBlock40Slot27(Block40Slot27* d, Block40Slot27* rList) {
        if (rList != d) {
            ktt((Block32Record17*)(d));
            jvy((Block32Record17*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Self-assignment check, then ktu on d and jwb with rList.
    /// </summary>
    internal static unsafe Block40Slot33* AssignBlock40Slot33(Block40Slot33* d, Block40Slot33* rList) {
        if (rList != d) {
            ktu((Block32Record23*)(d));
            jwb((Block32Record23*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Assigns through Block32Record09 with ktv followed by jwe.
    /// </summary>
    internal static unsafe Block40Slot19* AssignBlock40Slot19(Block40Slot19* d, Block40Slot19* rList) {
        if (rList != d) {
            ktv((Block32Record09*)(d));
            jwe((Block32Record09*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// For distinct pointers, ktw runs on d and then jwh with the source.
    /// </summary>
    internal static unsafe NativeLayout40_03* AssignNativeLayout40_03(NativeLayout40_03* d, NativeLayout40_03* rList) {
        if (rList != d) {
            ktw((NativeBlock33*)(d));
            jwh((NativeBlock33*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded ktx-then-jwk sequence on d viewed as Block32Slot05.
    /// </summary>
    internal static unsafe NativeLayout40_37* AssignNativeLayout40_37(NativeLayout40_37* d, NativeLayout40_37* rList) {
        if (rList != d) {
            ktx((Block32Slot05*)(d));
            jwk((Block32Slot05*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls kty on d and jwn with rList unless both are the same, and returns d.
    /// </summary>
    internal static unsafe Block40Slot21* AssignBlock40Slot21(Block40Slot21* d, Block40Slot21* rList) {
        if (rList != d) {
            kty((Block32Record11*)(d));
            jwn((Block32Record11*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign: ktz on the target, then jwq from rList.
    /// </summary>
    internal static unsafe Block40Slot66* AssignBlock40Slot66(Block40Slot66* d, Block40Slot66* rList) {
        if (rList != d) {
            ktz((NativeSlot30*)(d));
            jwq((NativeSlot30*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// kua is applied to d, then jwt with rList, only for distinct pointers.
    /// </summary>
    internal static unsafe Block40Slot67* AssignBlock40Slot67(Block40Slot67* d, Block40Slot67* rList) {
        if (rList != d) {
            kua((NativeSlot31*)(d));
            jwt((NativeSlot31*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign through NativeBlock14 using kub then jww.
    /// </summary>
    internal static unsafe Block40Slot113* AssignBlock40Slot113(Block40Slot113* d, Block40Slot113* rList) {
        if (rList != d) {
            kub((NativeBlock14*)(d));
            jww((NativeBlock14*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls kuc on d and then jwz with the source when they differ.
    /// </summary>
    internal static unsafe NativeLayout40_28* AssignNativeLayout40_28(NativeLayout40_28* d, NativeLayout40_28* rList) {
        if (rList != d) {
            kuc((NativeBlock58*)(d));
            jwz((NativeBlock58*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Self-assignment guard, then kud on d and jxc with rList. It returns d.
    /// </summary>
    internal static unsafe NativeLayout40_25* AssignNativeLayout40_25(NativeLayout40_25* d, NativeLayout40_25* rList) {
        if (rList != d) {
            kud((NativeBlock55*)(d));
            jxc((NativeBlock55*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded kue-then-jxf assign through NativeBlock54.
    /// </summary>
    internal static unsafe NativeLayout40_24* AssignNativeLayout40_24(NativeLayout40_24* d, NativeLayout40_24* rList) {
        if (rList != d) {
            kue((NativeBlock54*)(d));
            jxf((NativeBlock54*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// kuf on the target followed by jxi from the source, skipped when equal.
    /// </summary>
    internal static unsafe NativeLayout40_22* AssignNativeLayout40_22(NativeLayout40_22* d, NativeLayout40_22* rList) {
        if (rList != d) {
            kuf((NativeBlock52*)(d));
            jxi((NativeBlock52*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Runs kug then jxl on d viewed as NativeBlock56 for a distinct rList.
    /// </summary>
    internal static unsafe NativeLayout40_26* AssignNativeLayout40_26(NativeLayout40_26* d, NativeLayout40_26* rList) {
        if (rList != d) {
            kug((NativeBlock56*)(d));
            jxl((NativeBlock56*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign via kuh then jxo, returning d.
    /// </summary>
    internal static unsafe Block40Slot16* AssignBlock40Slot16(Block40Slot16* d, Block40Slot16* rList) {
        if (rList != d) {
            kuh((Block32Record06*)(d));
            jxo((Block32Record06*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls kui on d and jxr with rList unless d equals rList.
    /// </summary>
    internal static unsafe NativeLayout40_10* AssignNativeLayout40_10(NativeLayout40_10* d, NativeLayout40_10* rList) {
        if (rList != d) {
            kui((NativeBlock40*)(d));
            jxr((NativeBlock40*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign: kuj on d, then jxu with the source.
    /// </summary>
    internal static unsafe Block40Slot128* AssignBlock40Slot128(Block40Slot128* d, Block40Slot128* rList) {
        if (rList != d) {
            kuj((NativeBlock29*)(d));
            jxu((NativeBlock29*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// kuk followed by jxx on d viewed as Block32Slot03, only when the pointers differ.
    /// </summary>
    internal static unsafe NativeLayout40_35* AssignNativeLayout40_35(NativeLayout40_35* d, NativeLayout40_35* rList) {
        if (rList != d) {
            kuk((Block32Slot03*)(d));
            jxx((Block32Slot03*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// For distinct pointers, calls kul on d and then jya with rList.
    /// </summary>
    internal static unsafe Block40Slot72* AssignBlock40Slot72(Block40Slot72* d, Block40Slot72* rList) {
        if (rList != d) {
            kul((NativeSlot36*)(d));
            jya((NativeSlot36*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign through NativeBlock49 using kum then jyd.
    /// </summary>
    internal static unsafe NativeLayout40_19* AssignNativeLayout40_19(NativeLayout40_19* d, NativeLayout40_19* rList) {
        if (rList != d) {
            kum((NativeBlock49*)(d));
            jyd((NativeBlock49*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// kun on the target and jyg from the source, skipped on self-assignment.
    /// </summary>
    internal static unsafe NativeLayout40_18* AssignNativeLayout40_18(NativeLayout40_18* d, NativeLayout40_18* rList) {
        if (rList != d) {
            kun((NativeBlock48*)(d));
            jyg((NativeBlock48*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded kup-then-jyl sequence on d viewed as NativeBlock06. It returns d.
    /// </summary>
    internal static unsafe Block40Slot105* AssignBlock40Slot105(Block40Slot105* d, Block40Slot105* rList) {
        if (rList != d) {
            kup((NativeBlock06*)(d));
            jyl((NativeBlock06*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Calls kuq on d and jyo with rList when they are different blocks.
    /// </summary>
    internal static unsafe Block40Slot71* AssignBlock40Slot71(Block40Slot71* d, Block40Slot71* rList) {
        if (rList != d) {
            kuq((NativeSlot35*)(d));
            jyo((NativeSlot35*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign using kqy on d and then lvk with rList.
    /// </summary>
    internal static unsafe Block40Slot39* AssignBlock40Slot39(Block40Slot39* d, Block40Slot39* rList) {
        if (rList != d) {
            kqy((NativeSlot03*)(d));
            lvk((NativeSlot03*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// For a distinct source, runs krl on d followed by lvx with rList.
    /// </summary>
    internal static unsafe Block40Slot42* AssignBlock40Slot42(Block40Slot42* d, Block40Slot42* rList) {
        if (rList != d) {
            krl((NativeSlot06*)(d));
            lvx((NativeSlot06*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded assign through Block32Record16: krn then lvy. It returns d.
    /// </summary>
    internal static unsafe Block40Slot26* AssignBlock40Slot26(Block40Slot26* d, Block40Slot26* rList) {
        if (rList != d) {
            krn((Block32Record16*)(d));
            lvy((Block32Record16*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// krq on d then lvz with the source, unless both pointers are equal.
    /// </summary>
    internal static unsafe NativeLayout40_16* AssignNativeLayout40_16(NativeLayout40_16* d, NativeLayout40_16* rList) {
        if (rList != d) {
            krq((NativeBlock46*)(d));
            lvz((NativeBlock46*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Self-assignment guard, then krs on d and lwa with rList.
    /// </summary>
    internal static unsafe Block40Slot32* AssignBlock40Slot32(Block40Slot32* d, Block40Slot32* rList) {
        if (rList != d) {
            krs((Block32Record22*)(d));
            lwa((Block32Record22*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Guarded ksa-then-lwc assign on d viewed as Block32Slot07, returning the target.
    /// </summary>
    internal static unsafe NativeLayout40_39* AssignNativeLayout40_39(NativeLayout40_39* d, NativeLayout40_39* rList) {
        if (rList != d) {
            ksa((Block32Slot07*)(d));
            lwc((Block32Slot07*)(d), rList);
        }
        return d;
    }

    /// <summary>
    /// Frees every BlockLinkPeak chunk reachable from the 8-byte head at the start of the holder,
    /// following each chunk's leading link. It deletes the 32-byte holder itself only when bit 0 of
    /// A_0 is set.
    /// </summary>
    internal static unsafe void* ReleaseBlockLinkPeakChain(bmh* d, uint A_0) {
        BlockLinkPeak* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (BlockLinkPeak*)t;
            do {
                // The successor is read before the current chunk is freed.
                p = (BlockLinkPeak*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Walks and frees the BlockLinkQuartz chain anchored in the holder's first 8 bytes. A zero
    /// head skips the walk, and bit 0 of A_0 controls deleting the holder.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_34Chain(NativeBlock32_34* d, uint A_0) {
        BlockLinkQuartz* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (BlockLinkQuartz*)t;
            do {
                p = (BlockLinkQuartz*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Same chain release for NativeBlock8_10 chunks: it frees each link in turn, then optionally
    /// deletes the 32-byte holder when A_0 is odd.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_10Chain(NativeBlock32_10* d, uint A_0) {
        NativeBlock8_10* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_10*)t;
            do {
                p = (NativeBlock8_10*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Releases a chain of NativeBlock8_9 chunks starting from the holder's head pointer. It
    /// returns d whether or not the holder was deleted.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_83Chain(NativeBlock32_83* d, uint A_0) {
        NativeBlock8_9* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_9*)t;
            do {
                p = (NativeBlock8_9*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_13 chain linked through each chunk's first 8 bytes, then deletes the
    /// holder only if bit 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_25Chain(NativeBlock32_25* d, uint A_0) {
        NativeBlock8_13* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_13*)t;
            do {
                p = (NativeBlock8_13*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Chain release for cbj chunks. An empty chain, with a zero head, frees nothing but may still
    /// delete the holder.
    /// </summary>
    internal static unsafe void* ReleaseCompactNodeChain(bmm* d, uint A_0) {
        cbj* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (cbj*)t;
            do {
                p = (cbj*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Walks the ud chain from the holder's head, freeing each chunk after saving its next link.
    /// Bit 0 of A_0 decides whether the holder is deleted too.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_66Chain(NativeBlock32_66* d, uint A_0) {
        ud* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (ud*)t;
            do {
                p = (ud*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_6 chain hanging off the holder and conditionally deletes the 32-byte
    /// holder when A_0 is odd.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock8_6Chain(bmo* d, uint A_0) {
        NativeBlock8_6* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_6*)t;
            do {
                p = (NativeBlock8_6*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Same release pattern over NativeBlock8_9 chunks for a NativeBlock32_55 holder. The next
    /// pointer is fetched before each free.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_55Chain(NativeBlock32_55* d, uint A_0) {
        NativeBlock8_9* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_9*)t;
            do {
                p = (NativeBlock8_9*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_8 chain from the holder's first 8 bytes, and deletes the holder only
    /// when bit 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_76Chain(NativeBlock32_76* d, uint A_0) {
        NativeBlock8_8* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_8*)t;
            do {
                p = (NativeBlock8_8*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Releases each BlockLinkVane chunk in link order, then optionally deletes the 32-byte holder.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_110Chain(NativeBlock32_110* d, uint A_0) {
        BlockLinkVane* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (BlockLinkVane*)t;
            do {
                p = (BlockLinkVane*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_11 chain owned by a NativeBlock32_12 holder. A zero head skips the
    /// loop.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_12Chain(NativeBlock32_12* d, uint A_0) {
        NativeBlock8_11* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_11*)t;
            do {
                p = (NativeBlock8_11*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Same NativeBlock8_11 chain release for a NativeBlock32_96 holder, with holder deletion gated
    /// on bit 0 of A_0.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_96Chain(NativeBlock32_96* d, uint A_0) {
        NativeBlock8_11* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_11*)t;
            do {
                p = (NativeBlock8_11*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Walks and frees NativeBlock8_11 chunks for a NativeBlock32_71 holder, returning the holder
    /// pointer either way.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_71Chain(NativeBlock32_71* d, uint A_0) {
        NativeBlock8_11* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_11*)t;
            do {
                p = (NativeBlock8_11*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the cbn chain from the holder's head link, saving each successor before freeing, then
    /// conditionally deletes the holder.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_107Chain(NativeBlock32_107* d, uint A_0) {
        cbn* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (cbn*)t;
            do {
                p = (cbn*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Chain release for cbm chunks. Only an odd A_0 deletes the 32-byte holder afterwards.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_27Chain(NativeBlock32_27* d, uint A_0) {
        cbm* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (cbm*)t;
            do {
                p = (cbm*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_9 chain of a NativeBlock32_70 holder, then deletes the holder if bit
    /// 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_70Chain(NativeBlock32_70* d, uint A_0) {
        NativeBlock8_9* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_9*)t;
            do {
                p = (NativeBlock8_9*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Same release over NativeBlock8_9 chunks for a NativeBlock32_97 holder. An empty chain skips
    /// straight to the deletion check.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_97Chain(NativeBlock32_97* d, uint A_0) {
        NativeBlock8_9* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_9*)t;
            do {
                p = (NativeBlock8_9*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees each NativeBlock8_1 chunk reachable from the holder, then deletes the 32-byte holder
    /// when A_0 is odd.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock8_1Chain(bmz* d, uint A_0) {
        NativeBlock8_1* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_1*)t;
            do {
                p = (NativeBlock8_1*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Releases the cbk chain linked through each chunk's leading 8 bytes, with holder deletion
    /// controlled by bit 0 of A_0.
    /// </summary>
    internal static unsafe void* ReleasePackedNodeChain(bna* d, uint A_0) {
        cbk* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (cbk*)t;
            do {
                p = (cbk*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_9 chain for a NativeBlock32_30 holder, reading each next link before
    /// its free.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_30Chain(NativeBlock32_30* d, uint A_0) {
        NativeBlock8_9* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_9*)t;
            do {
                p = (NativeBlock8_9*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Same NativeBlock8_9 chain release for a NativeBlock32_65 holder. It returns d regardless of
    /// A_0.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_65Chain(NativeBlock32_65* d, uint A_0) {
        NativeBlock8_9* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_9*)t;
            do {
                p = (NativeBlock8_9*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_11 chain of a NativeBlock32_125 holder, and deletes the holder only
    /// for odd A_0.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_125Chain(NativeBlock32_125* d, uint A_0) {
        NativeBlock8_11* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_11*)t;
            do {
                p = (NativeBlock8_11*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Walks and frees cbj chunks from a NativeBlock32_48 holder's head. A zero head frees nothing.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_48Chain(NativeBlock32_48* d, uint A_0) {
        cbj* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (cbj*)t;
            do {
                p = (cbj*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Releases the cbi chain and then, if bit 0 of A_0 is set, deletes the 32-byte holder.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_53Chain(NativeBlock32_53* d, uint A_0) {
        cbi* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (cbi*)t;
            do {
                p = (cbi*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_13 chain belonging to a NativeBlock32_93 holder, following each
    /// chunk's leading link.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_93Chain(NativeBlock32_93* d, uint A_0) {
        NativeBlock8_13* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_13*)t;
            do {
                p = (NativeBlock8_13*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Chain release over cbh chunks, with the holder itself deleted only when A_0 is odd.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_64Chain(NativeBlock32_64* d, uint A_0) {
        cbh* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (cbh*)t;
            do {
                p = (cbh*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees every BlockLinkGranite chunk from the holder's head, saving the successor before each
    /// free.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_61Chain(NativeBlock32_61* d, uint A_0) {
        BlockLinkGranite* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (BlockLinkGranite*)t;
            do {
                p = (BlockLinkGranite*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Releases the BlockLinkBasalt chain, then deletes the 32-byte holder if bit 0 of A_0 is set.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_95Chain(NativeBlock32_95* d, uint A_0) {
        BlockLinkBasalt* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (BlockLinkBasalt*)t;
            do {
                p = (BlockLinkBasalt*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_11 chain of a NativeBlock32_102 holder, and returns d whether or not
    /// the holder was deleted.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_102Chain(NativeBlock32_102* d, uint A_0) {
        NativeBlock8_11* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_11*)t;
            do {
                p = (NativeBlock8_11*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Walks and frees NativeBlock8_12 chunks from the holder's first 8 bytes, then conditionally
    /// deletes the holder.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock8_12Chain(bnl* d, uint A_0) {
        NativeBlock8_12* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_12*)t;
            do {
                p = (NativeBlock8_12*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Releases the NativeBlock8_7 chain. A zero head skips the walk, and odd A_0 deletes the
    /// holder.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock8_7Chain(bnm* d, uint A_0) {
        NativeBlock8_7* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_7*)t;
            do {
                p = (NativeBlock8_7*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees the NativeBlock8_9 chain of a NativeBlock32_62 holder, reading each next link before
    /// freeing its chunk.
    /// </summary>
    internal static unsafe void* ReleaseNativeBlock32_62Chain(NativeBlock32_62* d, uint A_0) {
        NativeBlock8_9* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (NativeBlock8_9*)t;
            do {
                p = (NativeBlock8_9*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }

    /// <summary>
    /// Frees every BlockLinkHummock chunk in the holder's chain and deletes the 32-byte holder only
    /// when bit 0 of A_0 is set, returning the holder pointer.
    /// </summary>
    internal static unsafe void* ReleaseBlockLinkHummockChain(bno* d, uint A_0) {
        BlockLinkHummock* e, p;
        ulong t;
        t = (ulong)(*(long*)d);
        if (t != 0) {
            e = (BlockLinkHummock*)t;
            do {
                p = (BlockLinkHummock*)(*(long*)e);
                free(e);
                e = p;
            } while (p != null);
        }
        if ((A_0 & 1) != 0) {
            delete(d, 32);
        }
        return d;
    }
}
