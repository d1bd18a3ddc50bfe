namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд редактирования
/// </summary>
public interface IEditElement
{
    /// <summary>
    /// The grid is passed untyped, so implementers cast it.
    /// </summary>
    void OnShowEditElementCommandExecuted(object grid);
    bool CanEditElementCommandExecute(object grid);
}
