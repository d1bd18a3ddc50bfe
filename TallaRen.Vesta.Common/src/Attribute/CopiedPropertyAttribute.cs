/*
 * A marker attribute with no data, which can be placed only on properties.
 */
using System;

namespace TallaRen.Vesta.Common.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CopiedPropertyAttribute : System.Attribute
    {
        public CopiedPropertyAttribute() { }
    }
}
