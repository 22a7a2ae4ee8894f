// Stand-in for EmitMapper's ReflectionUtils (the EmitMapper library is not served by the package
// registry).
using System;
using System.Linq;
using System.Reflection;

namespace EmitMapper.Utils
{
    public static class ReflectionUtils
    {
        /// <summary>Returns the public instance fields and properties (not indexers) of a type.</summary>
        public static MemberInfo[] GetPublicFieldsAndProperties(Type type)
        {
            return type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m is FieldInfo || (m is PropertyInfo p && p.GetIndexParameters().Length == 0))
                .ToArray();
        }
    }
}
