/*
 * Relays native connection-status callbacks to a managed ConnectionStatusEventHandler. Handle
 * wraps the native info, invokes the delegate, and returns whatever ReturnValue the handler left
 * on the wrapper.
 */
using obveRa;
using System;

namespace obveRa
{
	public class CCxnStatusCrossDomainBridge : IDisposable
	{
                ConnectionStatusEventHandler m_UpdateHandlers;

                public CCxnStatusCrossDomainBridge(
                        ConnectionStatusEventHandler updateHandlers
                        )
                {
                        m_UpdateHandlers = updateHandlers;
                }

		private void ReleaseOnDispose()
		{
                        m_UpdateHandlers = null;
		}

		private void ReleaseOnFinalize()
		{
                        m_UpdateHandlers = null;
		}


                /// <summary>
                /// After Dispose the delegate is null, so a later Handle call throws
                /// NullReferenceException when it invokes it.
                /// </summary>
                unsafe public int Handle(daldatra.CConnectionStatusInfo* rInfo)
                {
                        CConnectionStatusInfoME ME = new CConnectionStatusInfoME(rInfo);

                        m_UpdateHandlers(ME);

                        // For example, if the handler sets ME.ReturnValue = 1, Handle returns 1.
                        // If the handler never sets it, Handle returns 0.
                        return ME.ReturnValue;
                }


		#region IDisposable Members

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
			)
		{
			if (disposing)
			{
				{
					m_UpdateHandlers = null;
				}
			}
			else
			{
				ReleaseOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
