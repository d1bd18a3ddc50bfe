/*
 * Records one opened configuration, with its name, paths and last-open time, for Json.NET
 * serialization.
 */
using System;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Common.Settings;

public sealed class Configuration
{
    public string Name { get; set; }
    public string FolderPath { get; set; }
    public string FullPath { get; set; }
    public DateTime LastOpen { get; set; }

    /// <summary>
    /// Derived from LastOpen and skipped in JSON, shown as day.month.year with 24-hour time.
    /// </summary>
    [JsonIgnore]
    public string LastOpenString => LastOpen.ToString("dd.MM.yy HH:mm:ss");
}
