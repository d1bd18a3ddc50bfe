namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Команды печати элемента
/// </summary>
public interface IPrintElement
{
    /// <summary>
    /// isBlack selects the print variant. Pass the same flag to both methods.
    /// </summary>
    void OnPrintExecuted(bool isBlack);
    bool CanPrintExecute(bool isBlack);
}
