/*
 * Command hooks for adding an element or a group element, each an execute method paired with a
 * can-execute check.
 */
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Common.Interfaces.Commands;

/// <summary>
/// Интерфейс для команд добавления
/// </summary>
public interface IAddElement 
{
    void OnShowAddElementCommandExecuted();
    bool CanAddElementViewCommandExecute();
}

public interface IAddGroupElement
{
    void OnShowAddGroupElementCommandExecuted();
    bool CanAddGroupElementCommandExecute();
    /// <summary>
    /// Only the group variant exposes a read-only Description.
    /// </summary>
    string Description { get; }
}
