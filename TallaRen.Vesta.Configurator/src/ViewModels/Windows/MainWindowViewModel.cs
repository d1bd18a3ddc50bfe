/*
 * Acts as the main window's view model: it holds one view model per configuration section, maps
 * each to a user control created on first use, and swaps the shown control when a navigation
 * command runs. ChangeCurrentViewModel saves the outgoing section's layout and refreshes the
 * incoming one, and the CurrentViewModel setter then picks the control and the status counters to
 * show. The window's initialize, load, ribbon-load and closing commands hand over the nav bar and
 * ribbon controls, and restore or store the layout, theme and user settings. File commands save
 * the EF Core context and restart or copy the project through the database change service. Import
 * and export go through the configuration service with undo recording blocked, and other commands
 * open dialogs, report windows and helper executables.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.Ribbon;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TallaRen.Vesta.Configurator.Properties;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.ViewModels.UserControls;
using TallaRen.Vesta.Vesta.DB.Context;
using TallaRen.Vesta.Configurator.Views.UserControls;
using Microsoft.Extensions.Options;
using TallaRen.Vesta.Common.Settings;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using TallaRen.Vesta.Vesta.DB;
using System.Collections.Generic;
using System;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Templates;
using TallaRen.Vesta.Common.Interfaces.View;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Monitoring.Views.Window;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Configurator.Views.Reports;
using TallaRen.Vesta.Configurator.ViewModels.Reports;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Views.Window;
using System.Diagnostics;
using System.Collections.Specialized;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

/// <summary>
/// Implements ISupportLogicalLayout by allowing serialization and offering no lookup view models;
/// the layout is written in OnWindowClosing and read in OnWindowInitialized through the layout
/// serialization service.
/// </summary>
public sealed class MainWindowViewModel : ViewModelBase, ISupportLogicalLayout
{
    private readonly AccessKeysGridViewModel accessKeysGridViewModel;
    private readonly IConfigurationService configurationService;
    private readonly Database database;
    /// <summary>
    /// The EF Core context; its ChangeTracker decides whether closing the window asks to save, and
    /// the file and import/export commands commit its pending changes before they run.
    /// </summary>
    private readonly VestaDb db;
    private readonly FormationDescriptionUserControlViewModel descriptionViewModel;
    private readonly EntriesGridTreeUserControlViewModel entriesViewModel;
    private readonly ExitsGridTreeUserControlViewModel exitsViewModel;
    private readonly ExportConfigurationViewModel exportConfiguration;
    private readonly FormationFloorUserControlViewModel floorViewModel;
    private readonly GeneralUserControlViewModel generalViewModel;
    private readonly GroupTreeUserControlViewModel groupViewModel;
    private readonly ImportConfigurationViewModel importConfiguration;
    private readonly KeyboardGridUserControlViewModel keyboardViewModel;
    private readonly RayGridTreeUserControlViewModel rayViewModel;
    private readonly ReadConfigurationDeviceViewModel readConfiguration;
    private readonly TacticsUserControlViewModel tacticsViewModel;
    private readonly FormationTextForLoadingUserControlViewModel textForLoadingViewModel;
    private readonly WriteConfigurationDeviceViewModel writeConfiguration;
    private readonly ScriptGridViewModel scriptGridViewModel;
    private readonly IDatabaseChangeService databaseChangeService;
    private readonly IRepositoryManager repositoryManager;
    private readonly ISearchService searchService;
    private UserControl? currentUserControl;
    /// <summary>
    /// Holds null, despite its type, until the first navigation command runs. Members that read it
    /// with ?. cope with that, but import, export, undo execution and RestoreControl dereference it
    /// directly, so a section must be showing first.
    /// </summary>
    private ElementNavBarViewModel currentViewModel = null!;
    /// <summary>
    /// Bound to the nav bar selection; OnWindowLoaded skips its default selection when this already
    /// holds an item.
    /// </summary>
    private NavBarItem? selectedNavBar;
    private ThemeViewModel? selectedTheme;
    private ICollectionView themes = null!;
    /// <summary>
    /// Set only in OnWindowLoaded. SwitchToSystems reads it without a null check, so the window
    /// must have loaded first; the touch-memory handler tolerates null.
    /// </summary>
    private NavBarControl navBarControl = null!;
    /// <summary>
    /// Set by OnRibbonControlLoaded; SimplifyRibbon toggles it, so the ribbon must have loaded
    /// before that command runs.
    /// </summary>
    private RibbonControl ribbonControl = null!;
    /// <summary>
    /// Each section view model maps to a Lazy control, so a control is built only when its section
    /// is first shown. ChangeCurrentViewModel reads IsValueCreated to tell a first show, and
    /// RestoreControl can replace an entry with a new Lazy.
    /// </summary>
    private Dictionary<ElementNavBarViewModel, Lazy<UserControl>> userModels = null!;

    /// <summary>
    /// Each flag marks one counter in the status area; IsVisibleCounter is true when any of them is
    /// set.
    /// </summary>
    private bool isVisibleDeviceCount;
    private bool isVisibleTacticCount;
    private bool isVisibleLinkCount;

    public MainWindowViewModel(VestaDb db,
        IConfigurationService configurationService,
        IDialogService dialogService,
        IOptions<Database> options,
        FormationDescriptionUserControlViewModel descriptionViewModel,
        EntriesGridTreeUserControlViewModel entriesViewModel,
        ExitsGridTreeUserControlViewModel exitsViewModel,
        FormationFloorUserControlViewModel floorViewModel,
        GroupTreeUserControlViewModel groupViewModel,
        KeyboardGridUserControlViewModel keyboardViewModel,
        RayGridTreeUserControlViewModel rayViewModel,
        TacticsUserControlViewModel tacticsViewModel,
        FormationTextForLoadingUserControlViewModel textForLoadingViewModel,
        WriteConfigurationDeviceViewModel writeConfiguration,
        ReadConfigurationDeviceViewModel readConfiguration,
        GeneralUserControlViewModel generalViewModel,
        ExportConfigurationViewModel exportConfiguration,
        ImportConfigurationViewModel importConfiguration,
        GlobalTacticsUserControlViewModel globalTacticsViewModel,
        AccessKeysGridViewModel accessKeysGridViewModel,
        DeviceGridTreeUserControlViewModel deviceViewModel,
        IDatabaseChangeService databaseChangeService,
        IRepositoryManager repositoryManager,
        ISearchService searchService,
        ScriptGridViewModel scriptGridViewModel)
    {
        this.db = db;
        this.configurationService = configurationService;
        this.DialogService = dialogService;
        // Only the options value is kept; Title reads the database name from it and SaveAs passes
        // it to SaveInNewDb.
        this.database = options.Value;
        this.descriptionViewModel = descriptionViewModel;
        this.entriesViewModel = entriesViewModel;
        this.exitsViewModel = exitsViewModel;
        this.floorViewModel = floorViewModel;
        this.groupViewModel = groupViewModel;
        this.keyboardViewModel = keyboardViewModel;
        this.rayViewModel = rayViewModel;
        this.tacticsViewModel = tacticsViewModel;
        this.textForLoadingViewModel = textForLoadingViewModel;
        this.writeConfiguration = writeConfiguration;
        this.readConfiguration = readConfiguration;
        this.generalViewModel = generalViewModel;
        this.exportConfiguration = exportConfiguration;
        this.importConfiguration = importConfiguration;
        GlobalTacticsViewModel = globalTacticsViewModel;
        this.accessKeysGridViewModel = accessKeysGridViewModel;
        DeviceViewModel = deviceViewModel;
        this.databaseChangeService = databaseChangeService;
        this.repositoryManager = repositoryManager;
        this.searchService = searchService;
        this.scriptGridViewModel = scriptGridViewModel;

        // Changes to the rays can change the global-partition part of GlobalTacticCount, so the
        // counter and its text are raised again here.
        rayViewModel.UpdatePartition += () =>
        {
            RaisePropertiesChanged(nameof(GlobalTacticCount), nameof(GlobalTacticProgressString));
        };

        // Adding or removing a system changes the flag part of GlobalTacticCount, so
        // TacticsCollectionChanged raises the counter and its text again.
        globalTacticsViewModel.Tactics.CollectionChanged += TacticsCollectionChanged;

        keyboardViewModel.KeyboardViewModel.TouchMemory += () =>
        {
            // Selects the last item of the first nav group and runs its command, as a click on it
            // would. Before OnWindowLoaded has stored the nav bar, ?. leaves the selection null
            // and nothing runs; an empty first group would make Last throw.
            SelectedNavBar = (NavBarItem?)navBarControl?.Groups[0].Items.Last();
            SelectedNavBar?.Command.Execute(null);
        };

        // Must run in the constructor, because the CurrentViewModel setter and
        // ChangeCurrentViewModel index userModels, which stays null until this runs.
        BuildDictionary();
    }

    public NavBarItem? SelectedNavBar
    {
        get => selectedNavBar;
        set => SetValue(ref selectedNavBar, value);
    }

    /// <summary>
    /// Локальная УВПС.
    /// </summary>
    public DeviceGridTreeUserControlViewModel DeviceViewModel { get; }

    /// <summary>
    /// Системы.
    /// </summary>
    public GlobalTacticsUserControlViewModel GlobalTacticsViewModel { get; }

    public IDialogService DialogService { get; }

    [NotNull]
    public ICollectionView Themes
    {
        get
        {
            // Each read builds a new view over the four listed themes, each wrapped in a
            // ThemeViewModel, and groups it by category. A value stored through the setter is
            // therefore replaced by a fresh view on the next read.
            themes = CollectionViewSource.GetDefaultView(DevExpress.Xpf.Core.Theme.Themes
                .Where(theme => theme.Name is "Office2019Colorful" or "Office2019DarkGray" or "Win11Dark" or "Win11Light")
                .Select(t => new ThemeViewModel(t))
                .ToArray());

            // The group path runs through the ThemeViewModel's Theme property to the DevExpress
            // theme's Category, so themes of one category appear together.
            themes.GroupDescriptions.Add(new PropertyGroupDescription("Theme.Category"));
            return themes;
        }
        set => SetValue(ref themes, value);
    }

    public ThemeViewModel? SelectedTheme
    {
        get => selectedTheme;
        set => SetValue(ref selectedTheme, value);
    }

    /// <summary>
    /// Counts flag systems plus top-level logical elements whose ray is a global partition. The
    /// progress string shows this count against a fixed limit of 32, so with 5 flag systems and 2
    /// global partitions it shows 7 of 32.
    /// </summary>
    public int GlobalTacticCount => GlobalTacticsViewModel.Tactics.Count(item => item.GlobalTactic == EGlobalTactic.Flag) +
                                    repositoryManager.AllLogicalElements.Count(item => item.Parent == null &&
                                                                                       item.Ray?.ERayType == ERayType.GlobalPartition);
#nullable disable

    [NotNull]
    public string GlobalTacticProgressString => string.Format(ResManager.ProgressBarText, GlobalTacticCount, 32);

#nullable restore

    public ElementNavBarViewModel CurrentViewModel
    {
        get => currentViewModel;
        set
        {
            // When the same section is set again, SetValue returns false, so the control is not
            // reloaded or refreshed and the counter flags keep their values.
            if (!SetValue(ref currentViewModel, value))
            {
                return;
            }

            // Reading Value builds the section's control on first use, with the section as
            // DataContext; later reads return the same control. Refresh runs on every switch, but
            // only for controls that implement IElementNavBarUserControl.
            CurrentUserControl = userModels[CurrentViewModel].Value;
            (CurrentUserControl as IElementNavBarUserControl)?.Refresh();

            // For the rays section this gives device false, tactic true and link false, so
            // IsVisibleCounter is true; for the systems section tactic and link are both true; for
            // the general section all three are false and the counter hides.
            IsVisibleDeviceCount = CurrentViewModel == DeviceViewModel;
            IsVisibleTacticCount = CurrentViewModel == GlobalTacticsViewModel || CurrentViewModel == rayViewModel;
            IsVisibleLinkCount = CurrentViewModel == GlobalTacticsViewModel;
        }
    }

    public UserControl? CurrentUserControl
    {
        get => currentUserControl;
        set => SetValue(ref currentUserControl, value);
    }

    [NotNull]
    public string Title
    {
        get
        {
            // Joins the "Configurator" application resource, the executing assembly's version and
            // the database name from the options; FindResource throws if the resource key is
            // missing.
            var version = Assembly.GetExecutingAssembly().GetName().Version;

            return $"{Application.Current.FindResource("Configurator")} - {version} {Option.GetDbName(database)}";
        }
    }

    public bool IsVisibleDeviceCount
    {
        get => isVisibleDeviceCount;
        set
        {
            // IsVisibleCounter is raised only when this flag actually changed; the link and tactic
            // flags below follow the same rule.
            if (SetValue(ref isVisibleDeviceCount, value))
            {
                RaisePropertyChanged(nameof(IsVisibleCounter));
            }
        }
    }

    public bool IsVisibleLinkCount
    {
        get => isVisibleLinkCount;
        set
        {
            if (SetValue(ref isVisibleLinkCount, value))
            {
                RaisePropertyChanged(nameof(IsVisibleCounter));
            }
        }
    }

    public bool IsVisibleTacticCount
    {
        get => isVisibleTacticCount;
        set
        {
            if (SetValue(ref isVisibleTacticCount, value))
            {
                RaisePropertyChanged(nameof(IsVisibleCounter));
            }
        }
    }

    public bool IsVisibleCounter => IsVisibleDeviceCount || IsVisibleTacticCount || IsVisibleLinkCount;

    /// <summary>
    /// Resolved through the DevExpress service container on each read; the closing and initialize
    /// handlers use ! on it, so the window must register a layout serialization service.
    /// </summary>
    private ILayoutSerializationService? LayoutSerializationService => this.GetService<ILayoutSerializationService>();
    public bool CanSerialize => true;
    public IDocumentManagerService? DocumentManagerService => this.GetService<IDocumentManagerService>();
    [CanBeNull]
    public IEnumerable<object>? LookupViewModels => null;

    private void BuildDictionary()
    {
        // Every section the navigation commands pass to ChangeCurrentViewModel needs an entry
        // here, or the indexer throws KeyNotFoundException; each factory sets the section view
        // model as the new control's DataContext.
        userModels = new Dictionary<ElementNavBarViewModel, Lazy<UserControl>>
        {
            //Локальная УВПС
            [DeviceViewModel] = new(() => new DeviceGridTreeUserControl { DataContext = DeviceViewModel }),
            //Описание приборной
            [descriptionViewModel] = new(() => new FormationDescriptionUserControl { DataContext = descriptionViewModel }),
            //Этажи приборной
            [floorViewModel] = new(() => new FormationFloorUserControl { DataContext = floorViewModel }),
            //Текст для загрузки
            [textForLoadingViewModel] = new(() => new FormationTextForLoadingUserControl { DataContext = textForLoadingViewModel }),
            //Входы
            [entriesViewModel] = new(() => new EntriesGridTreeUserControl { DataContext = entriesViewModel }),
            //Выходы
            [exitsViewModel] = new(() => new ExitsGridTreeUserControl { DataContext = exitsViewModel }),
            //Шлейфы
            [rayViewModel] = new(() => new RayGridTreeUserControl { DataContext = rayViewModel }),
            //Группы
            [groupViewModel] = new(() => new GroupTreeUserControl { DataContext = groupViewModel }),
            //Тактики
            [tacticsViewModel] = new(() => new TacticsUserControl { DataContext = tacticsViewModel }),
            //Кнопки и индикаторы
            [keyboardViewModel] = new(() => new KeyboardGridUserControl { DataContext = keyboardViewModel }),
            //Основные
            [generalViewModel] = new(() => new GeneralUserControl { DataContext = generalViewModel }),
            //Системы
            [GlobalTacticsViewModel] = new(() => new GlobalTacticsUserControl { DataContext = GlobalTacticsViewModel }),
            //Ключи доступа
            [accessKeysGridViewModel] = new(() => new AccessKeysGridUserControl { DataContext = accessKeysGridViewModel }),
            //Скрипты
            [scriptGridViewModel] = new(() => new ScriptGridUserControl { DataContext = scriptGridViewModel })
        };
    }


    private void ChangeCurrentViewModel([NotNull] ElementNavBarViewModel element)
    {
        // Saves the outgoing section's layout and reloads the incoming section's collection before
        // the switch. Both also happen when the same section is chosen again, though the setter
        // then changes nothing.
        CurrentViewModel?.SaveLayout();
        element.RefreshCollection();
        // Read before CurrentViewModel is set, because the setter reads Value and so creates the
        // control; read afterwards it would always be true and OnWindowLoaded would never run.
        var isCreate = userModels[element].IsValueCreated;
        CurrentViewModel = element;
        // OnWindowLoaded runs once per section, on the first show of its control. RestoreControl
        // reads Value of the replacing Lazy at once, so a restored control does not trigger it on
        // later visits.
        if (!isCreate)
        {
            element.OnWindowLoaded();
        }
    }

    private void TacticsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        RaisePropertiesChanged(nameof(GlobalTacticCount), nameof(GlobalTacticProgressString));
    }

    #region SwitchToSystemsCommand


    /// <summary>
    /// Переключение между системами.
    /// </summary>
    [NotNull]
    public ICommand SwitchToSystemsCommand => switchToSystemsCommand ?? (switchToSystemsCommand = new DelegateCommand(OnSwitchToSystemsCommandExecuted));
    private ICommand? switchToSystemsCommand;

    private void OnSwitchToSystemsCommandExecuted()
    {
        // Selects the second item of the first nav group and runs its command. The cast requires
        // that item to be a NavBarItem, and navBarControl requires OnWindowLoaded to have run.
        SelectedNavBar = (NavBarItem)navBarControl.Groups[0].Items[1];
        SelectedNavBar.Command.Execute(null);
    }

    #endregion

    #region SimplifyRibbonCommand


    [NotNull]
    public ICommand SimplifyRibbonCommand => simplifyRibbonCommand ?? (simplifyRibbonCommand = new DelegateCommand(OnSimplifyRibbonCommandExecuted));
    private ICommand? simplifyRibbonCommand;

    private void OnSimplifyRibbonCommandExecuted()
    {
        // Flips the ribbon between simplified and full layout on each run.
        ribbonControl.IsSimplified = !ribbonControl.IsSimplified;
    }

    #endregion

    #region ShowGeneralCommand

    [NotNull]
    public ICommand ShowGeneralCommand => showGeneralCommand ?? (showGeneralCommand = new DelegateCommand(OnShowGeneralCommandExecuted));
    private ICommand? showGeneralCommand;

    private void OnShowGeneralCommandExecuted()
    {
        ChangeCurrentViewModel(generalViewModel);
    }

    #endregion

    #region ShowDevicesCommand

    [NotNull]
    public ICommand ShowDevicesCommand => showDevicesCommand ?? (showDevicesCommand = new DelegateCommand(OnShowDevicesCommandExecuted));
    private ICommand? showDevicesCommand;

    private void OnShowDevicesCommandExecuted()
    {
        ChangeCurrentViewModel(DeviceViewModel);
    }

    #endregion

    #region ShowRaysCommand


    [NotNull]
    public ICommand ShowRaysCommand => showRaysCommand ?? (showRaysCommand = new DelegateCommand(OnShowRaysCommandExecuted));
    private ICommand? showRaysCommand;

    private void OnShowRaysCommandExecuted()
    {
        ChangeCurrentViewModel(rayViewModel);
    }

    #endregion

    #region ShowGroupsCommand

    
    [NotNull]
    public ICommand ShowGroupsCommand => showGroupsCommand ?? (showGroupsCommand = new DelegateCommand(OnShowGroupsCommandExecuted));
    private ICommand? showGroupsCommand;

    private void OnShowGroupsCommandExecuted()
    {
        ChangeCurrentViewModel(groupViewModel);
    }

    #endregion

    #region ShowTacticsCommand

    [NotNull]
    public ICommand ShowTacticsCommand => showTacticsCommand ?? (showTacticsCommand = new DelegateCommand(OnShowTacticsCommandExecuted));
    private ICommand? showTacticsCommand;

    private void OnShowTacticsCommandExecuted()
    {
        ChangeCurrentViewModel(tacticsViewModel);
    }

    #endregion

    #region ShowGlobalTacticsCommand

    [NotNull]
    public ICommand ShowGlobalTacticsCommand => showGlobalTacticsCommand ?? (showGlobalTacticsCommand = new DelegateCommand(OnShowGlobalTacticsCommandExecuted));
    private ICommand? showGlobalTacticsCommand;

    private void OnShowGlobalTacticsCommandExecuted()
    {
        ChangeCurrentViewModel(GlobalTacticsViewModel);
    }

    #endregion

    #region ShowEntryCommand


    [NotNull]
    public ICommand ShowEntryCommand => showEntryCommand ?? (showEntryCommand = new DelegateCommand(OnShowEntryCommandExecuted));
    private ICommand? showEntryCommand;

    private void OnShowEntryCommandExecuted()
    {
        ChangeCurrentViewModel(entriesViewModel);
    }

    #endregion

    #region ShowExitsCommand

    [NotNull]
    public ICommand ShowExitsCommand => showExitsCommand ?? (showExitsCommand = new DelegateCommand(OnShowExitsCommandExecuted));
    private ICommand? showExitsCommand;

    private void OnShowExitsCommandExecuted()
    {
        ChangeCurrentViewModel(exitsViewModel);
    }

    #endregion

    #region ShowDisplayUnitsCommand

    [NotNull]
    public ICommand ShowDisplayUnitsCommand => showDisplayUnitsCommand ?? (showDisplayUnitsCommand = new DelegateCommand(OnShowDisplayUnitsCommandExecuted));
    private ICommand? showDisplayUnitsCommand;

    private void OnShowDisplayUnitsCommandExecuted()
    {
        ChangeCurrentViewModel(keyboardViewModel);
    }

    #endregion

    #region ShowFormationDescriptionCommand


    [NotNull]
    public ICommand ShowFormationDescriptionCommand => showFormationDescriptionCommand ?? (showFormationDescriptionCommand = new DelegateCommand(OnShowFormationDescriptionCommand));
    private ICommand? showFormationDescriptionCommand;

    private void OnShowFormationDescriptionCommand()
    {
        ChangeCurrentViewModel(descriptionViewModel);
    }

    #endregion

    #region ShowFormationFloorsCommand


    [NotNull]
    public ICommand ShowFormationFloorsCommand => showFormationFloorsCommand ?? (showFormationFloorsCommand = new DelegateCommand(OnShowFormationFloorsCommand));
    private ICommand? showFormationFloorsCommand;

    private void OnShowFormationFloorsCommand()
    {
        ChangeCurrentViewModel(floorViewModel);
    }

    #endregion

    #region ShowFormationTextForLoadingCommand


    [NotNull]
    public ICommand ShowFormationTextForLoadingCommand => showFormationTextForLoadingCommand ?? (showFormationTextForLoadingCommand = new DelegateCommand(OnShowFormationTextForLoadingCommand));
    private ICommand? showFormationTextForLoadingCommand;

    private void OnShowFormationTextForLoadingCommand()
    {
        ChangeCurrentViewModel(textForLoadingViewModel);
    }

    #endregion

    #region ShowAccessKeyCommand


    [NotNull]
    public ICommand ShowAccessKeyCommand => showAccessKeyCommand ?? (showAccessKeyCommand = new DelegateCommand(OnShowAccessKeyCommandCommand));
    private ICommand? showAccessKeyCommand;

    private void OnShowAccessKeyCommandCommand()
    {
        ChangeCurrentViewModel(accessKeysGridViewModel);
    }

    #endregion

    private bool visibleScripts;

    /// <summary>
    /// Visibility flag for the scripts entry; ChangeVisibleScriptCommand only sets it to true, and
    /// nothing in this class sets it back.
    /// </summary>
    public bool VisibleScripts
    {
        get => visibleScripts;
        set => SetValue(ref visibleScripts, value);
    }

    /// <summary>
    /// Each read of this property builds a new command instance instead of a cached one.
    /// </summary>
    public ICommand ChangeVisibleScriptCommand => new DelegateCommand(
        () =>
        {
            VisibleScripts = true;
        });

    #region ShowScriptsCommand

    [NotNull]
    public ICommand ShowScriptsCommand => showScriptsCommand ?? (showScriptsCommand = new DelegateCommand(OnShowScriptsCommand));
    private ICommand? showScriptsCommand;

    private void OnShowScriptsCommand()
    {
        ChangeCurrentViewModel(scriptGridViewModel);
    }

    #endregion

    [NotNull]
    public ICommand CloseConfigAndAskForSaveCommand => new DelegateCommand(OnCloseConfigAndAskForSaveCommand);

    private void OnCloseConfigAndAskForSaveCommand()
    {
        // Switches to the script section through the same path as ShowScriptsCommand; no prompt or
        // save happens here.
        ChangeCurrentViewModel(scriptGridViewModel);
    }

    #region NewDbCommand

    [NotNull]
    public ICommand NewDbCommand => newDbCommand ?? (newDbCommand = new DelegateCommand(OnNewDb));
    private ICommand? newDbCommand;

    private void OnNewDb()
    {
        // A cancelled save dialog leaves everything as it is.
        if (!DialogService.SaveDialog()) return;
        if (File.Exists(DialogService.Path))
        {
            // A file at the chosen path is removed before the restart, so RestartProj does not
            // find the old file's contents there.
            File.Delete(DialogService.Path);
        }
        // Pending edits are committed to the current database before the switch, and the settings
        // are saved so they survive the restart.
        db.SaveChanges();
        Settings.Default.Save();
        databaseChangeService.RestartProj(DialogService.Path);
    }

    #endregion

    #region OpenDbCommand

    [NotNull]
    public ICommand OpenDbCommand => openDbCommand ?? (openDbCommand = new DelegateCommand(OnOpenDb));
    private ICommand? openDbCommand;

    private void OnOpenDb()
    {
        if (!DialogService.OpenDialog()) return;
        // Yes commits pending changes; any other answer hands the tracked entries to ReturnChanges
        // instead, as a list taken at this moment by ToList. Either way the project then restarts
        // with the opened path.
        if (Ask.RealyAskAreYouSure(ResManager.AskSaveChanges))
        {
            db.SaveChanges();
        }
        else
        {
            databaseChangeService.ReturnChanges(db.ChangeTracker.Entries().ToList());
        }
        Settings.Default.Save();
        databaseChangeService.RestartProj(DialogService.Path);
    }

    #endregion

    #region SaveChangeCommand


    [NotNull]
    public ICommand SaveChangeCommand => saveChangeCommand ?? (saveChangeCommand = new DelegateCommand(OnSaveChangeCommandExecuted));
    private ICommand? saveChangeCommand;

    private void OnSaveChangeCommandExecuted()
    {
        // Commits the context and the user settings without a dialog or restart.
        db.SaveChanges();
        Settings.Default.Save();
    }

    #endregion

    #region SaveAsCommand

    [NotNull]
    public ICommand SaveAsCommand => saveAsCommand ?? (saveAsCommand = new DelegateCommand(OnSaveAs));
    private ICommand? saveAsCommand;

    private void OnSaveAs()
    {
        if (!DialogService.SaveDialog()) return;
        Settings.Default.Save();
        // Unlike NewDb, nothing is deleted and the context is not saved here; the chosen path, the
        // context and the options all go to SaveInNewDb.
        databaseChangeService.SaveInNewDb(DialogService.Path, db, database);
    }

    #endregion

    #region OnWindowClosingCommand


    [NotNull]
    public ICommand OnWindowClosingCommand => onWindowClosingCommand ?? (onWindowClosingCommand = new DelegateCommand<CancelEventArgs>(OnWindowClosing));
    private ICommand? onWindowClosingCommand;

    private void OnWindowClosing(CancelEventArgs e)
    {
        // Asks only when the context has tracked changes. No leaves them unsaved, Yes commits
        // them, and Cancel sets e.Cancel and returns before layout and settings are stored, so the
        // window stays open. Any other result continues like No.
        if (db.ChangeTracker.HasChanges())
        {
            switch (Ask.InfoYesNoCancel(ResManager.Save, ResManager.AskSaveChanges))
            {
                case MessageBoxResult.No:
                    break;
                case MessageBoxResult.Yes:
                    db.SaveChanges();
                    break;
                case MessageBoxResult.Cancel:
                    e.Cancel = true;
                    return;
            }
        }

        // The shown section's layout is saved on every close that is not cancelled.
        CurrentViewModel?.SaveLayout();
        // The window layout and the selected theme are stored in the user settings, to be restored
        // at the next start. The layout service is assumed to exist at this point; with no theme
        // chosen, the saved theme stays.
        Settings.Default.RootLayout = LayoutSerializationService!.Serialize();
        Settings.Default.Theme = SelectedTheme?.Theme.Name ?? Settings.Default.Theme;
        Settings.Default.Save();
    }

    #endregion

    #region OnWindowLoadedCommand


    [NotNull]
    public ICommand OnWindowLoadedCommand => onWindowLoadedCommand ?? (onWindowLoadedCommand = new DelegateCommand<NavBarControl>(OnWindowLoaded));
    private ICommand? onWindowLoadedCommand;

    private void OnWindowLoaded([NotNull] NavBarControl navBar)
    {
        // When the flag is set, ApplicationSettingsBase.Upgrade pulls values forward from an
        // earlier install; the flag is then cleared and saved so the upgrade runs once.
        if (Settings.Default.UpgradeRequired)
        {
            Settings.Default.Upgrade();
            Settings.Default.UpgradeRequired = false;
            Settings.Default.Save();
        }

        // The nav bar is stored before the early return, so SwitchToSystems and the touch-memory
        // handler can reach it even when a selection already exists.
        navBarControl = navBar;
        // With an item already selected, no command runs again. Otherwise the first item of the
        // first group is selected and its command is run, as a click on it would.
        if (SelectedNavBar != null)
            return;
        if (SelectedNavBar == null)
            SelectedNavBar = (NavBarItem)navBar.Groups[0].Items[0];
        SelectedNavBar.Command.Execute(null);
    }

    #endregion

    #region OnRibbonControlLoadedCommand


    [NotNull]
    public ICommand OnRibbonControlLoadedCommand => onRibbonControlLoadedCommand ?? (onRibbonControlLoadedCommand = new DelegateCommand<RibbonControl>(OnRibbonControlLoaded));
    private ICommand? onRibbonControlLoadedCommand;

    private void OnRibbonControlLoaded(RibbonControl ribControl)
    {
        // Stores the ribbon so SimplifyRibbon can toggle it later.
        ribbonControl = ribControl;
    }
    #endregion


    #region OnWindowInitializedCommand


    [NotNull]
    public ICommand OnWindowInitializedCommand => onWindowInitializedCommand ?? (onWindowInitializedCommand = new DelegateCommand(OnWindowInitialized));
    private ICommand? onWindowInitializedCommand;

    private void OnWindowInitialized()
    {
        // A password prompt appears only when the general settings hold a non-empty configuration
        // password.
        if (!string.IsNullOrEmpty(generalViewModel.GeneralSetting.PasswordConfig))
        {
            var pw = new PasswordWindow(generalViewModel.GeneralSetting.PasswordConfig, true);
            // ShowDialog returns null or false when the window closes without confirmation; both
            // count as failure, a message is shown and the main window is asked to close.
            if (pw.ShowDialog() != true)
            {
                Ask.Failed(ResManager.NotRememberPassword);
                Application.Current.MainWindow?.Close();
            }
        }

        // Restores the layout that OnWindowClosing serialized into the settings, when one was
        // stored.
        if (Settings.Default.RootLayout != null)
        {
            LayoutSerializationService!.Deserialize(Settings.Default.RootLayout);
        }

        // With no stored theme name the current theme stays; otherwise the stored name is applied
        // and written back through SaveApplicationThemeName.
        if (string.IsNullOrEmpty(Settings.Default.Theme)) return;
        ApplicationThemeHelper.ApplicationThemeName = Settings.Default.Theme;
        ApplicationThemeHelper.SaveApplicationThemeName();
    }

    #endregion
    #region ImportConfigCommand

    [NotNull]
    public ICommand ImportConfigCommand => importConfigCommand ?? (importConfigCommand = new DelegateCommand(ImportConfig));
    private ICommand? importConfigCommand;

    private void ImportConfig()
    {
        // Pending edits are committed and the current section's history is cleared before the
        // import; IsBlockProcess is set for the span of the import and cleared once it returns.
        db.SaveChanges();
        CurrentViewModel.ClearHistory();
        UndoRedoManager.IsBlockProcess = true;
        configurationService.ImportConfiguration(readConfiguration);
        // After the import, Cancel and CloseMutex are called on the read view model, the same pair
        // SearchDevice calls after its dialog closes.
        readConfiguration.Cancel();
        readConfiguration.CloseMutex();
        UndoRedoManager.IsBlockProcess = false;
        // Reloads the shown section's collection so rows changed by the import appear; it reads
        // the backing field, which holds the same value as CurrentViewModel.
        currentViewModel?.RefreshCollection();
    }

    #endregion

    #region ExportConfigCommand

    [NotNull]
    public ICommand ExportConfigCommand => exportConfigCommand ?? (exportConfigCommand = new DelegateCommand(ExportConfig));
    private ICommand? exportConfigCommand;

    private void ExportConfig()
    {
        // Follows the same save, clear and block sequence as ImportConfig but passes the write
        // view model to ExportConfiguration, with no refresh afterwards.
        db.SaveChanges();
        CurrentViewModel.ClearHistory();
        UndoRedoManager.IsBlockProcess = true;
        configurationService.ExportConfiguration(writeConfiguration);
        UndoRedoManager.IsBlockProcess = false;
    }

    #endregion

    #region ExportToXMLCommand

    [NotNull]
    public ICommand ExportToXMLCommand => exportToXMLCommand ?? (exportToXMLCommand = new DelegateCommand(ExportToXML));
    private ICommand? exportToXMLCommand;

    private void ExportToXML()
    {
        // Same sequence as ExportConfig, with the export view model as the target of
        // ExportConfiguration.
        db.SaveChanges();
        CurrentViewModel.ClearHistory();
        UndoRedoManager.IsBlockProcess = true;
        configurationService.ExportConfiguration(exportConfiguration);
        UndoRedoManager.IsBlockProcess = false;
    }

    #endregion

    #region ImportToXMLCommand

    [NotNull]
    public ICommand ImportToXMLCommand => importToXMLCommand ?? (importToXMLCommand = new DelegateCommand(ImportToXML));
    private ICommand? importToXMLCommand;

    private void ImportToXML()
    {
        // Same sequence as ImportConfig, with the import view model, but without the Cancel and
        // CloseMutex calls afterwards.
        db.SaveChanges();
        CurrentViewModel.ClearHistory();
        UndoRedoManager.IsBlockProcess = true;
        configurationService.ImportConfiguration(importConfiguration);
        UndoRedoManager.IsBlockProcess = false;
        currentViewModel?.RefreshCollection();
    }

    #endregion


    #region RestoreControlCommand

    [NotNull]
    public ICommand RestoreControlCommand => new DelegateCommand(OnRestoreControl);

    private void OnRestoreControl()
    {
        // A null result means there is nothing to restore and the shown control stays.
        var result = CurrentViewModel.RestoreSettingsControl();
        if (result == null)
        {
            return;
        }

        // Replaces the section's Lazy and reads its Value at once, so the new control shows
        // without going through the CurrentViewModel setter; Refresh, layout saving and the
        // counter flags are not touched here.
        userModels[CurrentViewModel] = result;
        CurrentUserControl = userModels[CurrentViewModel].Value;
    }

    #endregion

    #region UndoCommand

    /// <summary>
    /// Steps back the last change recorded by the current section.
    /// </summary>
    [NotNull]
    public ICommand UndoCommand => undoCommand ?? (undoCommand = new DelegateCommand(OnUndo, CanUndo));
    private ICommand? undoCommand;

    private void OnUndo()
    {
        CurrentViewModel.Undo();
        ShowReplayedValue();
    }

    /// <summary>
    /// The section's rows show the value an undo or redo set, as they are refreshed after the section's own changes.
    /// </summary>
    private void ShowReplayedValue() =>
        ((CurrentUserControl as IElementNavBarUserControl)?.EditControl as DevExpress.Xpf.Grid.DataControlBase)?.RefreshData();

    private bool CanUndo()
    {
        // Comparing with true maps a missing section to false, so the command stays disabled until
        // a section is shown.
        return CurrentViewModel?.CanUndo == true;
    }

    #endregion

    #region RedoCommand

    /// <summary>
    /// Repeats the last change the current section stepped back.
    /// </summary>
    [NotNull]
    public ICommand RedoCommand => redoCommand ?? (redoCommand = new DelegateCommand(OnRedo, CanRedo));
    private ICommand? redoCommand;

    private void OnRedo()
    {
        CurrentViewModel.Redo();
        ShowReplayedValue();
    }

    private bool CanRedo()
    {
        // Same null handling as CanUndo: no section showing means redo is disabled.
        return CurrentViewModel?.CanRedo == true;
    }

    #endregion
    #region RunIridanCommand

    /// <summary>
    /// Each read makes a new command. CanExecute checks that the executable exists in a subfolder
    /// of the application directory, and Execute starts it with Process.Start.
    /// </summary>
    public ICommand RunIridanCommand => new DelegateCommand(OnRunIridan, CanRunIridan);

    private static bool CanRunIridan()
    {
        return File.Exists(Path.Combine(AppContext.BaseDirectory, "Конфигуратор Экран Инфо RGB\\InfoRGB.exe"));
    }

    private static void OnRunIridan()
    {
        Process.Start(Path.Combine(AppContext.BaseDirectory, "Конфигуратор Экран Инфо RGB\\InfoRGB.exe"));
    }

    #endregion

    #region RunPollerCommand

    /// <summary>
    /// Same pattern as RunIridanCommand, for an executable directly in the application directory.
    /// </summary>
    public ICommand RunPollerCommand => new DelegateCommand(OnRunPoller, CanRunPoller);

    private static bool CanRunPoller()
    {
        return File.Exists(Path.Combine(AppContext.BaseDirectory, "Poller.exe"));
    }

    private static void OnRunPoller()
    {
        Process.Start(Path.Combine(AppContext.BaseDirectory, "Poller.exe"));
    }

    #endregion

    #region RunPollerModbusCommand

    private const string PollerModbus = "PollerModbus.exe";

    /// <summary>
    /// Same pattern, with the file name held in the PollerModbus constant.
    /// </summary>
    public ICommand RunPollerModbusCommand => new DelegateCommand(OnRunPollerModbus, CanRunPollerModbus);

    private static bool CanRunPollerModbus()
    {
        return File.Exists(Path.Combine(AppContext.BaseDirectory, PollerModbus));
    }

    private static void OnRunPollerModbus()
    {
        Process.Start(Path.Combine(AppContext.BaseDirectory, PollerModbus));
    }

    #endregion

    #region RunProgrammer

    private const string Programmer = "SF_programmer.exe";

    /// <summary>
    /// Same pattern, with the file name held in the Programmer constant.
    /// </summary>
    public ICommand RunProgrammerCommand => new DelegateCommand(OnRunProgrammer, CanRunProgrammer);

    private static bool CanRunProgrammer()
    {
        return File.Exists(Path.Combine(AppContext.BaseDirectory, Programmer));
    }

    private static void OnRunProgrammer()
    {
        Process.Start(Path.Combine(AppContext.BaseDirectory, Programmer));
    }

    #endregion

    /// <summary>
    /// Closes the window passed as the command parameter; Window.Close raises the window's Closing
    /// event, the same as a close from the title bar.
    /// </summary>
    public ICommand ExitCommand => new DelegateCommand<Window>(OnExitCommand);

    private static void OnExitCommand(Window thisWindow)
    {
        thisWindow.Close();
    }
    public ICommand AboutCommand => new DelegateCommand(OnAbout);

    private static void OnAbout()
    {
        // Fills the About view model from the executing assembly's name and version and from
        // company strings in the resources, then shows the window modally.
        var viewModel = new AboutViewModel(Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString(), ResManager.Company, ResManager.CompanyEmail, ResManager.CompanyWeb, ResManager.CompanyPhone);
        var wnd = new AboutWindow
        {
            DataContext = viewModel,
        };
        wnd.ShowDialog();
    }
    #region CheckConfigurationCommand

    public ICommand CheckConfigurationCommand => new DelegateCommand(OnCheckConfiguration);

    private void OnCheckConfiguration()
    {
        var viewModel = new CheckConfigurationViewModel(repositoryManager);
        // An empty Elements list means the check found nothing, and only an info message is shown;
        // otherwise the found elements are listed in a dialog.
        if (viewModel.Elements.Any())
        {
            DialogService.ShowDialog(new CheckConfigurationWindow
            {
                DataContext = viewModel
            });

            return;
        }

        Ask.Info(ResManager.NoErrorConfig);

    }

    #endregion
    #region SearchDeviceCommand

    public ICommand SearchDeviceCommand => new DelegateCommand(OnSearchDevice);

    private void OnSearchDevice()
    {
        var viewModel = new SearchDeviceViewModel(repositoryManager, searchService);
        // The dialog is modal, so Cancel and CloseMutex run only after the user closes it.
        DialogService.ShowDialog(new SearchDeviceWindow
        {
            DataContext = viewModel
        });
        viewModel.Cancel();
        viewModel.CloseMutex();
    }

    #endregion

    #region FireZoneReportsCommand

    public ICommand FireZoneReportsCommand => new DelegateCommand(FireZoneReports);
    private void FireZoneReports()
    {
        // Shown without blocking; each run opens a new window with its own view model over the
        // repository manager.
        var view = new FireZoneReports
        {
            DataContext = new FireZoneReportsViewModel(repositoryManager)
        };
        view.Show();
    }

    #endregion

    #region ProtectedZoneReportsCommand

    /// <summary>
    /// Same pattern as FireZoneReportsCommand, for the protected-zone report window.
    /// </summary>
    public ICommand ProtectedZoneReportsCommand => new DelegateCommand(ProtectedZoneReports);
    private void ProtectedZoneReports()
    {
        var view = new ProtectedZoneReports
        {
            DataContext = new ProtectedZoneReportsViewModel(repositoryManager)
        };
        view.Show();
    }

    #endregion
}
