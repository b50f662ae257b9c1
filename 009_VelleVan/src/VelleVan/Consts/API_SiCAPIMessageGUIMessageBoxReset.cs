#region using
using System;
using System.Collections.Generic;
using System.Diagnostics;
using msclr.interop;
#endregion

namespace VelleVan.Consts
{
	/// <summary>
	/// Datacontainer class to hand over all necessary information for a SiSMessageBoxResetInfo.
	/// </summary>
	[Serializable]
    public class SiSMessageBoxResetInfo : SiSItemInfoBase
    {
		#region fields
		public List<string> m_idList;
		#endregion fields

		/// <summary>
		/// This method overrides the standard Object.ToString() method. This implementation returns
		/// the name of the type. This is used in debugging and error reporting.
		/// </summary>
		/// <returns>a string that is the name of the type.</returns>
		public override string ToString()
		{
			return String.Format("SiSMessageBoxResetInfo");
		}
	}
}

namespace VelleVan
{
	/// <summary>
	/// This class encapsulates the APIMessage for a message box reset.
	/// </summary>
	public class SiCAPIMessageGUIMessageBoxReset : SiCAPIMessageHandler<VelleVan.Consts.SiSMessageBoxResetInfo>
	{
		#region Common stuff
		protected override unsafe System.Delegate CreateProxy()
		{
			return new MsgProxy(proxy);
		}

		public unsafe delegate void MsgProxy(SiCRTMessageGUIMessageBoxReset* rMessage);
		/// <summary>
		/// we don't promise the thread in which the callbacks run.
		/// </summary>
		protected virtual unsafe void proxy(SiCRTMessageGUIMessageBoxReset* rMessage)
		{
			try
			{
				NativeMethods.AssignMessageBoxResetMessage((SiCRTMessageGUIMessageBoxReset*)m_pMessage, rMessage);
				VelleVan.Consts.SiSMessageBoxResetInfo rMarshaledType = new VelleVan.Consts.SiSMessageBoxResetInfo();
				rMarshaledType = NativeMethods.MarshalMessageBoxResetData(NativeMethods.GetMessageBoxResetDataPointer(NativeMethods.GetMessageBoxResetMessageData(rMessage)));
                raise_MessageArrived(rMarshaledType);
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex);
				OnError(ex);
			}

		}
		#endregion Common stuff
	}
}

namespace msclr.interop
{
    #region Native generated types
    internal unsafe class MessageBoxResetHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed and unmanaged objects
                //
                try
                {
                    dodelete();
                }
                finally // call finally, to ensure that parent is disposed too
                {
                    context.Dispose();

                }
            }
            else
            {
                // free only unmanaged objects
                dodelete();
            }
        }


        private void dodelete()
        {
            if (toPtr != null)
            {
                NativeMethods.DestructMessageBoxResetInfo(toPtr);
                NativeMethods.delete((void*)toPtr, 64ul);
                toPtr = null;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private readonly marshal_context context;
        private SiSMessageBoxResetInfo* toPtr; 
    }

    #endregion
}
