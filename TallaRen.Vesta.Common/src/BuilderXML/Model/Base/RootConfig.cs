/*
 * Holds the settings common to every root configuration: format, serial, type, panel id and the
 * two RS connection checks. All are kept as strings and tagged with a Format attribute.
 */
using TallaRen.Vesta.Common.Attribute;

namespace TallaRen.Vesta.Common.BuilderXML.Model.Base
{
    public abstract class RootConfig : XmlFormatElement
    {
        [Format(Format = 1)]
        public string Format { get; set; }

        [Format(Format = 1)]
        public string Serial { get; set; }

        [Format(Format = 1)]
        public string Type { get; set; }

        [Format(Format = 1)]
        public string PanelId { get; set; }

        [Format(Format = 1)]
        public string CheckConnectRs1 { get; set; }

        [Format(Format = 1)]
        public string CheckConnectRs2 { get; set; }
    }
}
