/*
 * Keeps an editable copy of a tactic's name. Selecting a tactic loads its name, and ApplyCommand
 * writes the edited name back to the tactic.
 */
using TallaRen.Vesta.Vesta.DB.Entities;

using DevExpress.Mvvm;

using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class EditTacticSettingsViewModel : ViewModelBase
{
    private string name;
    private Tactic? selectedTactic;

    public string Name
    {
        get =>
            name;
        set =>
            SetValue(ref name, value);
    }

    public Tactic? SelectedTactic
    {
        get => selectedTactic;
        set
        {
            // Name is reloaded only when the selection actually changes.
            if (!SetValue(ref selectedTactic, value))
            {
                return;
            }

            OnTacticChanged(value);
        }
    }

    public ICommand ApplyCommand =>
        new DelegateCommand(Apply);

    private void OnTacticChanged(Tactic value)
    {
        Name = value.Name;
    }

    /// <summary>
    /// The tactic's name changes only here, not while Name is being edited.
    /// </summary>
    private void Apply()
    {
        SelectedTactic.Name = Name;
    }
}
