/*
 * Exposes the major version, minor version and build number as unsigned integers, each read
 * directly from its own MethodTableFixups call with no caching or conversion.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.VisualC;
using Microsoft.Win32.SafeHandles;

namespace obveRa
{
    public static class CSDKVersionME
    {
        public static uint VersionMajor()
        {
            return MethodTableFixups.CSDKVersion_VersionMajor();
        }
        public static uint VersionMinor()
        {
            return MethodTableFixups.CSDKVersion_VersionMinor();
        }
        public static uint BuildNumber()
        {
            return MethodTableFixups.CSDKVersion_BuildNumber();
        }
    }
}
