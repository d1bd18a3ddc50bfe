/*
 * Creates a new Description from an abbreviation and a notation entered in a dialog and puts it in
 * Description. Description stays null until the add command runs.
 */
using System.Windows.Input;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB.Entities;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class AddDescriptionWindowViewModel : ViewModelBase
{
	readonly Description parent;
	ICommand? addDescriptionCommand;
	string? abbreviation;
	string? notation;

	public AddDescriptionWindowViewModel(Description description)
	{
		parent = description;
	}

	public Description? Description { get; private set; }

	public string? Abbreviation
	{
		get => abbreviation;
		set => SetValue(ref abbreviation, value);
	}

	public string? Notation
	{
		get => notation;
		set => SetValue(ref notation, value);
	}

	[NotNull]
	public ICommand? AddDescriptionCommand =>
		addDescriptionCommand ??= new DelegateCommand(OnAddDescriptionCommandExecuted, CanAddDescriptionCommandExecute);

	/// <summary>
	/// Both fields must be filled before the add command can run.
	/// </summary>
	bool CanAddDescriptionCommandExecute() => !string.IsNullOrEmpty(Abbreviation) && !string.IsNullOrEmpty(Notation);

	/// <summary>
	/// The abbreviation is stored in upper case. When the given description has a ParentGuid, its
	/// own Parent becomes the parent, so the new entry is created as its sibling and not its child.
	/// </summary>
	void OnAddDescriptionCommandExecuted() =>
		Description = new()
		{
			Abbreviation = $"{Abbreviation!.ToUpper()}",
			Notation = Notation!,
			Parent = parent.ParentGuid is null ? parent : parent.Parent
		};
}
