/*
 * Declares a settings command contract pairing an execute handler with its availability check.
 */
namespace TallaRen.Vesta.Common.Interfaces.Commands;

public interface IShowSettings
{
    void OnShowSettings();

    bool CanShowSettings();
}
