using System;

namespace TallaRen.Vesta.Configurator.Annotations
{
    /// <summary>
    /// The value marked can be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
                    AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter |
                    AttributeTargets.ReturnValue)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }

    /// <summary>
    /// The value marked is never null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
                    AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter |
                    AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
