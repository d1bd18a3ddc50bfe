/*
 * Holds a database type name and its connection string.
 */
namespace TallaRen.Vesta.Common.Settings;

public sealed class Database
{
    public string Type { get; set; }
    public string ConnectionStrings { get; set; }
}
