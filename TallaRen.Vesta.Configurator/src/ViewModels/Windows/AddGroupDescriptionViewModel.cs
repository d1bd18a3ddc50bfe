/*
 * Holds a notation typed by the user and, once the add command runs, turns it into a new
 * Description that the caller reads from the Description property. The command is enabled only
 * while Notation is non-empty.
 */
using System.Windows.Input;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB.Entities;
using DevExpress.Mvvm;
 
namespace TallaRen.Vesta.Configurator.ViewModels.Windows;
 
internal sealed class AddGroupDescriptionViewModel : ViewModelBase
{
    private string notation;
 
    public string Notation
    {
        get => this.notation;
        set => this.SetValue(ref this.notation, value, nameof(Notation));
    }
 
    public Description Description { get; private set; }
 
    [NotNull]
    public ICommand AddDescriptionCommand =>
        new DelegateCommand(this.OnAddDescriptionCommandExecuted, this.CanAddDescriptionCommandExecute);
 
    private bool CanAddDescriptionCommandExecute() => !string.IsNullOrEmpty(this.Notation);
 
    private void OnAddDescriptionCommandExecuted()
    {
        // Description is replaced on each run and stays null until the command first executes.
        this.Description = new Description { Notation = this.Notation };
    }
}
