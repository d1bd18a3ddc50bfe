/*
 * Connects to the panels through IPanelSdk, over Ethernet or a serial port, and starts a
 * background loop. Every PollPeriod the loop drains the SDK's event, message and archive queues
 * and its state, then applies them on the UI thread. Panel, zone and device events become
 * VestaElement objects, kept both in the flat Elements list and in elementsById under keys such as
 * "Zone3.7", so repeated events update one element. Messages become numbered Event rows in Events
 * or ArchiveEvents. Commands are rebuilt on each read and act on SelectedElement or its panel,
 * gated by IsConnect and often by MonitoringState.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Monitoring.Model;
using TallaRen.Vesta.Monitoring.Model.Base;
using TallaRen.Vesta.Monitoring.Models;
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using TallaRen.Vesta.Monitoring.View;
using TallaRen.Vesta.Monitoring.Views.Window;
using TallaRen.Vesta.VestaSdk;
using CsvHelper;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using AnalogSignalEvent = TallaRen.Vesta.VestaSdk.Event.AnalogSignalEvent;
using DeviceEvent = TallaRen.Vesta.VestaSdk.Event.DeviceEvent;
using PanelEvent = TallaRen.Vesta.VestaSdk.Event.PanelEvent;
using ZoneEvent = TallaRen.Vesta.VestaSdk.Event.ZoneEvent;
using SdkMessage = TallaRen.Vesta.VestaSdk.Messages.Message;
using SdkMessageType = TallaRen.Vesta.VestaSdk.Messages.EMessageType;
using EPollerDeviceType = TallaRen.Vesta.VestaSdk.Elements.State.EPollerDeviceType;

namespace TallaRen.Vesta.Monitoring.ViewModel;

/// <summary>
/// Main window of the monitor: connects to the panels through the SDK, polls it and keeps the
/// tree of panels, zones and devices and the two event lists; runs the element commands on the
/// selected element.
/// </summary>
internal sealed class MainWindowViewModel : ViewModelBase
{
    #region private

    /// <summary>
    /// Poll period of the SDK queues; also the blink period of the elements with two colours.
    /// </summary>
    private const int PollPeriod = 500;

    /// <summary>
    /// One IPanelSdk instance serves every link: OnConnect and OnDisconnect dispose it, and
    /// OnConnect initializes the same object again instead of making a new one.
    /// </summary>
    private readonly IPanelSdk sdk;
    private readonly ILogger logger;
    /// <summary>
    /// Keys are built in ApplyEvent as "Panel{address}", "Zone{panel}.{zone}" and
    /// "Device{panel}.{device}". GetElement adds to both this map and Elements, and ClearElements
    /// empties both, so the two hold the same elements. AddEvents also looks up message ids here;
    /// an id matching no key gives an event with a null element.
    /// </summary>
    private readonly Dictionary<string, VestaElement> elementsById = new();
    /// <summary>
    /// A new source is made on each successful connect. Cancelling it stops only the loop that was
    /// started with its token.
    /// </summary>
    private CancellationTokenSource? cancelTokenSource;
    private VestaElement? selectedElement;
    private bool isConnect;
    private bool isHideElements;
    /// <summary>
    /// After a connect, each poll overwrites this with sdk.GetMonitoringState(); OnDisconnect puts
    /// it back to NoConnect.
    /// </summary>
    private EMonitoringState monitoringState = EMonitoringState.NoConnect;
    private EConnect connectType;
    private string? comPort;
    private string ip;
    private int port;

    #endregion

    public MainWindowViewModel(IPanelSdk sdk, IDialogService dialogService, ILogger logger, IConfiguration configuration)
    {
        this.sdk = sdk;
        this.logger = logger;
        DialogService = dialogService;

        // Connection settings start from appsettings.json and can be changed in the window.
        var connection = configuration.GetSection("Connection");
        // A missing or unparsable "Type" falls back to RS485; for example, "Ethernet" parses,
        // while an absent key gives a null string, which fails.
        connectType = Enum.TryParse(connection["Type"], out EConnect type) ? type : EConnect.RS485;
        comPort = connection["ComPort"];
        ip = connection["Ip"] ?? "127.0.0.1";
        // A missing or non-numeric "Port" gives 4001.
        port = int.TryParse(connection["Port"], out var p) ? p : 4001;
        // byte.TryParse rejects anything outside 0 to 255, so "300" falls back to
        // PanelSdk.DefaultAddress.
        Address = byte.TryParse(connection["Address"], out var a) ? a : PanelSdk.DefaultAddress;

        // The port names are read once, when the view model is built; nothing in this class reads
        // them again.
        ComPorts = new List<string>(SerialPort.GetPortNames());

        // The default view wraps Elements itself, so adding to or clearing Elements shows up in
        // ElementsView.
        ElementsView = CollectionViewSource.GetDefaultView(Elements);
        // The filter runs per item only when the view refreshes. Changing IsHideElements alone
        // does not re-filter, which is why UpdateHideParent and CheckChildren call Refresh after
        // setting it. While IsHideElements is false, every item passes.
        ElementsView.Filter = item => !IsHideElements || !((VestaElement)item).Hide;
    }

    /// <summary>
    /// Blink phase: DeviceElement takes it modulo the number of its colours.
    /// </summary>
    public static int Index { get; private set; }

    public IDialogService DialogService { get; }

    /// <summary>
    /// GetService looks up a service attached in the view on each read and can give null when none
    /// is attached, hence the null-conditional calls on it.
    /// </summary>
    private ITreeViewService? TreeViewService => GetService<ITreeViewService>();

    private ISplashScreenService? SplashScreenService => GetService<ISplashScreenService>();

    #region Properties

    /// <summary>
    /// Panels, zones and devices as one flat list; the tree is built from Id and ParentId.
    /// </summary>
    public ObservableCollection<VestaElement> Elements { get; } = new();

    /// <summary>
    /// Elements without the hidden ones while IsHideElements is set.
    /// </summary>
    public ICollectionView ElementsView { get; }

    public ObservableCollection<Event> Events { get; } = new();

    public ObservableCollection<Event> ArchiveEvents { get; } = new();

    public VestaElement? SelectedElement
    {
        get => selectedElement;
        set
        {
            // These two commands take their text and glyph from the selected element.
            if (SetValue(ref selectedElement, value))
            {
                RaisePropertyChanged(nameof(TurnOnCommandElement));
                RaisePropertyChanged(nameof(GetDeviceTypeCommandElement));
            }
        }
    }

    /// <summary>
    /// The selected panel, or the panel of the selected zone or device.
    /// </summary>
    private PanelElement? SelectedPanel =>
        SelectedElement as PanelElement ??
        (SelectedElement != null && elementsById.TryGetValue(SelectedElement.ParentId, out var panel) ? panel as PanelElement : null);

    public bool IsConnect
    {
        get => isConnect;
        set => SetValue(ref isConnect, value);
    }

    public bool IsHideElements
    {
        get => isHideElements;
        set => SetValue(ref isHideElements, value);
    }

    public EMonitoringState MonitoringState
    {
        get => monitoringState;
        set => SetValue(ref monitoringState, value);
    }

    /// <summary>
    /// Enum.GetValues lists the EConnect members in order of their underlying values.
    /// </summary>
    public IEnumerable<EConnect> ConnectTypes { get; } = Enum.GetValues<EConnect>();

    public EConnect ConnectType
    {
        get => connectType;
        set => SetValue(ref connectType, value);
    }

    public List<string> ComPorts { get; }

    public string? ComPort
    {
        get => comPort;
        set => SetValue(ref comPort, value);
    }

    public string Ip
    {
        get => ip;
        set => SetValue(ref ip, value);
    }

    public int Port
    {
        get => port;
        set => SetValue(ref port, value);
    }

    /// <summary>
    /// The SDK's own address on the panel line.
    /// </summary>
    public byte Address { get; set; }

    #endregion

    #region Element commands

    /// <summary>
    /// Built fresh on every read, like the command elements; fills the commands legend.
    /// </summary>
    private IEnumerable<Command> Commands =>
        new List<Command>
        {
            ResetAllCommandElement,
            ResetCommandElement,
            BlockCommandElement,
            UnblockCommandElement,
            AutoOnCommandElement,
            AutoOffCommandElement,
            DelayedStartCommandElement,
            SuspendLaunchCommandElement,
            StartWithoutDelayCommandElement,
            StartFireZoneCommandElement,
            DisableNotificationCommandElement,
            SetTimeCommandElement,
            TurnOnCommandElement,
            TurnOffCommandElement,
            ExpandAllNodesCommandElement,
            CollapseAllNodesCommandElement,
            GetVersionCommandElement,
            GetAnalogSignalCommandElement,
            UpdateNameCommandElement,
            GetDeviceTypeCommandElement,
            GetTextForLoadedConfigurationCommandElement,
            CollectDeviceTypeCommandElement,
        };

    /// <summary>
    /// Every read of a command property builds a new Command and DelegateCommand. The CanExecute
    /// lambdas read IsConnect, SelectedElement and MonitoringState at the moment they are called,
    /// not when the command is built.
    /// </summary>
    public Command ResetAllCommandElement => new
    (
        ResManager.ResetAllCommand,
        ResManager.ResetAllDescription,
        Application.Current.FindResource("ResetAllSvg")?.ToString(),
        new DelegateCommand(() => sdk.ResetAll(), () => IsConnect),
        new List<ECommandType>()
    );

    /// <summary>
    /// Execute casts SelectedElement without a check; it relies on CanExecute having found an
    /// IReset. An element of another type would make the cast throw InvalidCastException.
    /// </summary>
    public Command ResetCommandElement => new
    (
        ResManager.ResetCommand,
        ResManager.ResetDescription,
        Application.Current.FindResource("ResetSvg")?.ToString(),
        new DelegateCommand(() => ((IReset)SelectedElement!).Reset(sdk), () => IsConnect && SelectedElement is IReset),
        new List<ECommandType>()
    );

    /// <summary>
    /// Block and Unblock share ECommandType.Block and the same interface; which one is enabled
    /// depends on the element's own CanBlock and CanUnblock answers.
    /// </summary>
    public Command BlockCommandElement => new
    (
        ResManager.BlockCommand,
        ResManager.BlockDescription,
        Application.Current.FindResource("BlockSvg")?.ToString(),
        new DelegateCommand(
            () => ((IBlockToggle)SelectedElement!).Block(sdk),
            () => IsConnect && SelectedElement is IBlockToggle element && element.VisibleBlock() && element.CanBlock()),
        new List<ECommandType> { ECommandType.Block }
    );

    public Command UnblockCommandElement => new
    (
        ResManager.UnblockCommand,
        ResManager.BlockDescription,
        Application.Current.FindResource("UnblockSvg")?.ToString(),
        new DelegateCommand(
            () => ((IBlockToggle)SelectedElement!).Unblock(sdk),
            () => IsConnect && SelectedElement is IBlockToggle element && element.VisibleBlock() && element.CanUnblock()),
        new List<ECommandType> { ECommandType.Block }
    );

    public Command AutoOnCommandElement => new
    (
        ResManager.AutoOnCommand,
        ResManager.AutoOffDescription,
        Application.Current.FindResource("AutoOnSvg")?.ToString(),
        new DelegateCommand(
            () => ((IAutoToggle)SelectedElement!).AutoOn(sdk),
            () => IsConnect && SelectedElement is IAutoToggle element && element.VisibleAuto() && element.CanAutoOn()),
        new List<ECommandType> { ECommandType.AutoOff }
    );

    public Command AutoOffCommandElement => new
    (
        ResManager.AutoOffCommand,
        ResManager.AutoOffDescription,
        Application.Current.FindResource("AutoOffSvg")?.ToString(),
        new DelegateCommand(
            () => ((IAutoToggle)SelectedElement!).AutoOff(sdk),
            () => IsConnect && SelectedElement is IAutoToggle element && element.VisibleAuto() && element.CanAutoOff()),
        new List<ECommandType> { ECommandType.AutoOff }
    );

    /// <summary>
    /// DelayedStart and SuspendLaunch both act through IDelayedStartToggle; the element's
    /// CanDelayedStart and CanSuspendLaunch decide which is enabled.
    /// </summary>
    public Command DelayedStartCommandElement => new
    (
        ResManager.DelayedStartCommand,
        ResManager.DelayedStartDescription,
        Application.Current.FindResource("DelayedStartSvg")?.ToString(),
        new DelegateCommand(
            () => ((IDelayedStartToggle)SelectedElement!).DelayedStart(sdk),
            () => IsConnect && SelectedElement is IDelayedStartToggle element && element.CanDelayedStart()),
        new List<ECommandType> { ECommandType.DelayedStart }
    );

    public Command SuspendLaunchCommandElement => new
    (
        ResManager.SuspendLaunchCommand,
        ResManager.DelayedStartDescription,
        Application.Current.FindResource("SuspendLaunchSvg")?.ToString(),
        new DelegateCommand(
            () => ((IDelayedStartToggle)SelectedElement!).SuspendLaunch(sdk),
            () => IsConnect && SelectedElement is IDelayedStartToggle element && element.CanSuspendLaunch()),
        new List<ECommandType> { ECommandType.DelayedStart }
    );

    public Command StartWithoutDelayCommandElement => new
    (
        ResManager.StartWithoutDelayCommand,
        ResManager.StartWithoutDelayDescription,
        Application.Current.FindResource("StartWithoutDelaySvg")?.ToString(),
        new DelegateCommand(
            () => ((IStartWithoutDelay)SelectedElement!).StartWithoutDelay(sdk),
            () => IsConnect && SelectedElement is IStartWithoutDelay element && element.CanStartWithoutDelay()),
        new List<ECommandType>()
    );

    public Command StartFireZoneCommandElement => new
    (
        ResManager.StartFireZoneCommand,
        ResManager.StartFireZoneDescription,
        Application.Current.FindResource("StartFireZoneSvg")?.ToString(),
        new DelegateCommand(
            () => ((IStartFireZone)SelectedElement!).StartFireZone(sdk),
            () => IsConnect && SelectedElement is IStartFireZone element && element.CanStartFireZone()),
        new List<ECommandType>()
    );

    public Command DisableNotificationCommandElement => new
    (
        ResManager.DisableNotificationCommand,
        ResManager.DisableNotificationDescription,
        Application.Current.FindResource("DisableNotificationSvg")?.ToString(),
        new DelegateCommand(
            () => ((IDisableNotification)SelectedElement!).DisableNotification(sdk),
            () => IsConnect && SelectedElement is IDisableNotification),
        new List<ECommandType>()
    );

    public Command SetTimeCommandElement => new
    (
        ResManager.SetTimeCommand,
        ResManager.SetTimeDescription,
        Application.Current.FindResource("SetTimeSvg")?.ToString(),
        new DelegateCommand(
            () => ((ISetTime)SelectedElement!).SetTime(sdk),
            () => IsConnect && SelectedElement is ISetTime),
        new List<ECommandType>()
    );

    /// <summary>
    /// Test on of an exit or of an entry device; the text and glyph shown come from the element.
    /// </summary>
    public Command TurnOnCommandElement => new
    (
        (SelectedElement as ITurnToggle)?.TurnOnText ?? ResManager.StartTestExit,
        ResManager.StartTestExitDescription,
        (SelectedElement as ITurnToggle)?.TurnOnGlyph ?? Application.Current.FindResource("StartTestExitSvg")?.ToString(),
        new DelegateCommand(
            () => ((ITurnToggle)SelectedElement!).TurnOn(sdk, SplashScreenService!),
            () => IsConnect && SelectedElement is ITurnToggle element && element.CanTurnOn()),
        new List<ECommandType> { ECommandType.TestExit, ECommandType.TestEntry }
    );

    /// <summary>
    /// TurnOff has a fixed text and glyph, unlike TurnOn, and needs no splash screen.
    /// </summary>
    public Command TurnOffCommandElement => new
    (
        ResManager.StopTest,
        ResManager.StartTestExitDescription,
        Application.Current.FindResource("StopTestSvg")?.ToString(),
        new DelegateCommand(
            () => ((ITurnToggle)SelectedElement!).TurnOff(sdk),
            () => IsConnect && SelectedElement is ITurnToggle element && element.CanTurnOff()),
        new List<ECommandType>()
    );

    public Command GetVersionCommandElement => new
    (
        ResManager.GetVersionCommand,
        ResManager.GetVersionDescription,
        Application.Current.FindResource("GetVersionSvg")?.ToString(),
        new DelegateCommand(
            () =>
            {
                // The element hides the splash screen once the answer is in.
                SplashScreenService!.ShowSplashScreen();
                ((IGetVersion)SelectedElement!).GetVersion(sdk, SplashScreenService);
            },
            () => IsConnect && SelectedElement is IGetVersion),
        new List<ECommandType>(),
        ECommandKind.Query
    );

    public Command GetAnalogSignalCommandElement => new
    (
        ResManager.GetAnalogSignal,
        ResManager.GetAnalogSignalDescription,
        Application.Current.FindResource("GetAnalogSignalSvg")?.ToString(),
        new DelegateCommand(
            () =>
            {
                // Same order as GetVersion: the splash is shown first, and the element gets the
                // service so that it can close it.
                SplashScreenService!.ShowSplashScreen();
                ((IGetAnalogSignal)SelectedElement!).GetAnalogSignal(sdk, SplashScreenService);
            },
            () => IsConnect && SelectedElement is IGetAnalogSignal element && element.VisibleGetAnalogSignal() && element.CanGetAnalogSignal()),
        new List<ECommandType>(),
        ECommandKind.Query
    );

    /// <summary>
    /// Requiring MonitoringState Connect keeps this off while the SDK is in ReadText, ReadType or
    /// ReadEvent.
    /// </summary>
    public Command UpdateNameCommandElement => new
    (
        ResManager.GetTextForLoaded,
        ResManager.GetTextForLoadedDescription,
        Application.Current.FindResource("GetTextForLoadedSvg")?.ToString(),
        new DelegateCommand(
            () => ((IUpdateName)SelectedElement!).UpdateName(sdk),
            () => IsConnect && MonitoringState == EMonitoringState.Connect && SelectedElement is IUpdateName),
        new List<ECommandType>(),
        ECommandKind.Query
    );

    /// <summary>
    /// A device asks for its own type, a panel for the types of all its devices.
    /// </summary>
    public Command GetDeviceTypeCommandElement => new
    (
        SelectedElement is IGetDeviceType ? SelectedElement.GetDeviceTypeText : ResManager.GetDeviceType,
        SelectedElement is PanelElement ? ResManager.GetDevicesTypeSystemDescription : ResManager.GetDeviceTypeDescription,
        SelectedElement is IGetDeviceType ? SelectedElement.GetDeviceTypeGlyph : Application.Current.FindResource("GetDevicesTypeSvg")?.ToString(),
        new DelegateCommand(
            () => ((IGetDeviceType)SelectedElement!).GetDeviceType(sdk),
            () => IsConnect && MonitoringState == EMonitoringState.Connect && SelectedElement is IGetDeviceType),
        new List<ECommandType>(),
        ECommandKind.Query
    );

    #endregion

    #region Main window commands

    /// <summary>
    /// TreeViewService may be null when the view has attached none; the click then does nothing.
    /// </summary>
    public Command ExpandAllNodesCommandElement => new
    (
        ResManager.ExpandTree,
        ResManager.ExpandTreeDescription,
        Application.Current.FindResource("ExpandAllNodesSvg")?.ToString(),
        new DelegateCommand(() => TreeViewService?.ExpandAllNodes()),
        new List<ECommandType> { ECommandType.ExpandAllNodes }
    );

    public Command CollapseAllNodesCommandElement => new
    (
        ResManager.CollapseTree,
        ResManager.CollapseTreeDescription,
        Application.Current.FindResource("CollapseAllNodesSvg")?.ToString(),
        new DelegateCommand(() => TreeViewService?.CollapseAllNodes()),
        new List<ECommandType> { ECommandType.CollapseAllNodes }
    );

    /// <summary>
    /// Names of every zone and device of the panel, loaded from its configuration.
    /// </summary>
    public Command GetTextForLoadedConfigurationCommandElement => new
    (
        ResManager.GetTextForLoadedConfiguration,
        ResManager.GetTextForLoadedConfigurationDescription,
        Application.Current.FindResource("GetTextForLoadedConfigurationSvg")?.ToString(),
        new DelegateCommand(
            () => sdk.UpdateElementsName(SelectedPanel!.Address),
            () => IsConnect && MonitoringState == EMonitoringState.Connect && SelectedPanel != null),
        new List<ECommandType> { ECommandType.GetTextForLoadedConfiguration },
        ECommandKind.Query
    );

    /// <summary>
    /// Enabled only while the polled state is ReadText. Since the state is refreshed once per
    /// PollPeriod, the button can trail the SDK by up to 500 ms.
    /// </summary>
    public ICommand StopUpdateTextForLoadedConfigurationCommand =>
        new DelegateCommand(() => sdk.StopUpdateElementName(), () => IsConnect && MonitoringState == EMonitoringState.ReadText);

    /// <summary>
    /// Types of every device of the panel.
    /// </summary>
    public Command CollectDeviceTypeCommandElement => new
    (
        ResManager.GetDevicesTypeSystem,
        ResManager.GetDevicesTypeSystemDescription,
        Application.Current.FindResource("GetDevicesTypeSystemSvg")?.ToString(),
        new DelegateCommand(
            () => SelectedPanel!.GetDeviceType(sdk),
            () => IsConnect && MonitoringState == EMonitoringState.Connect && SelectedPanel != null),
        new List<ECommandType> { ECommandType.CollectDeviceType },
        ECommandKind.Query
    );

    /// <summary>
    /// Same pattern as the text stop: enabled only while the last polled state is ReadType.
    /// </summary>
    public ICommand StopCollectDeviceTypeCommand =>
        new DelegateCommand(() => sdk.StopLoadDeviceType(), () => IsConnect && MonitoringState == EMonitoringState.ReadType);

    /// <summary>
    /// Reads the panel's archive, back to a date or a number of records, into ArchiveEvents.
    /// </summary>
    public ICommand CollectEventsCommand =>
        new DelegateCommand(OnCollectEvents, () => IsConnect && MonitoringState == EMonitoringState.Connect && SelectedPanel != null);

    /// <summary>
    /// Enabled only while the last polled state is ReadEvent.
    /// </summary>
    public ICommand StopCollectEventsCommand =>
        new DelegateCommand(() => sdk.StopLoadEvent(), () => IsConnect && MonitoringState == EMonitoringState.ReadEvent);

    /// <summary>
    /// Only the field the chosen link needs is checked: Ethernet needs a non-empty Ip, every other
    /// type a non-empty ComPort. Port is not checked, and IsConnect is not either, so running it
    /// while connected reconnects.
    /// </summary>
    public ICommand ConnectCommand =>
        new DelegateCommand(OnConnect, () => ConnectType == EConnect.Ethernet ? !string.IsNullOrEmpty(Ip) : !string.IsNullOrEmpty(ComPort));

    /// <summary>
    /// Disconnect is enabled only after OnConnect has set IsConnect.
    /// </summary>
    public ICommand DisconnectCommand =>
        new DelegateCommand(OnDisconnect, () => IsConnect);

    public ICommand SearchCommand =>
        new DelegateCommand(() => TreeViewService?.SwitchSearchPanelState(true));

    /// <summary>
    /// Enabled only when Events has at least one row; ArchiveEvents is not exported.
    /// </summary>
    public ICommand ExportToCsvCommand =>
        new DelegateCommand(OnExportToCsv, () => Events.Any());

    /// <summary>
    /// Commands is built when the dialog opens, so the TurnOn and GetDeviceType texts in the legend
    /// follow the element selected at that moment.
    /// </summary>
    public ICommand CommandsDescriptionCommand =>
        new DelegateCommand(() => DialogService.ShowDialog(new CommandsDescriptionWindow
        {
            DataContext = new CommandsDescriptionViewModel(Commands)
        }));

    public ICommand SystemsStatesCommand =>
        new DelegateCommand(() => DialogService.ShowDialog(new SystemsStatesWindow
        {
            DataContext = new SystemsStatesViewModel()
        }));

    /// <summary>
    /// The null-forgiving operator assumes the executing assembly carries a version.
    /// </summary>
    public ICommand AboutCommand =>
        new DelegateCommand(() => DialogService.ShowDialog(new AboutWindow
        {
            DataContext = new AboutViewModel(
                ResManager.Poller,
                Assembly.GetExecutingAssembly().GetName().Version!.ToString(),
                ResManager.Company,
                ResManager.CompanyEmail,
                ResManager.CompanyWeb,
                ResManager.CompanyPhone)
        }));

    public ICommand ExitCommand =>
        new DelegateCommand(() => Application.Current.Shutdown());

    #endregion

    #region Hide elements

    /// <summary>
    /// Hides the marked elements; a panel whose zones and devices are all marked is marked too.
    /// </summary>
    public void UpdateHideParent()
    {
        // For example, a panel whose three zones are all marked becomes marked. A panel with no
        // children is left as it is, because children.Any() is false. Hide is only ever set here,
        // never cleared.
        foreach (var panel in Elements.OfType<PanelElement>())
        {
            var children = Elements.Where(item => item.ParentId == panel.Id).ToList();
            if (children.Any() && children.All(item => item.Hide))
            {
                panel.Hide = true;
            }
        }

        // IsHideElements is set before Refresh because the filter reads it.
        IsHideElements = true;
        ElementsView.Refresh();
    }

    /// <summary>
    /// Shows the hidden elements again; the zones and devices of a marked panel are marked too, so
    /// they hide with it next time.
    /// </summary>
    public void CheckChildren()
    {
        // For example, a marked panel with two devices, one of them unmarked, ends with both
        // marked. Hide is only set here, never cleared.
        foreach (var panel in Elements.OfType<PanelElement>().Where(item => item.Hide))
        {
            foreach (var child in Elements.Where(item => item.ParentId == panel.Id))
            {
                child.Hide = true;
            }
        }

        // Turning the flag off and refreshing lets every element through the filter again.
        IsHideElements = false;
        ElementsView.Refresh();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Runs on the UI thread. The old token is cancelled before the SDK is disposed and the
    /// elements are cleared, so a pass of the old loop that was already queued finds its token
    /// cancelled and applies nothing.
    /// </summary>
    private void OnConnect()
    {
        // Reconnecting stops the earlier loop and link before opening a new one.
        cancelTokenSource?.Cancel();
        sdk.Dispose();
        ClearElements();

        bool result;
        try
        {
            // ComPort is non-null here because ConnectCommand's CanExecute needs a non-empty
            // ComPort for any type other than Ethernet.
            result = ConnectType == EConnect.Ethernet
                ? sdk.InitializeTCP(Ip, Port, Address, logger)
                : sdk.Initialize(ComPort!, Address, logger);
        }
        catch (Exception e)
        {
            // A port that cannot be opened counts as a failed first contact.
            logger.Exception(e);
            result = false;
        }

        // On failure no token source is made and IsConnect is left unchanged, so the commands that
        // need a link stay disabled.
        if (!result)
        {
            // The SDK starts its loop even when the first contact failed; stop it.
            sdk.Dispose();
            DXMessageBox.Show(ResManager.ComPortNoConnect);
            return;
        }

        // The loop gets its token by value, so a later OnConnect or OnDisconnect that cancels this
        // source stops exactly this loop.
        cancelTokenSource = new CancellationTokenSource();
        var token = cancelTokenSource.Token;
        // The task is not awaited; Loop catches each pass's exceptions itself.
        Task.Run(() => Loop(token));
        IsConnect = true;
    }

    /// <summary>
    /// The token is cancelled before the SDK is disposed, so the loop's next UI callback returns
    /// without reading stale data into the cleared lists.
    /// </summary>
    private void OnDisconnect()
    {
        cancelTokenSource?.Cancel();
        sdk.Dispose();
        IsConnect = false;
        // The stopped loop no longer overwrites the state, so it is reset here by hand.
        MonitoringState = EMonitoringState.NoConnect;
        ClearElements();
    }

    private void ClearElements()
    {
        Elements.Clear();
        elementsById.Clear();
        // Going through the property raises the change for TurnOnCommandElement and
        // GetDeviceTypeCommandElement when a selection existed.
        SelectedElement = null;
    }

    /// <summary>
    /// Drains the SDK's queues every PollPeriod and applies them on the UI thread. An exception is
    /// logged and the next pass goes on.
    /// </summary>
    private void Loop(CancellationToken token)
    {
        // WaitOne returns true as soon as the token is cancelled, which ends the loop at once, and
        // false after the 500 ms timeout, which runs another pass. The first pass therefore starts
        // 500 ms after connecting.
        while (!token.WaitHandle.WaitOne(PollPeriod))
        {
            try
            {
                // The queues are read on the background thread; only the results cross over to the
                // UI thread, captured by the closure below.
                var events = sdk.GetEvents();
                var messages = sdk.GetMessages();
                var archiveMessages = sdk.GetArchiveMessages();
                var state = sdk.GetMonitoringState();

                // Invoke is synchronous, so the loop waits until the UI has applied a pass before
                // it waits again, and passes never overlap.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // A cancel issued on the UI thread while this callback was queued is seen
                    // here, so results from a link already replaced or closed are dropped.
                    if (token.IsCancellationRequested)
                        return;

                    if (events.Any())
                        UpdateTree(() => events.ForEach(ApplyEvent));

                    // The keys name the grid services attached in the view; an unmatched key gives
                    // null and the rows are added without batching.
                    AddEvents(Events, messages, "GridUpdateServiceEvents");
                    AddEvents(ArchiveEvents, archiveMessages, "GridUpdateServiceArchiveEvents");

                    MonitoringState = state;

                    // Wrapping to 0 at int.MaxValue keeps Index non-negative, so the modulo in
                    // DeviceElement stays a valid colour index.
                    Index = Index == int.MaxValue ? 0 : Index + 1;
                    foreach (var element in Elements)
                    {
                        // Every element refreshes on each pass, even with no events, so the blink
                        // phase advances.
                        element.RefreshStatus();
                    }
                });
            }
            catch (Exception e)
            {
                logger.Exception(e);
            }
        }
    }

    private void UpdateTree(Action action)
    {
        // The pattern reads TreeViewService, and so calls GetService, once and keeps the non-null
        // result.
        if (TreeViewService is { } service)
        {
            service.UpdateData(action);
            return;
        }

        // Without an attached tree service, the events are applied without batching.
        action();
    }

    private void AddEvents(ObservableCollection<Event> list, List<(SdkMessageType, SdkMessage)> messages, string gridKey)
    {
        // An empty batch returns before any grid service is looked up.
        if (!messages.Any())
            return;

        var grid = GetService<IGridUpdateService>(gridKey);
        grid?.BeginDataUpdate();
        foreach (var message in messages)
        {
            elementsById.TryGetValue(message.Item2.Id, out var element);
            // Number is taken before Add, so numbering starts at 1 and runs on: a list of 4 rows
            // gives the next row 5. ArchiveEvents restarts at 1 after OnCollectEvents clears it;
            // Events is never cleared here.
            list.Add(new Event(message, element) { Number = list.Count + 1 });
        }
        grid?.EndDataUpdate();
    }

    private void ApplyEvent((EEventType type, TallaRen.Vesta.VestaSdk.Event.Event data) item)
    {
        switch (item.data)
        {
            case PanelEvent panelEvent:
            {
                // The create lambda runs only for an address not yet in elementsById.
                var panel = GetElement($"Panel{panelEvent.Address}", () => new PanelElement
                {
                    Address = panelEvent.Address,
                    Serial = panelEvent.Serial.ToString(),
                });
                // A Serial of 0 leaves the known serial alone. A panel first seen with 0 is
                // created with "0", and a later non-zero serial replaces it.
                if (panelEvent.Serial != 0)
                    panel.Serial = panelEvent.Serial.ToString();
                panel.State = panelEvent.NewStates;
                panel.AlarmCount = panelEvent.AlarmCount;
                panel.DefectCount = panelEvent.DefectCount;
                panel.BlockedCount = panelEvent.BlockedCount;
                panel.PowerOn = panelEvent.PowerOnNew;
                // An empty text keeps the name already loaded.
                if (!string.IsNullOrEmpty(panelEvent.TextForLoaded))
                    panel.TextForLoaded = panelEvent.TextForLoaded;
                panel.UpdateIco();
                panel.UpdateName();
                panel.UpdateStatus();
                break;
            }
            case ZoneEvent zoneEvent:
            {
                var zone = GetElement($"Zone{zoneEvent.PanelAddress}.{zoneEvent.ZoneAddress}", () => new ZoneElement
                {
                    PanelAddress = zoneEvent.PanelAddress,
                    Address = zoneEvent.ZoneAddress,
                });
                zone.State = zoneEvent.NewState;
                zone.IsDefect = zoneEvent.IsDefect;
                // The zone type is derived from the State set just above.
                zone.UpdateType(zone.State);
                zone.UpdateIco();
                if (!string.IsNullOrEmpty(zoneEvent.TextForLoaded))
                    zone.TextForLoaded = zoneEvent.TextForLoaded;
                zone.UpdateName();
                zone.UpdateStatus();
                break;
            }
            case DeviceEvent deviceEvent:
            {
                var device = GetElement($"Device{deviceEvent.PanelAddress}.{deviceEvent.DeviceAddress}", () => new DeviceElement
                {
                    PanelAddress = deviceEvent.PanelAddress,
                    Address = deviceEvent.DeviceAddress,
                });
                device.State = deviceEvent.NewState;
                device.Flag = deviceEvent.NewFlag;
                // None keeps the type already known, for example one read earlier by
                // GetDeviceType.
                if (deviceEvent.DeviceType != EPollerDeviceType.None)
                    device.DeviceType = deviceEvent.DeviceType;
                // A missing serial leaves the stored one unchanged.
                if (deviceEvent.Serial.HasValue)
                    device.Serial = deviceEvent.Serial.Value.ToString();
                if (!string.IsNullOrEmpty(deviceEvent.TextForLoaded))
                    device.TextForLoaded = deviceEvent.TextForLoaded;
                device.UpdateName();
                device.UpdateStatus();
                break;
            }
            case AnalogSignalEvent analogEvent:
            {
                // An analog event for a device not seen before creates it, with only its address
                // set.
                var device = GetElement($"Device{analogEvent.PanelAddress}.{analogEvent.DeviceAddress}", () => new DeviceElement
                {
                    PanelAddress = analogEvent.PanelAddress,
                    Address = analogEvent.DeviceAddress,
                });
                // The signals are copied into a new dictionary, so later changes to the event's
                // dictionary do not reach the device.
                device.AnalogSignals = new Dictionary<TallaRen.Vesta.VestaSdk.Elements.State.EAnalogType, byte>(analogEvent.AnalogSignals);
                device.UpdateStatus();
                break;
            }
        }
    }

    /// <summary>
    /// The element of this id, added to the tree when it is new.
    /// </summary>
    private T GetElement<T>(string id, Func<T> create) where T : VestaElement
    {
        // The kind prefix in each key keeps panels, zones and devices apart, so the cast matches
        // what was stored; device and analog events share the "Device" key and both create a
        // DeviceElement.
        if (elementsById.TryGetValue(id, out var element))
            return (T)element;

        var result = create();
        elementsById[id] = result;
        Elements.Add(result);
        return result;
    }

    private void OnCollectEvents()
    {
        // CanExecute has checked that SelectedPanel is non-null; it is read once, before the modal
        // dialog opens.
        var panel = SelectedPanel!;
        var item = new CollectEventViewModel();

        // Closing or cancelling the dialog gives false or null, and nothing is loaded.
        if (DialogService.ShowDialog(new CollectEventWindow { DataContext = item }) != true)
            return;

        // The old archive rows are cleared before loading, so the new records are numbered from 1.
        ArchiveEvents.Clear();
        // IsCollectCount picks a load by record count; otherwise the load goes back to the chosen
        // date.
        if (item.IsCollectCount)
            sdk.StartLoadEvent(panel.Address, item.Count);
        else
            sdk.StartLoadEvent(panel.Address, item.DateTime);
    }

    private void OnExportToCsv()
    {
        var dialog = new Microsoft.Win32.SaveFileDialog
        {
            Filter = @"CSV (*.csv)|*.csv",
            FileName = "Events.csv",
        };

        // Cancelling the save dialog writes nothing.
        if (dialog.ShowDialog() != true)
            return;

        // The using declarations dispose the CsvWriter and then the StreamWriter when the method
        // ends. An exception while writing leaves this method and is not caught here.
        using var writer = new StreamWriter(dialog.FileName);
        // CsvHelper takes the field delimiter from the culture's list separator, so a culture
        // whose separator is ";" writes semicolon-separated files.
        using var csv = new CsvWriter(writer, CultureInfo.CurrentCulture);
        // EventMap decides which Event properties become columns, and their headers.
        csv.Context.RegisterClassMap<EventMap>();
        csv.WriteRecords(Events);
    }

    #endregion
}
