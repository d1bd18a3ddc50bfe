/*
 * Attaches an EDeviceGroup value and an integer priority to a code element; both are fixed in the
 * constructor.
 */
using System;
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Common.Attribute
{
    /// <summary>
    /// With no AttributeUsage, the defaults apply: any target is allowed, but only once per
    /// element.
    /// </summary>
    public sealed class DeviceGroupAttribute : System.Attribute
    {
        public DeviceGroupAttribute(EDeviceGroup group, int priority)
        {
            Group = group;
            Priority = priority;
        }

        public EDeviceGroup Group { get; }
        public int Priority { get; }
    }
}
