// Stand-in for the framework's string and object helpers.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace YJC.Toolkit.Utility
{
    public static class StringUtil
    {
        /// <summary>
        /// True when every text has content.
        /// </summary>
        public static bool IsNotEmpty(params string[] values)
        {
            return values.All(value => !string.IsNullOrEmpty(value));
        }
    }

    public static class ObjectUtil
    {
        public static readonly CultureInfo SysCulture = CultureInfo.InvariantCulture;

        public static T Convert<T>(this object value)
        {
            return (T)value;
        }

        /// <summary>
        /// The value in type T; null and DBNull give T's default.
        /// </summary>
        public static T Value<T>(this object value)
        {
            return value == null || value is DBNull ? default(T) : (T)ConvertTo(value, typeof(T));
        }

        /// <summary>
        /// Text or another value turned into the type, as the forms and settings files give it.
        /// </summary>
        public static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            string text = value as string;
            if (text != null)
            {
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            }
            return System.Convert.ChangeType(value, type, SysCulture);
        }
    }
}
