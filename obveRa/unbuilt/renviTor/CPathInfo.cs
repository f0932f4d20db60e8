/*
 * Declares a public class with only an empty parameterless constructor and no state or behaviour.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.VisualC;
using Microsoft.Win32.SafeHandles;

namespace renviTor
{
    public class CPathInfo
    {
        public CPathInfo()
        {
        }
    }
}
