/*
 * Declares a removal command contract: availability check, execute handler, and display string.
 */
namespace TallaRen.Vesta.Common.Interfaces.Commands;

public interface IRemoveElement
{
    bool CanRemoveElementViewCommandExecute();

    void OnShowRemoveElementCommandExecuted();

    string RemoveString { get; }
}
