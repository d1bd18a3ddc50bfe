using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using System.Text;
using DevExpress.XtraEditors.DXErrorProvider;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities.Base;

/// <summary>
/// Common base of the stored elements: the Guid key, the validation results by property name,
/// highlighting, and a checksum of the element's own settings for comparing configurations.
/// </summary>
public abstract class Entity : IDXDataErrorInfo
{
    private static readonly HashSet<Entity> LightElements = new();
    private bool isLight;

    /// <summary>Keys the callers look up; each is present from the start so a lookup never throws.</summary>
    public static readonly string[] ErrorKeys = { "Name", "AddressString", "SerialNumber", "Code", "Action", "Address", "Ray.CountDetector" };

    [JsonIgnore]
    public Guid ElementGuid { get; set; }

    [NotMapped, JsonIgnore]
    public Dictionary<string, ErrorInfo> Errors { get; set; } = ErrorKeys.ToDictionary(key => key, _ => new ErrorInfo(string.Empty, ErrorType.None));

    [NotMapped, JsonIgnore]
    public bool IsLight
    {
        get => isLight;
        set
        {
            isLight = value;
            lock (LightElements)
            {
                if (value) LightElements.Add(this);
                else LightElements.Remove(this);
            }
        }
    }

    public static IEnumerable<Entity> GetLightElements()
    {
        lock (LightElements) return LightElements.ToList();
    }

    /// <summary>Sets one error; an empty text clears it.</summary>
    protected void SetError(string key, string? text, ErrorType type = ErrorType.Critical)
    {
        Errors[key] = string.IsNullOrEmpty(text) ? new ErrorInfo(string.Empty, ErrorType.None) : new ErrorInfo(text, type);
    }

    public void GetPropertyError(string propertyName, ErrorInfo info)
    {
        if (!Errors.TryGetValue(propertyName, out var error)) return;
        info.ErrorText = error.ErrorText;
        info.ErrorType = error.ErrorType;
    }

    public void GetError(ErrorInfo info)
    {
        var worst = Errors.Values.OrderByDescending(item => item.ErrorType).FirstOrDefault();
        if (worst == null) return;
        info.ErrorText = worst.ErrorText;
        info.ErrorType = worst.ErrorType;
    }

    /// <summary>
    /// CRC-32 of the element's own stored values (numbers, flags, enums, texts), leaving out the
    /// key and the links to other elements, so two copies of one setting give the same value.
    /// </summary>
    public uint GetCRC()
    {
        var text = new StringBuilder(GetType().Name);
        foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(p => p.Name))
        {
            if (property.Name == nameof(ElementGuid) || !property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0) continue;
            if (property.IsDefined(typeof(NotMappedAttribute), true) || property.IsDefined(typeof(JsonIgnoreAttribute), true)) continue;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (!(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))) continue;
            text.Append('|').Append(property.Name).Append('=').Append(property.GetValue(this));
        }
        return Crc32(Encoding.UTF8.GetBytes(text.ToString()));
    }

    private static uint Crc32(byte[] data)
    {
        var crc = 0xFFFFFFFFu;
        foreach (var b in data)
        {
            crc ^= b;
            for (var i = 0; i < 8; i++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
        }
        return ~crc;
    }
}
