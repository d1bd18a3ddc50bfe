/*
 * Drives the main window of a Modbus monitoring tool: it holds 2048 registers, talks to a device
 * over a serial port and offers commands that send zone, device and panel actions through
 * ModbusSDK. OnConnect builds the SDK and a cancellation source and starts Loop on a background
 * task. Loop copies address values into each register's WriteValue and state values into ReadValue
 * on the UI thread, then raises MonitoringStatus. Action commands are enabled only while connected
 * with a register of the right type selected, and some read the low six bits of ReadValue to
 * choose. OnDisconnect cancels the loop, disposes the SDK and clears every register.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Monitoring.Model;
using TallaRen.Vesta.Monitoring.Models;
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using TallaRen.Vesta.Monitoring.ViewModel;
using TallaRen.Vesta.Monitoring.Views.Window;
using TallaRen.Vesta.ModbusMonitoring.Model;
using TallaRen.Vesta.ModbusMonitoring.Properties;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using ModbusProtocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace TallaRen.Vesta.ModbusMonitoring.ViewModel;

internal sealed class MainViewModel : ViewModelBase
{
    #region private

    /// <summary>
    /// Replaced on each connect and cancelled on connect or disconnect; the running Loop keeps its
    /// own token, not this field.
    /// </summary>
    private CancellationTokenSource? cancelTokenSource;
    private Register? selectedRegister;
    /// <summary>
    /// Null until the first connect and left disposed after a disconnect; action handlers
    /// dereference it with !, relying on their IsConnect predicates to stop them from running in
    /// those states.
    /// </summary>
    private ModbusSDK? modbusSdk;
    private bool isConnect;
    private ThemeViewModel? selectedTheme;
    private string? monitoringStatusText;
    private bool isShowRegisterValue;

    /// <summary>
    /// State codes compared against ReadValue &amp; 63, the low six bits of a register's read
    /// value, in the command predicates.
    /// </summary>
    private const int ZoneAutoOff = 1;
    private const int ZoneLaunchAutoOff = 5;
    private const int ZoneDelayLaunch = 6;
    private const int ZoneBlocked = 10;
    private const int DeviceBlocked = 12;

    #endregion

    public IDialogService DialogService { get; }

    public MainViewModel(IDialogService dialogService)
    {
        // The list is filled once here and never resized, so Loop and OnDisconnect can walk it
        // without locking as long as they do so on the UI thread.
        Registers = new List<Register>();

        ConnectionSetting = new();

        // Creates one Register for each value 1 through 2048; Loop finds registers by Number, so
        // polled keys with no matching register are dropped.
        Enumerable.Range(1, 2048).ForEachM(item => Registers.Add(new Register(item)));

        ComPorts = new ObservableCollection<string>(SerialPort.GetPortNames());

        DialogService = dialogService;
    }

    public List<Register> Registers { get; }

    public Register? SelectedRegister
    {
        get { return selectedRegister; }

        set { SetValue(ref selectedRegister, value); }
    }

    public bool IsConnect
    {
        get { return isConnect; }

        set { SetValue(ref isConnect, value); }
    }

    public bool IsShowRegisterValue
    {
        get { return isShowRegisterValue; }

        set { SetValue(ref isShowRegisterValue, value); }
    }

    public ConnectionSetting ConnectionSetting { get; }

    public ObservableCollection<string> ComPorts { get; }

    public ICollectionView Themes
    {
        get
        {
            // Builds a new view over four fixed themes on every get, so selection and grouping are
            // not kept between reads.
            var result = CollectionViewSource.GetDefaultView(
                Theme.Themes
                    .Where(theme => theme.Name is "Office2019Colorful" or
                        "Office2019DarkGray" or "Win11Dark" or "Win11Light")
                    .Select(t => new ThemeViewModel(t)).ToArray());

            // Groups the theme entries by the Category of each ThemeViewModel's Theme.
            result.GroupDescriptions.Add(new PropertyGroupDescription("Theme.Category"));

            return result;
        }
    }

    public ThemeViewModel? SelectedTheme
    {
        get { return selectedTheme; }

        set { SetValue(ref selectedTheme, value); }
    }

    #region Commands

    /// <summary>
    /// Builds all eleven action commands afresh on each read; it is used only to feed the commands
    /// description dialog.
    /// </summary>
    private IEnumerable<Command> Commands =>
        new List<Command>
        {
            UnblockCommandElement,
            BlockCommandElement,
            AutoOnCommandElement,
            AutoOffCommandElement,
            ResetAllCommandElement,
            ResetCommandElement,
            DisableNotificationCommandElement,
            DisableSmokeCommandElement,
            DelayedStartCommandElement,
            StartWithoutDelayCommandElement,
            SuspendLaunchCommandElement
        };

    /// <summary>
    /// The parameter is the register to write; the command is enabled only while connected.
    /// </summary>
    public ICommand RefreshCommand =>
        new DelegateCommand<object>(
            OnRefresh,
            _ => IsConnect);

    /// <summary>
    /// Connecting needs a chosen COM port, which OnConnect passes to the SDK with the
    /// null-forgiving operator.
    /// </summary>
    public ICommand ConnectCommand =>
        new DelegateCommand(
            OnConnect,
            () => !string.IsNullOrEmpty(ConnectionSetting.ComPort));

    public ICommand DisconnectCommand =>
        new DelegateCommand(OnDisconnect);

    public string? MonitoringStatusText
    {
        get { return monitoringStatusText; }
        set { SetProperty(ref monitoringStatusText, value); }
    }

    /// <summary>
    /// The getter also sets MonitoringStatusText as a side effect, so the text only follows the
    /// colour when this property is read, as after the RaisePropertyChanged calls in Loop and
    /// OnDisconnect.
    /// </summary>
    public SolidColorBrush MonitoringStatus
    {
        get
        {
            if (IsConnect)
            {
                // Yellow while nothing has been written yet, for example right after connect when
                // every WriteValue is still 0.
                if (Registers.All(item => item.WriteValue == 0))
                {
                    MonitoringStatusText = ResManager.InitState;
                    return new (Color.FromRgb(255, 255, 0));
                }

                // Also yellow if any register with a written value still reads 0; for example
                // WriteValue 3 with ReadValue 0 on one register keeps the status yellow even if
                // all the others match.
                if (Registers.Where(item => item.WriteValue != 0).Any(item => item.ReadValue == 0))
                {
                    MonitoringStatusText = ResManager.InitState;
                    return new (Color.FromRgb(255, 255, 0));
                }

                // Green only when connected, at least one register has a WriteValue, and each such
                // register has a nonzero ReadValue.
                MonitoringStatusText = ResManager.OkZoneState;
                return new (Color.FromRgb(0, 255, 0));
            }

            MonitoringStatusText = ResManager.NotConnectState;

            return new (Color.FromRgb(255, 0, 0));
        }
    }

    #region ResetAll

    public Command ResetAllCommandElement => new
    (
        ResManager.ResetAllCommand,
        ResManager.ResetAllDescription,
        Application.Current.FindResource("ResetAllSvg")?.ToString(),
        new DelegateCommand(OnResetAll, () => IsConnect),
        new List<ECommandType>()
    );

    #endregion

    #region Disable smoke

    public Command DisableSmokeCommandElement => new
    (
        ResManager.DisableSmokeCommand,
        ResManager.DisableSmokeDescription,
        Application.Current.FindResource("DisableSmokeSvg")?.ToString(),
        new DelegateCommand(OnDisableSmoke, IsPanel),
        new List<ECommandType>()
    );

    #endregion

    #region Disabling alerts

    public Command DisableNotificationCommandElement => new
    (
        ResManager.DisableNotificationCommand,
        ResManager.DisableNotificationDescription,
        Application.Current.FindResource("DisableNotificationSvg")?.ToString(),
        new DelegateCommand(OnDisablingAlerts, IsPanel),
        new List<ECommandType>()
    );

    #endregion

    #region Reset

    public Command ResetCommandElement => new
    (
        ResManager.ResetCommand,
        ResManager.ResetDescription,
        Application.Current.FindResource("ResetSvg")?.ToString(),
        new DelegateCommand(OnReset, IsZoneOrDevice),
        new List<ECommandType>()
    );

    #endregion

    #region AutoOff

    /// <summary>
    /// AutoOff is enabled for a zone that is not already in state 1 or 5; AutoOn below is its exact
    /// opposite.
    /// </summary>
    public Command AutoOffCommandElement => new
    (
        ResManager.AutoOffCommand,
        ResManager.AutoOffDescription,
        Application.Current.FindResource("AutoOffSvg")?.ToString(),
        new DelegateCommand
        (
            OnAutoOff,
            () => IsZone() &&
                  (SelectedRegister!.ReadValue & 63) is not ZoneAutoOff and not ZoneLaunchAutoOff
        ),
        new List<ECommandType> {ECommandType.AutoOff}
    );

    #endregion

    #region AutoOn

    public Command AutoOnCommandElement => new
        (
            ResManager.AutoOnCommand,
            ResManager.AutoOffDescription,
            Application.Current.FindResource("AutoOnSvg")?.ToString(),
            new DelegateCommand
            (
                OnAutoOn,
                () => IsZone() && (SelectedRegister!.ReadValue & 63) is ZoneAutoOff or ZoneLaunchAutoOff
            ),
            new List<ECommandType> { ECommandType.AutoOff }
        );

    #endregion

    #region DelayedStart

    public Command DelayedStartCommandElement => new
    (
        ResManager.DelayedStartCommand,
        ResManager.DelayedStartDescription,
        Application.Current.FindResource("DelayedStartSvg")?.ToString(),
        new DelegateCommand(OnDelayedStart, IsZone),
        new List<ECommandType> {ECommandType.DelayedStart}
    );

    #endregion

    #region SuspendLaunch

    public Command SuspendLaunchCommandElement => new
        (
            ResManager.SuspendLaunchCommand,
            ResManager.DelayedStartDescription,
            Application.Current.FindResource("SuspendLaunchSvg")?.ToString(),
            new DelegateCommand
            (
                OnSuspendLaunch,
                () => IsZone() && (SelectedRegister!.ReadValue & 63) == ZoneDelayLaunch
            ),
            new List<ECommandType> { ECommandType.DelayedStart }
        );

    #endregion

    #region StartWithoutDelay

    public Command StartWithoutDelayCommandElement => new
    (
        ResManager.StartWithoutDelayCommand,
        ResManager.StartWithoutDelayDescription,
        Application.Current.FindResource("StartWithoutDelaySvg")?.ToString(),
        new DelegateCommand(OnStartWithoutDelay, IsZone),
        new List<ECommandType>()
    );

    #endregion

    #region Block Command

    /// <summary>
    /// The expected blocked code depends on the type: 10 for a zone, 12 for a device. For example a
    /// zone with ReadValue 74 gives 74 &amp; 63 = 10, so Block is disabled and Unblock is enabled.
    /// The ! on SelectedRegister is reached only after IsZoneOrDevice has confirmed it is not null.
    /// </summary>
    private ICommand BlockCommand =>
        new DelegateCommand(
            OnBlock,
            () => IsZoneOrDevice() && !(SelectedRegister!.Type == EType.Zone
                                            ? (SelectedRegister!.ReadValue & 63) == ZoneBlocked
                                            : (SelectedRegister!.ReadValue & 63) == DeviceBlocked));

    public Command BlockCommandElement => new
    (
        ResManager.BlockCommand,
        ResManager.BlockDescription,
        Application.Current.FindResource("BlockSvg")?.ToString(),
        BlockCommand,
        new List<ECommandType> {ECommandType.Block}
    );

    #endregion

    #region Unblock Command

    /// <summary>
    /// Mirrors BlockCommand's test without the negation, so at most one of Block and Unblock is
    /// enabled for a given register.
    /// </summary>
    private ICommand UnblockCommand =>
        new DelegateCommand(
            OnUnblock,
            () => IsZoneOrDevice() && (SelectedRegister!.Type == EType.Zone 
                                           ? (SelectedRegister!.ReadValue & 63) == ZoneBlocked 
                                           : (SelectedRegister!.ReadValue & 63) == DeviceBlocked));

    public Command UnblockCommandElement => new
    (
        ResManager.UnblockCommand,
        ResManager.BlockDescription,
        Application.Current.FindResource("UnblockSvg")?.ToString(),
        UnblockCommand,
        new List<ECommandType> {ECommandType.Block}
    );

    #endregion

    #region Action

    private void OnResetAll()
    {
        modbusSdk!.ResetAll();
    }

    private void OnReset()
    {
        // Only zones and devices reach here through the IsZoneOrDevice predicate; any other type
        // would send nothing.
        switch (SelectedRegister!.Type)
        {
            case EType.Zone:
                // A missing panel address or zone address is sent as 0 through GetValueOrDefault.
                modbusSdk!.ResetAlarmZone(SelectedRegister.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
                break;
            case EType.Device:
                modbusSdk!.ResetDevice(SelectedRegister.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
                break;
        }
    }

    private void OnAutoOn()
    {
        modbusSdk!.AutoOnZone(SelectedRegister!.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
    }

    private void OnAutoOff()
    {
        modbusSdk!.AutoOffZone(SelectedRegister!.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
    }

    private void OnDelayedStart()
    {
        modbusSdk!.DelayedStartZone(SelectedRegister!.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
    }

    private void OnStartWithoutDelay()
    {
        modbusSdk!.StartWithoutDelayZone(SelectedRegister!.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
    }

    private void OnSuspendLaunch()
    {
        modbusSdk!.SuspendLaunchZone(SelectedRegister!.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
    }

    private void OnBlock()
    {
        switch (SelectedRegister!.Type)
        {
            case EType.Zone:
                modbusSdk!.BlockZone(SelectedRegister.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
                break;
            case EType.Device:
                modbusSdk!.BlockDevice(SelectedRegister.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
                break;
        }
    }

    private void OnUnblock()
    {
        switch (SelectedRegister!.Type)
        {
            case EType.Zone:
                modbusSdk!.UnblockZone(SelectedRegister.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
                break;
            case EType.Device:
                modbusSdk!.UnblockDevice(SelectedRegister.PanelAddress.GetValueOrDefault(), SelectedRegister.Address.GetValueOrDefault());
                break;
        }
    }

    private void OnDisablingAlerts()
    {
        modbusSdk!.DisableNotification();
    }

    private static void OnDisableSmoke()
    {
    }   

    #endregion

    #region Predicate

    /// <summary>
    /// Each predicate requires IsConnect, and the ?. comparison is false when nothing is selected,
    /// so later ! uses in the same &amp;&amp; chain never see null.
    /// </summary>
    private bool IsPanel()
    {
        return IsConnect && SelectedRegister?.Type == EType.Panel;
    }

    private bool IsZone()
    {
        return IsConnect && SelectedRegister?.Type == EType.Zone;
    }

    private bool IsZoneOrDevice()
    {
        return IsConnect && (SelectedRegister?.Type == EType.Zone || SelectedRegister?.Type == EType.Device);
    }

    #endregion

    #endregion

    #region ApplicationWindow

    public ICommand OnWindowClosingCommand =>
        new DelegateCommand(OnWindowClosing);

    private void OnWindowClosing()
    {
        // With no theme chosen, the saved theme stays.
        Settings.Default.Theme = SelectedTheme?.Theme.Name ?? Settings.Default.Theme;
        Settings.Default.Save();
    }

    public static ICommand OnWindowInitializedCommand =>
        new DelegateCommand(OnWindowInitialized);

    private static void OnWindowInitialized()
    {
        // Upgrade pulls settings saved by an earlier build of the application; clearing the flag
        // and saving makes this run only once.
        if (Settings.Default.UpgradeRequired)
        {
            Settings.Default.Upgrade();
            Settings.Default.UpgradeRequired = false;
            Settings.Default.Save();
        }

        // Applies the stored theme name at startup, which OnWindowClosing later overwrites when a
        // theme has been picked.
        ApplicationThemeHelper.ApplicationThemeName = Settings.Default.Theme;
        ApplicationThemeHelper.SaveApplicationThemeName();
    }

    #endregion

    #region AboutCommand

    public ICommand AboutCommand =>
        new DelegateCommand(OnAbout);

    private void OnAbout()
    {
        // The version shown is the one of the running assembly.
        var item = new AboutViewModel(
            ResManager.PollerModbus,
            Assembly.GetExecutingAssembly().GetName().Version.ToString(),
            ResManager.Company,
            ResManager.CompanyEmail,
            ResManager.CompanyWeb,
            ResManager.CompanyPhone);

        var dialog = DialogService;


        dialog.ShowDialog(new AboutWindow
        {
            DataContext = item
        });
    }

    #endregion

    #region Show/Hide register value

    /// <summary>
    /// These two commands only toggle the IsShowRegisterValue flag that the view binds to.
    /// </summary>
    public ICommand ShowRegisterCommand => 
        new DelegateCommand(() => IsShowRegisterValue = true);

    public ICommand HideRegisterCommand => 
        new DelegateCommand(() => IsShowRegisterValue = false);

    #endregion

    #region Exit

    public ICommand ExitCommand => 
        new DelegateCommand(() => Application.Current.Shutdown());

    #endregion

    #region SystemsStatesCommand

    public ICommand SystemsStatesCommand => 
        new DelegateCommand(OnSystemsStates);

    private void OnSystemsStates()
    {
        var item = new SystemsStatesViewModel();
        
        var dialog = DialogService;

        dialog.ShowDialog(new TallaRen.Vesta.Monitoring.View.SystemsStatesWindow
        {
            DataContext = item
        });
    }

    #endregion

    #region CommandsDescriptionCommand

    public ICommand CommandsDescriptionCommand => 
        new DelegateCommand(OnCommandsDescription);

    private void OnCommandsDescription()
    {
        // Hands the freshly built command list to the dialog so each action's name, description
        // and icon can be shown.
        var item = new CommandsDescriptionViewModel(Commands);
        
        var dialog = DialogService;

        dialog.ShowDialog(new TallaRen.Vesta.Monitoring.View.CommandsDescriptionWindow
        {
            DataContext = item
        });
    }

    #endregion

    #region PopupOpeningCommand

    public ICommand PopupOpeningCommand => 
        new DelegateCommand(UpdateComports);

    private void UpdateComports()
    {
        // Refilled in place so existing bindings keep the same list instance and see the change.
        ComPorts.Clear();
        SerialPort.GetPortNames().ForEachM(ComPorts.Add);
    }

    #endregion

    #region Methods

    private void OnRefresh(object? item)
    {
        // The command parameter comes from the view; anything that is not a Register is ignored.
        if (item is not Register register)
        {
            return;
        }

        // CalcValue runs before the write so that WriteNumber and WriteValue reflect the
        // register's current input.
        register.CalcValue();

        modbusSdk!.WriteAddress(register.WriteNumber, register.WriteValue, register.Number);
    }

    private void OnDisconnect()
    {
        // Cancellation makes Loop's next wait return true, so the background task ends after its
        // current step.
        cancelTokenSource?.Cancel();
        modbusSdk?.Dispose();

        // Clearing runs on the calling UI thread, the same thread Loop uses to update registers.
        Registers.ForEach(item => 
        {
            item.Clear();
        });

        // Turning this off disables every command whose predicate checks IsConnect.
        IsConnect = false;
        
        // Forces the status brush to be read again, which turns it red and sets the not connected
        // text.
        RaisePropertyChanged(nameof(MonitoringStatus));
    }

    private void OnConnect()
    {
        // Reconnecting stops any earlier loop and SDK before creating new ones, so two pollers
        // never share the port. The loop is handed its own token and SDK, so a later reconnect
        // cannot switch it over to the new ones.
        cancelTokenSource?.Cancel();
        modbusSdk?.Dispose();
        // The slave address setting is converted with Convert.ToInt32, so a value that cannot be
        // parsed throws here before any loop starts.
        modbusSdk = new (ConnectionSetting.ComPort!, ConnectionSetting.BaudRateInt, ConnectionSetting.Parity,
            Convert.ToInt32(ConnectionSetting.SlaveAddress));
        cancelTokenSource = new ();
        CancellationToken token = cancelTokenSource.Token;
        ModbusSDK sdk = modbusSdk;
        Task.Run(() => Loop(token, sdk));
        // Set after the loop is started, so the status stays red until this point and then follows
        // the first poll.
        IsConnect = true;
    }

    /// <summary>
    /// The outer loop waits 1 second, clears all registers and then enters the inner poll. If a
    /// poll throws, control drops out of the inner loop to the catch, waits another second, clears
    /// the registers and starts polling again. Cancelling the token makes either WaitOne return
    /// true and ends both loops.
    /// </summary>
    private void Loop(CancellationToken token, ModbusSDK sdk)
    {
        while (!token.WaitHandle.WaitOne(1000))
        {
            try
            { 
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Registers.ForEach(item => item.Clear());
                });

                // Polls every 2 seconds: address registers first, then state registers, then a
                // status refresh.
                while (!token.WaitHandle.WaitOne(2000))
                {
                    {
                        // The SDK calls run on the background thread; only the register updates
                        // are sent to the UI thread.
                        Dictionary<int, ushort> addressRegisters = sdk.GetAddressRegisters();

                        // Dispatcher.Invoke blocks until the UI thread has applied the values, so
                        // updates from one poll never overlap the next.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            addressRegisters.ForEachM(item =>
                            {
                                // A linear search per key across up to 2048 registers; keys with
                                // no matching Number are skipped.
                                Register? register = Registers.FirstOrDefault(it => it.Number == item.Key);

                                if (register != null)
                                {
                                    register.WriteValue = item.Value;
                                }
                            });
                        });
                    }

                    {
                        Dictionary<int, ushort> stateRegisters = sdk.GetStateRegisters();

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            stateRegisters.ForEachM(item =>
                            {
                                Register? register = Registers.FirstOrDefault(it => it.Number == item.Key);

                                if (register != null)
                                {
                                    register.ReadValue = item.Value;
                                }
                            });
                        });

                        // Raised after both dictionaries are applied, so the status compares
                        // WriteValue and ReadValue from the same poll.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            RaisePropertyChanged(nameof(MonitoringStatus));
                        });
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }

    #endregion
}
