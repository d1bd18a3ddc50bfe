namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Команды получения версии прибора
/// </summary>
public interface IGetVersion
{
    /// <summary>
    /// Queries the connected device for its version. CanGetVersion guards the call.
    /// </summary>
    void GetVersion();
    bool CanGetVersion();
}
