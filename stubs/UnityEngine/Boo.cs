// Stand-in for Unity's Boo runtime, not Unity itself: the unboxing that TakeRandom calls.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
