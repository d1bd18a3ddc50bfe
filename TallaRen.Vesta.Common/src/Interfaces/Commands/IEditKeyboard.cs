namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд начала работы с клавиатурой
/// </summary>
public interface IEditKeyboard
{
    /// <summary>
    /// The Can method guards the start of keyboard editing.
    /// </summary>
    void EditKeyboard();
    bool CanEditKeyboard();
}
