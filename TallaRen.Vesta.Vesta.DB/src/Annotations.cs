namespace TallaRen.Vesta.Vesta.DB
{
    /// <summary>Marks a value that is never null (documentation only, nothing checks it).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute { }

    /// <summary>Marks a value that may be null (documentation only).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter | AttributeTargets.ReturnValue)]
    public sealed class CanBeNullAttribute : Attribute { }

    /// <summary>Marks a value that may be null even where its type says otherwise (documentation only).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue)]
    public sealed class MaybeNullAttribute : Attribute { }
}

// Namespaces that callers import without using a type from them.
namespace TallaRen.Vesta.Vesta.DB.Attributes { internal static class NamespacePlaceholder { } }
namespace TallaRen.Vesta.Vesta.DB.Entities.Common { internal static class NamespacePlaceholder { } }
namespace TallaRen.Vesta.Vesta.DB.Entities.Tables.DeviceSettings { internal static class NamespacePlaceholder { } }
namespace TallaRen.Vesta.DB.Entities { internal static class NamespacePlaceholder { } }
