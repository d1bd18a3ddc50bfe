/*
 * Root settings object holding the database, the configuration list and flags, plus static helpers
 * that read the SQLite Data Source from a connection string. Types other than "SQLite" yield an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TallaRen.Vesta.Common.Settings;

public sealed class Option
{
    public Option()
    {
        Configurations = new List<Configuration>();
    }

    public Database Database { get; set; }
    public List<Configuration> Configurations { set; get; }
    public string LastUpdateVersion { get; set; }
    public bool LogAnalogValue { get; set; } = false;

    public static string GetConnectionStrings(Database database)
    {
        return database.Type == "SQLite" ? GetSqLiteConnection(database.ConnectionStrings) : string.Empty;
    }

    public static string GetDbName(Database database)
    {
        // Keeps the text after the last backslash, so Data Source=C:\db\app.db gives app.db, and a
        // path without a backslash is returned whole.
        return database.Type == "SQLite" ? GetSqLiteConnection(database.ConnectionStrings).Split(@"\").Last() : string.Empty;
    }

    public static string GetSqLiteConnection(string connectionStrings)
    {
        // Matches key=value pairs separated by ';'. Keys are compared exactly and
        // case-sensitively, and SingleOrDefault throws if Data Source appears twice.
        var regex = new Regex("([^=]*)=([^;]*)[;]?");
        return regex.Matches(connectionStrings).SingleOrDefault(item => string.Equals(item.Groups[1].Value, "Data Source", StringComparison.Ordinal))?.Groups[2].Value ?? string.Empty;
    }
}
