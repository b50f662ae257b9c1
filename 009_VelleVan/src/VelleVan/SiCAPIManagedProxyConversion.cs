using msclr.interop;

namespace VelleVan
{
	/// <summary>
	/// Conversions of the portal messages between their native and managed forms, used by the
	/// handlers through "using static".
	/// </summary>
	internal static unsafe class SiCAPIManagedProxyConversion
	{
		/// <summary>Copies a receive order message into another (the handler's own copy).</summary>
		internal static void convert(SiCRTMessageGUIPortalReceiveOrderLevel2* to, SiCRTMessageGUIPortalReceiveOrderLevel2* from)
		{
			*to = *from;
		}

		/// <summary>Takes the native order out of a message.</summary>
		internal static IxnoRexComReceiveOrder to_cli(IxnoRexComReceiveOrder* from)
		{
			return *from;
		}

		/// <summary>The managed form of a native order.</summary>
		internal static Consts.IxnoRexComReceiveOrder convert(IxnoRexComReceiveOrder from)
		{
			return (Consts.IxnoRexComReceiveOrder)from.ToManaged();
		}
	}
}
