/// <summary>
/// Declares a class with no members, whose name the wrappers use when they call UTF8ToString on
/// native text.
/// </summary>
class CEncodingHelper
{
}
