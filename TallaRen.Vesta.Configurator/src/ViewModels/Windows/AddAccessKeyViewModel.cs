/*
 * Builds a new access key from a code, a name, an action and the rays, groups, entries and exits
 * picked for that action, and puts the result in AccessKey. The code can be typed in, or read from
 * a panel found by the shared search service on a COM port. The add command only creates the
 * object and leaves it in AccessKey; it does not store it through the repository manager, which
 * only supplies the existing keys used for the default name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.Templates;
using TallaRen.Vesta.Vesta.DB;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using AccessKey = TallaRen.Vesta.Vesta.DB.Entities.AccessKey;
using LogicalElement = TallaRen.Vesta.Vesta.DB.Entities.LogicalElement;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

internal sealed class AddAccessKeyViewModel : ViewModelBase
{
	/// <summary>
	/// The port list is read once, when the view model is created, and is not refreshed later.
	/// </summary>
	public ObservableCollection<string> ComPorts { get; set; } = [..SerialPort.GetPortNames().ToList()];

	readonly IRepositoryManager manager;
	EAccessKeyAction action;
	ICommand addAccessKeyCommand;
	string code;
	string name;

	public AddAccessKeyViewModel(ObservableCollection<LogicalElement> rays, ObservableCollection<LogicalElement> groups,
								 ObservableCollection<LogicalElement> entries, ObservableCollection<LogicalElement> exits, ISearchService searchService, IRepositoryManager manager)
	{
		Rays = rays;
		Groups = groups;
		Entries = entries;
		Exits = exits;

		SelectedRays = [];
		SelectedGroups = [];
		SelectedEntries = [];
		SelectedExits = [];
		CloseCommand = new DelegateCommand(Close);
		SearchService = searchService;
		this.manager = manager;
	}


	public ISplashScreenService SplashScreenService => GetService<ISplashScreenService>();

	public ISearchService SearchService { get; }

	ICurrentWindowService CurrentWindowService => GetService<ICurrentWindowService>();

	public ObservableCollection<ReadPanel> Panels => SearchService.Panels;
	public ObservableCollection<AccessKey> AccessKeys => manager.AllAccessKeys;

	public ReadPanel? SelectedPanel { get; set; }

	public AccessKey AccessKey { get; private set; }

	public string Code
	{
		get => code;
		set => SetProperty(ref code, value);
	}

	public string Name
	{
		// Until a name is set, the name is worked out again on each read from the key count plus
		// one. For example, with 3 keys stored the default uses 4. Setting it back to null brings
		// the default back.
		get => name ?? AccessKeyCount;
		set => SetProperty(ref name, value);
	}

	string AccessKeyCount => string.Format(ResManager.AccessKeyCount, AccessKeys.Count + 1);

	public EAccessKeyAction Action
	{
		get => action;
		set
		{
			// SetProperty returns false when the value is unchanged, so picking the same action
			// again keeps the current selections.
			if (!SetProperty(ref action, value)) return;
			// ESwitchElement depends on Action, so the view has to be told that it changed too.
			RaisePropertyChanged(nameof(ESwitchElement));

			// The selection setters are public and can be given null, so each clear is
			// null-conditional.
			SelectedRays?.Clear();
			SelectedGroups?.Clear();
			SelectedEntries?.Clear();
			SelectedExits?.Clear();
		}
	}

	/// <summary>
	/// The element kind the view shows for the action: the one the key itself keeps for it.
	/// </summary>
	public ESwitchElement ESwitchElement => AccessKey.SwitchElementOf(Action);

	public ObservableCollection<LogicalElement> Rays { get; }
	public ObservableCollection<LogicalElement> Groups { get; }
	public ObservableCollection<LogicalElement> Entries { get; }
	public ObservableCollection<LogicalElement> Exits { get; }

	public List<object> SelectedRays { get; set; }
	public List<object> SelectedGroups { get; set; }
	public List<object> SelectedEntries { get; set; }
	public List<object> SelectedExits { get; set; }


	public ICommand AddAccessKeyCommand
	{
		// The command is built once and cached, so the view always binds to the same instance and
		// its can-execute check.
		[return: NotNull]
		get => addAccessKeyCommand ??= new DelegateCommand(OnAddAccessKeyCommandExecuted, CanAddAccessKeyCommandExecute);
	}

	public static ICommand CustomSortCommand => new DelegateCommand<NodeSortArgs>(CustomSortDeviceGrid.CustomSort);

	public ICommand CloseCommand { get; }

	public ICommand SearchDeviceCommand => new DelegateCommand(OnSearchDevice, () => !string.IsNullOrEmpty(SearchService.ComPort));

	public ICommand GetAccessKeyCommand => new DelegateCommand(GetAccessKey, () => SelectedPanel != null);

	/// <summary>
	/// An empty typed name still blocks the command, because the default name only replaces null.
	/// </summary>
	bool CanAddAccessKeyCommandExecute() => !string.IsNullOrEmpty(Code) && !string.IsNullOrEmpty(Name);


	void OnAddAccessKeyCommandExecuted()
	{
		AccessKey = new()
		{
			Code = Code,
			Action = Action,
			Name = Name,
			RaysLogicalElementsList = SelectedRays,
			GroupsLogicalElementsList = SelectedGroups,
			EntriesLogicalElementsList = SelectedEntries,
			ExitsLogicalElementsList = SelectedExits
		};
	}

	void OnSearchDevice() => SearchService.OnSearchDevice(false);

	void GetAccessKey()
	{
		// The command's can-execute check requires a selected panel, so the null-forgiving
		// operator holds when the command is invoked.
		var accessKey = SearchService.GetAccessKey(SelectedPanel!.SerialNumber, SplashScreenService);

		// A reply that is empty or made only of '0' characters is treated as a failed read.
		if (accessKey.All(s => s == '0') || string.IsNullOrEmpty(accessKey))
		{
			// Yes keeps the window open and leaves Code unchanged so the read can be tried again.
			// No closes the window. Any other result does nothing.
			switch (Ask.InfoYesNo(ResManager.Error, ResManager.AccessKeyReadingError))
			{
				case MessageBoxResult.Yes:
					return;
				
				case MessageBoxResult.No:
					Close();
					break;
			}
		}
		else
		{
			Code = accessKey;
		}
	}

	/// <summary>
	/// This is null-conditional so closing does nothing when no window service is registered.
	/// </summary>
	void Close() => CurrentWindowService?.Close();
	public void Cansel() => SearchService.Cancel();

	public void CloseMutex() => SearchService.CloseMutex();
}
