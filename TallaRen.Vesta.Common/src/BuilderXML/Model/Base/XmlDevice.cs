/*
 * Base record for a device entry in the XML model. It has string identity fields, the device type
 * and a count of non-addressed devices, all marked with format 1. Each is marked format 1, so the
 * XmlFormatElement scan never flags them for a nonzero format. It also never looks at the enum or
 * int members at all.
 */
using System;
using TallaRen.Vesta.Common.Attribute;
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Common.BuilderXML.Model.Base
{
    public abstract class XmlDevice : XmlFormatElement
    {
        [Format(Format = 1u)]
        public string Id { get; set; }

        [Format(Format = 1u)]
        public string Serial { get; set; }

        [Format(Format = 1u)]
        public string Type { get; set; }

        [Format(Format = 1u)]
        public string Zone { get; set; }

        [Format(Format = 1u)]
        public string Signal { get; set; }

        [Format(Format = 1u)]
        public string TextForLoading { get; set; }

        [Format(Format = 1u)]
        public EDeviceType DeviceType { get; set; }

        [Format(Format = 1u)]
        public int CountNoAddressDevice { get; set; }

        /// <summary>
        /// Returns an empty string by default. Derived devices can override it to report a settings
        /// problem.
        /// </summary>
        public virtual string CheckSettings()
        {
            return string.Empty;
        }
    }
}
