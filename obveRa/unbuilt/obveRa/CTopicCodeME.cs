/*
 * Wraps a native topic-code pointer in a managed object that can be cloned and disposed, and
 * routes both explicit Dispose and the finalizer through one Dispose(bool) method.
 */
using System;

namespace obveRa
{
	public partial class CTopicCodeME : ICloneable, IDisposable
	{
		unsafe daldatra.CTopicCode* m_pCTopicCode = null;
		#region Constructors
		private CTopicCodeME()
		{
		}
		#endregion
		#region ICloneable Members

		public virtual object Clone()
		{
			return new CTopicCodeME(this);
		}
		#endregion
		#region IDisposable Members

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
			)
		{
			// Managed disposal and finalization each call their own release routine.
			if (disposing)
			{
				ReleaseOnDispose();
			}
			else
			{
				ReleaseOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after Dispose(true) keeps the finalizer from releasing the
			// object a second time.
			GC.SuppressFinalize(this);
		}

		~CTopicCodeME()
		{
			Dispose(false);
		}
		#endregion
	}
}
