/*
 * Uses reflection to report which public properties of a configuration object hold values that the
 * requested format number does not support, so every model class inheriting it gets the check. A
 * property tagged with FormatAttribute is reported by its display name when its own format is
 * higher than the requested one and it holds a non-default value. List items are checked
 * recursively, and their names go into the same set.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Attribute;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Base;

public abstract class XmlFormatElement : IXmlFormatElement
{
    /// <summary>
    /// Получить коллекцию не поддерживаемых фоматом свойств со значениями
    /// </summary>
    /// <param name="format">Формат</param>
    /// <returns>HashSet не поддерживаемых фоматом свойств со значениями</returns>
    public HashSet<string> GetUncorrectFormat(uint format)
    {
        HashSet<string> errors = new HashSet<string>();
        // A format of 0 turns the check off and yields an empty set.
        if (format == 0)
            return errors;

        foreach (var pi in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            // Untagged properties are ignored. Only string, byte[], list and long types are
            // inspected, so int and enum properties never report.
            if (pi.GetCustomAttribute(typeof(FormatAttribute), false) is not FormatAttribute formattedProp)
                continue;

            if (pi.PropertyType == typeof(string))
            {
                var value = Convert.ToString(pi.GetValue(this));
                // A null or empty string counts as unset. A value equal to its DefaultValue text
                // is also skipped, so DefaultValue("0") with the value "0" does not report.
                if (formattedProp.Format > format && !string.IsNullOrEmpty(value))
                {
                    var defaultValueAttribute = pi.GetCustomAttribute(typeof(DefaultValueAttribute), false) as DefaultValueAttribute;
                    if (value != defaultValueAttribute?.Value?.ToString())
                        errors.Add(GetDisplayValue(pi));
                }
            }
            else if (pi.PropertyType.Name == typeof(byte[]).Name)
            {
                //Хотя на сервере и в UI оно типа byte[]
                var value = (byte[])pi.GetValue(this) ?? new List<byte>().ToArray();
                // Only the two bytes at the password index matter. With index 0, the array {0, 5}
                // reports because byte 1 is nonzero, while a null or one-byte array never reports.
                if (formattedProp.Format > format && value.Length > GetIndexPassword() + 1 && (value[GetIndexPassword()] != 0 || value[GetIndexPassword() + 1] != 0))
                    errors.Add(ResManager.PasswordConfig);
            }
            else if (pi.PropertyType.Name == typeof(List<>).Name && pi.GetValue(this) is IList list)
            {
                if (formattedProp.Format > format && list.Count != 0)
                    errors.Add(GetDisplayValue(pi));

                // Items are checked even when the list itself is allowed, and the shared set
                // merges duplicate names coming from several items.
                foreach (var item in list)
                {
                    if (item is IXmlFormatElement xmlFormatItem)
                        xmlFormatItem.GetUncorrectFormat(format).ForEach(i => errors.Add(i));
                }
            }
            else if (pi.PropertyType == typeof(long))
            {
                // Any value other than zero means the setting is used.
                long value = Convert.ToInt64(pi.GetValue(this));
                if (formattedProp.Format > format && value != 0)
                {
                    errors.Add(GetDisplayValue(pi));
                }
            }
        }

        return errors;
    }

    /// <summary>
    /// Получить индекс пароля. Можно будет переопределить в дочерних классах, например, для CMMS16
    /// </summary>
    protected virtual int GetIndexPassword()
    {
        // Overrides move the two-byte password window that is checked on byte arrays.
        return 0;
    }

    private static string GetDisplayValue(MemberInfo pi)
    {
        // The DisplayAttribute name is preferred, resolved through its resource type when one is
        // set. Otherwise the property's own text (type and name) is used.
        if (pi.GetCustomAttribute(typeof(DisplayAttribute), false) is DisplayAttribute displayName)
            return displayName.ResourceType == null ? displayName.Name : LookupResource(displayName.ResourceType, displayName.Name);

        return pi.ToString();
    }

    private static string LookupResource(IReflect resourceManagerProvider, string resourceKey)
    {
        var property = resourceManagerProvider.GetProperty(resourceKey, BindingFlags.Public | BindingFlags.Static, null, typeof(string), Type.EmptyTypes, null);
        // The key itself is returned when no public static string property of that name exists, or
        // when that property has no getter.
        if (property == null)
            return resourceKey; // сломанный атрибут
        if (property.GetMethod != null)
            return (string)property.GetMethod.Invoke(null, null)!;
        return resourceKey;
    }
}
