namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд начала работы с клавиатурой элемента
/// </summary>
public interface IEditKeyboardElement
{
    /// <summary>
    /// This is the per-element form of IEditKeyboard.
    /// </summary>
    void OnEditKeyboardElement();
    bool CanEditKeyboardElement();
}
