// Stand-in for the two Boo.Lang and UnityScript.Lang runtime helpers that the scripts call, written
// for this project from those calls; it is not their code (NuGet does not serve Boo.Lang).
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, char rhs) { return lhs + rhs; }

        public static object Coerce(object value, Type toType)
        {
            return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        // A Transform enumerates its direct children.
        public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

        // Writes a changed value type back into the collection; the scripts only pass references.
        public static void Update(IEnumerator e, object newValue) { }
    }
}
