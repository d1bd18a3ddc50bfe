/*
 * Scans an element's public properties by reflection to find settings that the requested file
 * format cannot hold. For each property marked with FormatAttribute, the check depends on its
 * type: strings, byte arrays, lists and longs each get their own test. Elements inside a list are
 * checked too when they implement IXmlFormatElement. Each finding becomes a readable name, taken
 * from the property's DisplayAttribute, a resource lookup or the member text, and collected into a
 * set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Extensions;

namespace TallaRen.Vesta.Common.BuilderXML.Model.Base
{
    public abstract class XmlFormatElement : IXmlFormatElement
    {
        public HashSet<string> GetUncorrectFormat(uint format)
        {
            var errors = new HashSet<string>();
            // Format 0 turns the check off and returns an empty set.
            if (format == 0) return errors;
            foreach (var prop in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Only attributes declared directly on the property count, because inherit is
                // false. Properties of any other type, such as int, bool or enum, fall through
                // every branch and are never reported.
                if (prop.GetCustomAttribute(typeof(FormatAttribute), false) is FormatAttribute attrFormat)
                {
                    if (prop.PropertyType == typeof(string))
                    {
                        var argVal = Convert.ToString(prop.GetValue(this));
                        // A string is flagged only when its required format is above the target
                        // and it is non-empty. For example, Format 3, a target of 2 and the value
                        // "abc" is flagged unless a DefaultValueAttribute equals "abc". With no
                        // such attribute, the comparison is against null, so any non-empty value
                        // is flagged.
                        if (attrFormat.Format > format && !string.IsNullOrEmpty(argVal))
                        {
                            if (argVal !=
                                (prop.GetCustomAttribute(typeof(DefaultValueAttribute), false) as DefaultValueAttribute)?.Value?.ToString()
                                )
                                errors.Add(GetDisplayValue(prop));
                        }
                    }
                    else if (prop.PropertyType.Name == typeof(byte[]).Name)
                    {
                        // A null array becomes empty, which is too short to be flagged.
                        var argVal = (byte[])prop.GetValue(this) ?? new List<byte>().ToArray();

                        int startIndex = GetIndexPassword();
                        int length = 2;

                        // Only the two bytes at startIndex and startIndex+1 are tested. For
                        // example, with index 0, the bytes [0, 5] are flagged and [0, 0] are not.
                        // An array shorter than index+2 is skipped.
                        if (attrFormat.Format > format && argVal.Length >= startIndex + length && (argVal[startIndex] != 0 || argVal[startIndex + length-1] != 0))
                            errors.Add(ResManager.PasswordConfig);
                    }
                    else if (prop.PropertyType.Name == typeof(List<>).Name)
                    {
                        var argVal = prop.GetValue(this) as System.Collections.IList;
                        if (argVal == null) continue;
                        // A non-empty list is reported as a whole, and its items are still scanned
                        // whether or not it was reported. The set keeps repeated messages from the
                        // items only once.
                        if (attrFormat.Format > format && argVal.Count > 0) errors.Add(GetDisplayValue(prop));
                        foreach (var item in argVal)
                        {
                            var uXml = item as IXmlFormatElement;
                            if (uXml == null) continue;
                            uXml.GetUncorrectFormat(format).ForEachM(i => { errors.Add(i); });
                        }
                    }
                    else if (prop.PropertyType == typeof(long))
                    {
                        // Any value other than zero means the setting is used.
                        var argVal = Convert.ToInt64(prop.GetValue(this));
                        if (attrFormat.Format > format && argVal != 0) errors.Add(GetDisplayValue(prop));
                    }
                }
            }

            return errors;
        }

        /// <summary>
        /// The offset of the two password bytes is zero here, and derived elements can override it
        /// to move them.
        /// </summary>
        protected virtual int GetIndexPassword() => 0;

        /// <summary>
        /// Turns a property into the name shown in an error. A Display name is used as it is unless
        /// ResourceType is set, in which case the name is looked up as a resource key. Without a
        /// Display attribute, the member's ToString text is used.
        /// </summary>
        private static string GetDisplayValue(MemberInfo pi)
        {
            if (pi.GetCustomAttribute(typeof(DisplayAttribute), false) is DisplayAttribute displayAttr)
            {
                if (displayAttr.ResourceType == null)
                    return displayAttr.Name;
                return LookupResource(displayAttr.ResourceType, displayAttr.Name);
            }

            return pi.ToString();
        }

        private static string LookupResource(IReflect resourceManagerProvider, string resourceKey)
        {
            // Looks for a public static string property named by the key that takes no parameters.
            PropertyInfo prop = resourceManagerProvider.GetProperty(
                resourceKey,
                BindingFlags.Static | BindingFlags.Public,
                null,
                typeof(string),
                Type.EmptyTypes,
                null);
            // When no such property exists, the key itself is returned, so the error shows the raw
            // key.
            if (prop == null)
                return resourceKey;
            if (prop.GetMethod != null)
                return (string)prop.GetMethod.Invoke(null, null);
            return resourceKey;
        }
    }
}
