// Marks the natives whose jobs come with later issues (see Pending.*.cs): they throw
// NotImplementedException until then.
using System;

namespace HeadLineNative
{
    internal static class Later
    {
        internal static Exception Job(string name) { return new NotImplementedException(name + " is not implemented yet"); }
    }
}
