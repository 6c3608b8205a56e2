using System;
using System.Reflection;

namespace BridaTix.Common
{
    /// <summary>
    /// Reads an enum member back from the code its StringValue attribute carries.
    /// </summary>
    public static class StringEnum
    {
        public static object Parse(Type type, string stringValue)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = (StringValueAttribute)Attribute.GetCustomAttribute(field, typeof(StringValueAttribute));
                if (attribute != null && attribute.Value == stringValue)
                {
                    return field.GetValue(null);
                }
            }
            throw new ArgumentException("No member of " + type.Name + " has the string value " + stringValue);
        }

        /// <summary>
        /// The code the member's StringValue attribute carries, or null.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            var attribute = (StringValueAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(StringValueAttribute));
            return attribute == null ? null : attribute.Value;
        }
    }
}
