/*
 * Extension helpers for enum values. They split a flags value into its single-bit members, test a
 * value for any of several flags, and read display text and category from attributes on the enum
 * member by reflection. The attribute readers find the member by the value's ToString name. A
 * combined flags value such as "A, B", or an undefined number, therefore matches no member and
 * falls back to its own text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace TallaRen.Vesta.Common.Enums.Extension
{
    /// <summary>
    /// Класс с екстеншенами для перечислений
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Получает флаги перечисления
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static IEnumerable<TEnum> GetFlags<TEnum>(this TEnum enumValue) where TEnum : Enum
        {
            // Lazily yields each single-bit member that enumValue contains. Example: with members
            // 1, 2 and 4 and a composite 3, the value 5 yields 1 and 4. Zero and composite members
            // are never returned.
            return GetFlags<TEnum>().Where(ev => enumValue.HasFlag(ev));
        }

        /// <summary>
        /// Есть ли среди значений перечисления хотя бы одно из переданных
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="value"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static bool HasAnyFlag<TEnum>(this TEnum value, IEnumerable<TEnum> flags) where TEnum : Enum
        {
            // True if any item is fully contained in value. An empty list gives false, while a
            // zero-valued item always matches because HasFlag of zero is true.
            return flags.Any(item => value.HasFlag(item));
        }

        private static IEnumerable<TEnum> GetFlags<TEnum>() where TEnum : Enum
        {
            return Enum.GetValues(typeof(TEnum)).Cast<TEnum>().Where(v =>
            {
                long i = Convert.ToInt64(v);
                // Power-of-two test: i & (i - 1) clears the lowest set bit and leaves zero only
                // when exactly one bit is set, e.g. 4 & 3 = 0 but 6 & 5 = 4. The i != 0 check
                // drops zero, which would otherwise pass.
                return i != 0 && (i & (i - 1)) == 0;
            });
        }

        private static string LookupResource(IReflect resourceManagerProvider, string resourceKey)
        {
            // Looks for a public static string property named resourceKey with no index
            // parameters. If the property is missing or has no getter, the key itself is returned
            // as the text.
            PropertyInfo p = resourceManagerProvider.GetProperty(resourceKey, BindingFlags.Static | BindingFlags.Public, null, typeof(string), new Type[0], null);
            if (p == null)
            {
                return resourceKey;
            }
            if (p.GetMethod != null)
            {
                return (string)p.GetMethod.Invoke(null, null);
            }
            return resourceKey;
        }

        /// <summary>
        /// Получает отображаемое значение для перечисления
        /// </summary>
        /// <param name="current">Текущее значение перечисления</param>
        /// <returns></returns>
        public static string GetDisplayValue(this object current)
        {
            if (current == null)
            {
                return string.Empty;
            }
            string value = (current.ToString() ?? string.Empty);
            MemberInfo[] info = current.GetType().GetMember(value);
            if (info == null || info.Length == 0)
            {
                return (value);
            }
            // Only the first DisplayAttribute is used. With no ResourceType, its Name is returned
            // as it stands, possibly null; otherwise Name is used as a resource key. Without the
            // attribute, the member name is returned.
            object[] listAttr = info[0].GetCustomAttributes(typeof(DisplayAttribute), false);
            foreach (object attrs in listAttr)
            {
                if (attrs is DisplayAttribute display)
                {
                    if (display.ResourceType == null)
                    {
                        return display.Name;
                    }
                    return LookupResource(display.ResourceType, display.Name);
                }
            }
            return (value);
        }

        /// <summary>
        /// Получает отображаемое описание для перечисления
        /// </summary>
        /// <param name="current">Текущее значение перечисления</param>
        /// <returns></returns>
        public static string GetDisplayDescriptionValue(this object current)
        {
            if (current == null)
            {
                return string.Empty;
            }
            string value = (current.ToString() ?? string.Empty);
            MemberInfo[] info = current.GetType().GetMember(value);
            if (info == null || info.Length == 0)
            {
                return (value);
            }
            object[] listAttr = info[0].GetCustomAttributes(typeof(DisplayAttribute), false);
            foreach (object attrs in listAttr)
            {
                if (attrs is DisplayAttribute display)
                {
                    // A DisplayAttribute without a Description returns null, even when
                    // ResourceType is set, and never falls back to the member name. The resource
                    // lookup runs only when both ResourceType and Description are set.
                    if (display.ResourceType == null || display.Description == null)
                    {
                        return display.Description;
                    }
                    return LookupResource(display.ResourceType, display.Description);
                }
            }
            return (value);
        }

        /// <summary>
        /// Получает категорию для перечисления
        /// </summary>
        /// <param name="value">Текущее значение перечисления</param>
        /// <returns></returns>
        public static string GetCategory(this object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            MemberInfo[] info = value.GetType().GetMember(value.ToString() ?? string.Empty);
            if (info == null || info.Length == 0)
            {
                return string.Empty;
            }
            // Null input and a value with no matching member give an empty string, but a member
            // without CategoryAttribute gives null. Callers therefore see two different empty
            // results.
            if (info[0].GetCustomAttribute(typeof(CategoryAttribute), false) is not CategoryAttribute attr)
            {
                return null;
            }
            return attr.Category;
        }
    }
}
