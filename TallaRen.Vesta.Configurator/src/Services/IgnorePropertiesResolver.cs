using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// JSON contract that leaves out the named properties (used to copy settings between elements).
/// </summary>
public sealed class IgnorePropertiesResolver : DefaultContractResolver
{
    private readonly HashSet<string> ignoreProperties;

    public IgnorePropertiesResolver(IEnumerable<string> propertiesToIgnore)
    {
        ignoreProperties = new HashSet<string>(propertiesToIgnore);
    }

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        var property = base.CreateProperty(member, memberSerialization);
        if (ignoreProperties.Contains(property.PropertyName))
            property.ShouldSerialize = _ => false;
        return property;
    }
}
