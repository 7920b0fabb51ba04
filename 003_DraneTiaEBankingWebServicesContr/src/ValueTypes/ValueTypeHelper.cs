using System;
using System.Reflection;

namespace DraneTia.Data.ValueTypes
{
    /// <summary>
    /// A value type here is a class that wraps one raw value: it is built from that value through a
    /// one-argument constructor and hands it back through its Value property.
    /// </summary>
    public static class ValueTypeHelper
    {
        /// <summary>
        /// True for a class with an instance property named Value, public or not. Strings,
        /// primitives and structs such as Nullable&lt;T&gt; are not value types in this sense.
        /// </summary>
        public static bool IsValueType(Type type)
        {
            return type.IsClass && type != typeof(string) &&
                   type.GetProperty("Value", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
        }
    }
}
