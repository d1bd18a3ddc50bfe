namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд копирования и вставки для картинок и групп устройств
/// </summary>
public interface ICopyPasteDragElement
{
    /// <summary>
    /// Used for pictures and device groups. Paste needs a prior copy, so each Can method guards its
    /// action.
    /// </summary>
    void OnCopyDragElement();
    bool CanCopyDragElement();
    void OnPasteDragElement();
    bool CanPasteDragElement();
}
