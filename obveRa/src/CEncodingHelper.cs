/// <summary>
/// Copies the bytes of a native string into managed memory, either decoding them as UTF-8 into a
/// string or returning them raw; both paths return an empty result for an empty native string
/// before touching its data pointer.
/// </summary>
internal class CEncodingHelper {
    public static unsafe string UTF8ToString( Std.NativeString* rValue )
    {
        byte[] rgbyString;
        int nLenOfByteArray;



        if( Module1.IsNativeStringEmpty( rValue ) )
        {
            return "";
        }

        sbyte* sptrValue = Module1.NativeStringData( rValue );
        // The buffer is sized by byte length, not character count: two characters where one takes
        // two UTF-8 bytes copy three bytes.
        nLenOfByteArray = (int)Module1.NativeStringByteLength( rValue );
        rgbyString  = new byte[ nLenOfByteArray ];

        System.Runtime.InteropServices.Marshal.Copy( (System.IntPtr)sptrValue, rgbyString, 0, nLenOfByteArray );
        return System.Text.Encoding.UTF8.GetString( rgbyString );
    }

    public static unsafe string UTF8ToString( System.IntPtr rValue )
    {
        // The handle must hold the address of a live NativeString.
        return UTF8ToString( (Std.NativeString*)rValue );
    }

    public static unsafe byte[] UTF8ToByteArray( Std.NativeString* rValue )
    {
        byte[] rgbyString          = null;
        int    nLenOfByteArray     = 0;



        if( Module1.IsNativeStringEmpty( rValue ) )
            return new byte[0];

        sbyte* sptrValue = Module1.NativeStringData( rValue );
        nLenOfByteArray       = (int)Module1.NativeStringByteLength( rValue );
        rgbyString            = new byte[ nLenOfByteArray ];

        System.Runtime.InteropServices.Marshal.Copy( (System.IntPtr)sptrValue, rgbyString, 0, nLenOfByteArray );
        return rgbyString;
    }

}
