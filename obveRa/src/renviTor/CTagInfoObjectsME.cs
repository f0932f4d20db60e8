/*
 * Owns a native tag-info object created in the constructor and hands its raw pointer to other code
 * through NativeITagInfoObjects. Dispose and the finalizer both reach native_clean_up, which
 * deletes the object through Module1.delete and nulls the field.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;


namespace renviTor
{
    public partial class CTagInfoObjectsME : IDisposable
    {
        unsafe amctools.CHtmlDocTagToLinkBuilder.ITagInfoObjects* m_pTagInfoObjectsImp;

        public CTagInfoObjectsME()
        {
            unsafe
            {
                m_pTagInfoObjectsImp = Module1.CTagInfoObjects();
            }

        }

        ~CTagInfoObjectsME()
        {
            Dispose(false);

        }

        void OnDispose()
        {
            native_clean_up();
        }

        void OnFinalize()
        {
            native_clean_up();
        }

        /// <summary>
        /// The pointer stays owned by this object. It is deleted when this object is disposed or
        /// finalized, after which this method returns null.
        /// </summary>
        public unsafe amctools.CHtmlDocTagToLinkBuilder.ITagInfoObjects* NativeITagInfoObjects()
        {
            return m_pTagInfoObjectsImp;
        }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                OnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Keeps the finalizer from running the cleanup a second time.
            GC.SuppressFinalize(this);
        }
    }

}

namespace renviTor
{
    public partial class CTagInfoObjectsME
    {
        unsafe void native_clean_up()
        {
            Module1.delete(m_pTagInfoObjectsImp);
            m_pTagInfoObjectsImp = null;
        }
    }
}
