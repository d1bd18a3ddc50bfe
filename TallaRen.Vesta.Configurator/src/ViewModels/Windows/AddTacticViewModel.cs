/*
 * Collects the name, tactic type and global tactic kind for a new tactic on one panel, and builds
 * the Tactic object when the add command runs. The command only creates the object and stores it
 * in the Tactic property; nothing here writes it through the repository manager. The command is
 * enabled only for a non-empty name, and also needs the repository's CheckFlagCount to pass when
 * the dialog is global and Flag is selected.
 */
using System.Windows.Input;

using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class AddTacticViewModel : ViewModelBase
{
    private readonly Panel _device;
    private readonly IRepositoryManager _manager;
    /// <summary>
    /// Set once in the constructor and read only by CanAddTactic to decide whether the flag count
    /// is consulted.
    /// </summary>
    private readonly bool _isGlobal;
    private string? _name;
    private ETacticType _type;
    private EGlobalTactic _globalTactic;

    public AddTacticViewModel(Panel device, IRepositoryManager manager, bool isGlobal)
    {
        _device = device;
        _manager = manager;
        _isGlobal = isGlobal;
    }

    /// <summary>
    /// Stays null until the add command executes; each execution replaces it with a new Tactic.
    /// </summary>
    public Tactic? Tactic { get; private set; }

    public string? Name
    {
        get => _name;
        set => SetValue(ref _name, value);
    }

    public ETacticType Type
    {
        get => _type;
        set => SetValue(ref _type, value);
    }

    public EGlobalTactic GlobalTactic
    {
        get => _globalTactic;
        set => SetValue(ref _globalTactic, value);
    }

    [NotNull]
    public ICommand AddTacticCommand => new DelegateCommand(OnAddTactic, CanAddTactic);

    private void OnAddTactic()
    {
        // The null-forgiving Name relies on CanAddTactic having required a non-empty name before
        // the command could run.
        Tactic = new Tactic
        {
            Name = Name!,
            ParentPanel = _device,
            Type = Type,
            GlobalTactic = GlobalTactic
        };
    }

    private bool CanAddTactic()
    {
        // Only a global flag system has to pass the repository's CheckFlagCount. In every case a
        // non-empty name is still required.
        if (_isGlobal && GlobalTactic is EGlobalTactic.Flag)
        {
            return !string.IsNullOrEmpty(Name)
                   && _manager.CheckFlagCount();
        }

        return !string.IsNullOrEmpty(Name);
    }
}
