namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд сокрытия элемента в структурном дереве
/// </summary>
public interface IHideElement
{
    /// <summary>
    /// HideString is the command text and likely depends on IsHidden.
    /// </summary>
    string HideString { get; }
    bool IsHidden { get; set; }
    bool CanHideElementViewCommandExecute(object grid);
    void OnHideElementCommandExecuted(object grid);
}
