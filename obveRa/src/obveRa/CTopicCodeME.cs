/*
 * Gives managed code a disposable handle on one native CTopicCode whose name and description come
 * back as UTF-8 and are turned into strings. The copy constructor and Clone each ask native code
 * for a separate copy, while the internal constructor adopts the pointer it is given. In every
 * case the wrapper deletes its own pointer in native_clean_up, which is reached from Dispose or
 * from the finalizer.
 */
using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    public unsafe partial class CTopicCodeME : ICloneable, IDisposable 
    {
        //Constructors and Destructor
        private CTopicCodeME() {}

        /// <summary>
        /// A null r throws NullReferenceException when its pointer is read.
        /// </summary>
        public CTopicCodeME(CTopicCodeME r)
        {
            m_pCTopicCode = INativeMethods.new_CTopicCode(r.m_pCTopicCode);
        }

        /// <summary>
        /// The wrapper takes over the given pointer and deletes it when disposed or finalized, so
        /// no other owner may delete it as well.
        /// </summary>
        internal CTopicCodeME(CTopicCode* pCTopicCode)
        {
            m_pCTopicCode = pCTopicCode;
        }

        public string TopicCodeName() { return CEncodingHelper.UTF8ToString(INativeMethods.TopicCodeName(m_pCTopicCode)); }

        public string TopicCodeDescription() { return CEncodingHelper.UTF8ToString(INativeMethods.TopicCodeDescription(m_pCTopicCode)); }

        private void native_clean_up()
        {
            INativeMethods.delete(m_pCTopicCode, 0);
            m_pCTopicCode = null;
        }
        //*****************************************
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                native_clean_up();
            }
            else
            {
                native_clean_up();
            }
        }

        //*****************************************
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //*****************************************
        ~CTopicCodeME()
        {
            Dispose(false);
        }

        //*****************************************
        public virtual object Clone()
        {
            // Each clone is a separate IDisposable that the caller owns and must dispose. Callers
            // receive object and have to cast it.
            return new CTopicCodeME(this);	
        }

        /// <summary>
        /// Released through native_clean_up on Dispose or finalization.
        /// </summary>
        private CTopicCode* m_pCTopicCode;

    }
}
