/*
 * Holds two filter lists, each starting empty, so callers can add to them without a null check.
 */
using System.Collections.Generic;

namespace TallaRen.Vesta.Monitoring.Model;

internal sealed class Filter
{
    public List<string> VisibleNodes { get; set; } = new List<string>();
    public List<(string c1, string c2)> VisibleNodesForLoaded { get; set; } = new List<(string, string)>();
}
