// Stand-in for Unity's UnityScript runtime (UnityScript.Lang, Boo.Lang.Runtime): the helpers that
// scripts converted from UnityScript call.
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();
        // Writes a changed value-type element back during iteration; reference types need nothing.
        public static void Update(IEnumerator e, object newValue) { }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(float value) => (int)value;
        public static int parseInt(string value) => int.Parse(value);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
