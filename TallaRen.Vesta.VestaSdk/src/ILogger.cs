namespace TallaRen.Vesta.VestaSdk;

/// <summary>
/// Log sink handed to PanelSdk.Initialize/InitializeTCP by the programs.
/// </summary>
public interface ILogger
{
    void Debug(string message);

    void Info(string message);

    void Warn(string message);

    void Exception(Exception exception);
}
