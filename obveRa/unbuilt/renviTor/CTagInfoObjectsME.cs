/*
 * Creates a native tag-info-objects instance through MethodTableFixups when constructed and keeps
 * its pointer. NativeITagInfoObjects returns that same pointer to native-facing callers on every
 * call. Dispose(true) runs native_dispose, while the finalizer path with false runs
 * native_finalize.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.VisualC;
using bellero;

namespace renviTor
{
    public partial class CTagInfoObjectsME : IDisposable
    {
        private unsafe CHtmlDocTagToLinkBuilder.ITagInfoObjects* m_pTagInfoObjectsImp;

        public unsafe CTagInfoObjectsME()
        {
            this.m_pTagInfoObjectsImp = MethodTableFixups.CHtmlDocTagToLinkBuilder_CreateTagInfoObjects();
        }

        public unsafe CHtmlDocTagToLinkBuilder.ITagInfoObjects* NativeITagInfoObjects()
        {
            return this.m_pTagInfoObjectsImp;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.native_dispose();
            }
            else
            {
                this.native_finalize();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running native_finalize after native_dispose has already
            // run.
            GC.SuppressFinalize(this);
        }
    }
}
