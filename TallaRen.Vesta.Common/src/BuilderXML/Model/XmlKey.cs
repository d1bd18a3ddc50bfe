/*
 * Describes one key: its numeric id, key type, access value, action and target elements.
 */
using TallaRen.Vesta.Common.Enums;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class XmlKey
{
    public int Id { get; set; }

    public EKeyType Type { get; set; }

    public string Access { get; set; }

    public string Action { get; set; }

    public string[] Elements { get; set; }
}
