/*
 * Zone record whose Id and Name strings XmlFormatElement checks at format 1.
 */
using TallaRen.Vesta.Common.Attribute;

namespace TallaRen.Vesta.Common.BuilderXML.Model.Base
{
    public class XmlZone : XmlFormatElement
    {
        [Format(Format = 1u)] 
        public string Id { get; set; }

        [Format(Format = 1u)] 
        public string Name { get; set; }
    }
}
