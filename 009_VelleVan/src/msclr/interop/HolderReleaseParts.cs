/*
 * The release methods of the marshalling holders whose other part stands in their own files: each
 * deletes the native copy the holder owns (toPtr), as ShortcutActionDataHolder does, and clears it.
 */
namespace msclr.interop
{
    internal partial class CountdownDataHandle
    {
        /// <summary>
        /// Reads toPtr into a local and deletes only when it is non-null, so a holder that never
        /// got a native copy passes through untouched.
        /// </summary>
        private unsafe void dodelete()
        {
            SiSMessageGUICountdownData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUICountdownData));
                // Clearing the field makes a second call find null and do nothing, instead of
                // handing the same pointer to Delete again.
                toPtr = null;
            }
        }
    }

    internal partial class CrystalLayerProgressBarHandle
    {
        /// <summary>
        /// The byte count passed with the pointer is sizeof one
        /// SiSMessageGUICrystalLayerProgressBarData, the type toPtr points to.
        /// </summary>
        private unsafe void dodelete()
        {
            SiSMessageGUICrystalLayerProgressBarData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUICrystalLayerProgressBarData));
                toPtr = null;
            }
        }
    }

    internal partial class FeatureHintHandle
    {
        /// <summary>
        /// Same check, delete and clear steps as the other release methods here; only the struct
        /// type and its size differ.
        /// </summary>
        private unsafe void dodelete()
        {
            SiSFeatureHintInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSFeatureHintInfo));
                toPtr = null;
            }
        }
    }

    internal partial class PortalCaseInfoInfoHandle
    {
        /// <summary>
        /// After the call toPtr is null, so the holder no longer points to any
        /// IxnoRexComCaseInfoInfo copy.
        /// </summary>
        private unsafe void dodelete()
        {
            IxnoRexComCaseInfoInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(IxnoRexComCaseInfoInfo));
                toPtr = null;
            }
        }
    }

    internal partial class PortalChatIconDataHandle
    {
        /// <summary>
        /// With toPtr null on entry, as after an earlier call, the method returns without calling
        /// Delete.
        /// </summary>
        private unsafe void dodelete()
        {
            SiSMessageGUIPortalChatIconData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUIPortalChatIconData));
                toPtr = null;
            }
        }
    }

    internal partial class SenderInfoHandle
    {
        /// <summary>
        /// Named Clean here, but it releases toPtr the same way: check, delete with the struct
        /// size, clear.
        /// </summary>
        private unsafe void Clean()
        {
            SiSMessageGUIBaseSenderInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUIBaseSenderInfo));
                // Nulling the field keeps later uses of toPtr from reaching the deleted
                // SiSMessageGUIBaseSenderInfo.
                toPtr = null;
            }
        }
    }

    internal partial class AddDeviceInfoResponseHandle
    {
        /// <summary>
        /// The field is cleared only inside the non-null branch, so a null field simply stays null.
        /// </summary>
        private unsafe void Clean()
        {
            SiSAddDeviceInfoResponse* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSAddDeviceInfoResponse));
                toPtr = null;
            }
        }
    }

    internal partial class CaiValueDataHandle
    {
        /// <summary>
        /// sizeof(SCAIValueData) is taken in this unsafe context and widened to ulong for the byte
        /// count.
        /// </summary>
        private unsafe void Clean()
        {
            SCAIValueData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SCAIValueData));
                toPtr = null;
            }
        }
    }

    internal partial class CamValueDataHandle
    {
        /// <summary>
        /// A second call has no further effect: the first deletes and nulls toPtr, the second sees
        /// null and skips both steps.
        /// </summary>
        private unsafe void Clean()
        {
            SiSCAMValueData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSCAMValueData));
                toPtr = null;
            }
        }
    }

    internal partial class MenuSelectedDataHandle
    {
        /// <summary>
        /// The pointer type and the sizeof operand must name the same struct, or the count given to
        /// Delete would not fit the copy.
        /// </summary>
        private unsafe void Clean()
        {
            SiSMessageWFAMenuSelectedData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageWFAMenuSelectedData));
                toPtr = null;
            }
        }
    }

    internal partial class ValueDataHandle
    {
        /// <summary>
        /// Only toPtr changes here; nothing else in the holder is touched.
        /// </summary>
        private unsafe void Clean()
        {
            SiSValueData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSValueData));
                toPtr = null;
            }
        }
    }

    internal partial class WorkIndicatorMsgMarshaler
    {
        /// <summary>
        /// Despite its name, _vFinalize is an ordinary private method, not a finalizer; it holds
        /// the same release steps.
        /// </summary>
        private unsafe void _vFinalize()
        {
            SWorkIndicatorMsgData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SWorkIndicatorMsgData));
                toPtr = null;
            }
        }
    }

    internal partial class MediaDataMarshaler
    {
        /// <summary>
        /// Deletes the SiSMessageGUIMediaData copy only while toPtr points to one, then leaves the
        /// field null.
        /// </summary>
        private unsafe void _vFinalize()
        {
            SiSMessageGUIMediaData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUIMediaData));
                toPtr = null;
            }
        }
    }

    internal partial class WfaMediaPlayerDataMarshaler
    {
        /// <summary>
        /// The size comes from sizeof(SiSMessageWFAMediaPlayerData), the type of toPtr.
        /// </summary>
        private unsafe void _vFinalize()
        {
            SiSMessageWFAMediaPlayerData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageWFAMediaPlayerData));
                toPtr = null;
            }
        }
    }

    internal partial class SystemInformationMarshaler
    {
        /// <summary>
        /// After this runs toPtr is null, whether or not it held a copy before.
        /// </summary>
        private unsafe void _vFinalize()
        {
            SiSSystemInformationManagerData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSSystemInformationManagerData));
                toPtr = null;
            }
        }
    }

    internal partial class DeviceTypeItemHolder
    {
        /// <summary>
        /// Reads toPtr, deletes the SiSDeviceTypeItem with its struct size when set, then nulls the
        /// field.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSDeviceTypeItem* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSDeviceTypeItem));
                toPtr = null;
            }
        }
    }

    internal partial class LegendDataHolder
    {
        /// <summary>
        /// A null toPtr, never set or already released, makes this return with no Delete call.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSMessageWFALegendData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageWFALegendData));
                toPtr = null;
            }
        }
    }

    internal partial class ParameterValueCompactInfoHolder
    {
        /// <summary>
        /// The byte count passed is the size of SiSParameterValueCompactInfo, the type of toPtr.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSParameterValueCompactInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSParameterValueCompactInfo));
                toPtr = null;
            }
        }
    }

    internal partial class PortalCommonContextDataHolder
    {
        /// <summary>
        /// The field is set to null in the same branch, right after its copy is deleted.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSMessageGUIPortalCommonContextData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUIPortalCommonContextData));
                toPtr = null;
            }
        }
    }

    internal partial class PrinterPixelSizeItemHolder
    {
        /// <summary>
        /// Releasing twice deletes once: the null written at the end makes the next check fail.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSPrinterPixelSizeItem* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSPrinterPixelSizeItem));
                toPtr = null;
            }
        }
    }

    internal partial class PrintingModeItemHolder
    {
        /// <summary>
        /// Type and size both name SiSPrintingModeItem; a change to one must be made to the other.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSPrintingModeItem* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSPrintingModeItem));
                toPtr = null;
            }
        }
    }

    internal partial class PortalComChatInfoHandle
    {
        /// <summary>
        /// Though its class is a Handle, this ReleaseNative matches the Holder ones in every step.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            IxnoRexComChatInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(IxnoRexComChatInfo));
                toPtr = null;
            }
        }
    }

    internal partial class PortalLogoutDataHandle
    {
        /// <summary>
        /// Nothing is deleted when toPtr is already null; otherwise the copy goes to Delete with
        /// its size.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSMessageGUIPortalLogoutData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUIPortalLogoutData));
                toPtr = null;
            }
        }
    }

    internal partial class PortalUserContextDataHandle
    {
        /// <summary>
        /// The field is read once into a local, and that local is what gets checked and passed to
        /// Delete.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSMessageGUIPortalUserContextData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUIPortalUserContextData));
                toPtr = null;
            }
        }
    }

    internal partial class RangeInfoHandle
    {
        /// <summary>
        /// Later calls see toPtr null and skip the delete.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSRangeInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSRangeInfo));
                toPtr = null;
            }
        }
    }

    internal partial class ReportGeneratorDataHandle
    {
        /// <summary>
        /// The size passed is sizeof(SiSMessageGUIReportGeneratorData), matching the pointer type
        /// of toPtr.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSMessageGUIReportGeneratorData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUIReportGeneratorData));
                toPtr = null;
            }
        }
    }

    internal partial class ServerStatusInfoHandle
    {
        /// <summary>
        /// With a copy present it is deleted and the field cleared; with none, the method does
        /// nothing.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSServerStatusInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSServerStatusInfo));
                toPtr = null;
            }
        }
    }

    internal partial class SystemActivityInfoHandle
    {
        /// <summary>
        /// toPtr is left null on every path out of this method.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSSystemActivityInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSSystemActivityInfo));
                toPtr = null;
            }
        }
    }

    internal partial class UIValueDataHandle
    {
        /// <summary>
        /// No path leaves toPtr pointing at the deleted SiSUIValueData.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSUIValueData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSUIValueData));
                toPtr = null;
            }
        }
    }

    internal partial class WindowAppearanceDataHandle
    {
        /// <summary>
        /// The copy is deleted once; calls after that find toPtr null and return.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            SiSMessageGUIWindowAppearanceData* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(SiSMessageGUIWindowAppearanceData));
                toPtr = null;
            }
        }
    }

    internal partial class ShadeInfoHandle
    {
        /// <summary>
        /// The IxnoRexComShadeInfo copy is deleted with its own size, then toPtr is set to null.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            IxnoRexComShadeInfo* native = toPtr;
            if (native != null)
            {
                NativeMethods.Delete(native, (ulong)sizeof(IxnoRexComShadeInfo));
                toPtr = null;
            }
        }
    }

}
