/*
 * Describes one button: its code, enable list, action and the elements it acts on.
 */
using System.Collections.Generic;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class XmlButton
{
    public string Code { get; set; }

    public List<string> Enable { get; set; }

    public string Action { get; set; }

    public string[] Elements { get; set; }
}
