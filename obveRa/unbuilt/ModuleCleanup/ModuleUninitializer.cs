/*
 * Keeps a process-wide stack of cleanup callbacks and runs them when the application domain
 * unloads or the process exits. The static constructor creates the lock and then the single
 * instance, whose constructor hooks one handler to both DomainUnload and ProcessExit. AddHandler
 * prepares each delegate and pushes it under the shared lock. The unload handler walks the stack
 * under that same lock.
 */
using System.Collections;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

using System;
using System.Threading;

namespace ModuleCleanup
{
    internal class ModuleUninitializer : Stack
    {
        /// <summary>
        /// Guards the stack so registration and the unload walk never interleave; it is created
        /// before the instance, so it exists before any handler can be added.
        /// </summary>
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(@lock, ref lockTaken);
                // Prepares the delegate when it is registered, so it is ready to run inside the
                // constrained region at unload.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }

        [SecurityCritical, PrePrepareMethod]
        private void SingletonDomainUnload(Object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(@lock, ref lockTaken);
                // Stack enumeration starts at the top, so handlers run in reverse order of
                // registration; for example, pushing A then B runs B before A.
                foreach (EventHandler handler in this)
                    handler(source, arguments);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }
    }
} // namespace ModuleCleanup
