// Stand-in for the one call the scripts make into the Boo language runtime (Boo.Lang), which no
// registry serves: homing.cs joins two arrays with it.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static Array AddArrays(Type elementType, Array lhs, Array rhs)
        {
            var sum = Array.CreateInstance(elementType, lhs.Length + rhs.Length);
            Array.Copy(lhs, sum, lhs.Length);
            Array.Copy(rhs, 0, sum, lhs.Length, rhs.Length);
            return sum;
        }
    }
}
