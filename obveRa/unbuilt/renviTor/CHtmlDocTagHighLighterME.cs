/*
 * Declares a public class with only an empty parameterless constructor and no state or behaviour.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.VisualC;

namespace renviTor
{
    public class CHtmlDocTagHighLighterME
    {
        public CHtmlDocTagHighLighterME()
        {
        }
    }
}
