/*
 * Reports the native SDK's major, minor and build numbers as static methods, each forwarding to a
 * Module1 call and returning an unsigned value.
 */
namespace obveRa
{
	using Microsoft.VisualC;
	using Std;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.Security;

	public static class CSDKVersionME
	{
		public static UInt32 VersionMajor()
		{
			return Module1.CSDKVersion_VersionMajor();
		}

		public static UInt32 VersionMinor()
		{
			return Module1.CSDKVersion_VersionMinor();
		}

		public static UInt32 BuildNumber()
		{
			return Module1.CSDKVersion_BuildNumber();
		}
	}
}
