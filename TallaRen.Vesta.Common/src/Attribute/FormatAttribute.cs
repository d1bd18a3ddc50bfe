/*
 * Carries a uint Format value, set as a named argument when the attribute is applied.
 */
using System;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Common.Attribute
{
    public class FormatAttribute : System.Attribute
    {
        public uint Format { get; set; }
    }
}
