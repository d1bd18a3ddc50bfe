/*
 * Copy, cut, paste and cancel-copy commands, each an execute method with a matching can-execute
 * check.
 */
namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд копирования и вставки
/// </summary>
public interface ICopyPasteElement
{

    /// <summary>
    /// The execute methods return nothing, so any result must show through the implementer's own
    /// state.
    /// </summary>
    void OnCopyElementCommandExecuted();
    bool CanCopyElementViewCommandExecute();
    void OnCutElementCommandExecuted();
    bool CanCutElementViewCommandExecute();
    void OnCancelCopyingElementCommandExecuted();
    bool CanCancelCopyingElementCommandExecute();
    void OnPasteElementCommandExecuted();
    bool CanPasteElementViewCommandExecute();
}
