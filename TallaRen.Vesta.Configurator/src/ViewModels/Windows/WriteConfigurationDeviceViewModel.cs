/*
 * Finds which top-level devices need their configuration written, then writes the chosen ones over
 * a COM port. On load, one background task per root logical element builds that device's XML from
 * the database and stores it as NewConfig. Elements whose NewConfig differs from the stored config
 * are preselected. Writing holds a named mutex for the port while it reads hardware formats for
 * devices with format 0 and warns about unselected changed devices. It then has buildXMLService
 * turn the selection into write elements, which the shared WriteProgressViewModel writes inside a
 * modal progress window.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.Templates;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Monitoring.Service;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.VestaSdk;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Xml;
using TallaRen.Vesta.Configurator.BuilderXML;
using DevExpress.Mvvm;
using System.Threading;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

/// <summary>
/// ViewModel для WriteConfigurationDeviceWindow
/// </summary>
public sealed class WriteConfigurationDeviceViewModel : ViewModelBase
{
    #region Fields

    /// <summary>
    /// Receives the built WriteElements and serves as the progress window's DataContext.
    /// </summary>
    private readonly WriteProgressViewModel writeProgress;

    private readonly IRepositoryManager manager;

    private readonly IBuildXMLService buildXMLService;

    /// <summary>
    /// Used in the mutex name and for SDK initialization, and it must be non-empty for the write
    /// command to run.
    /// </summary>
    private string comPort;

    /// <summary>
    /// Passed to CreateConfigs; the constructor sets it to true.
    /// </summary>
    private bool isFastWrite;
    #endregion

    #region Properies

    public ObservableCollection<string> ComPorts { get; set; }

    public ObservableCollection<LogicalElement> RootElements { get; set; }

    /// <summary>
    /// Holds LogicalElement instances typed as object; OnWriteConfiguration casts each one back.
    /// The list is not observable, so a change must be announced by hand.
    /// </summary>
    public List<object> SelectedElements { get; set; }

    #region Services
    /// <summary>
    /// Resolved anew through GetService on each access.
    /// </summary>
    public DevExpress.Mvvm.ISplashScreenService SplashScreenService => GetService<DevExpress.Mvvm.ISplashScreenService>();
    #endregion
    #region Binding

    public string ComPort
    {
        get => comPort;
        set => SetValue(ref comPort, value);
    }

    public bool IsFastWrite
    {
        get => isFastWrite;
        set => SetValue(ref isFastWrite, value);
    }
    #endregion
    #endregion

    #region Constructors

    public WriteConfigurationDeviceViewModel(WriteProgressViewModel writeProgress,
                                                IRepositoryManager manager, IBuildXMLService buildXMLService)
    {
        RootElements = new ObservableCollection<LogicalElement>();
        SelectedElements = new List<object>();
        this.writeProgress = writeProgress;
        this.manager = manager;
        this.buildXMLService = buildXMLService;
        this.IsFastWrite = true;
    }

    #endregion

    #region Methods

    #region Commands

    /// <summary>
    /// DelegateCommand calls CanWriteConfiguration to enable or disable the command.
    /// </summary>
    public System.Windows.Input.ICommand WriteConfigurationCommand => new DelegateCommand(OnWriteConfiguration, CanWriteConfiguration);

    public System.Windows.Input.ICommand OnWindowLoadedCommand => new DelegateCommand(OnLoaded);

    #endregion

    #region Private methods
    /// <summary>
    /// Guards SelectedElements, which the parallel tasks in OnLoaded add to.
    /// </summary>
    private readonly object lockObject = new object();
    private void OnLoaded()
    {
        RootElements.Clear();
        // A fresh list drops the selection from an earlier load.
        SelectedElements = new List<object>();

        // Добавляем приборы, для которых нарисована логическая структура
        manager.AllLogicalElements.Where(item => item.Parent is null && item.Device?.State is true).ForEach(RootElements.Add);

        var globalTactics = this.manager.GlobalTactics;
        // These are top-level devices with a numeric serial number, and every builder call
        // receives them.
        var rootDevices = this.manager.AllDevices.Where(item => item.Parent is null && int.TryParse(item.SerialNumber, out var _)).ToList();
        var tasks = new List<Task>();
        // Each task builds its own XmlDocument, so the selection list is the only state the tasks
        // share.
        RootElements.ForEach(item =>
        {
            tasks.Add(Task.Run(() =>
            {
                try
                {
                    // Формирование конфигурации средствами БД
                    var output = new XmlDocument();
                    output.AppendChild(output.CreateXmlDeclaration("1.0", App.DefaultEncoding.WebName, null));

                    // Device is non-null here because only elements with Device?.State true were
                    // added.
                    switch (item.Device!.DeviceType.Mode)
                    {
                        // NewConfig takes the whole document text. CompareConfig returning false
                        // means it differs from the stored config, so the element is preselected.
                        case EDeviceMode.Panel: // Приборы на базе Centaury
                            if (item.Device is Panel panel)
                            {
                                var XPanel = ExportXML.AddPanelConfig(output, item.Device, panel.Format, rootDevices, globalTactics, manager);
                                output.AppendChild(XPanel.Element);

                                panel.NewConfig = output.InnerXml;
                                if (!panel.CompareConfig())
                                {
                                    lock (lockObject)
                                        SelectedElements.Add(item);
                                }
                            }
                            break;

                        case EDeviceMode.Keyboard: // Клавиатура
                            // This return leaves only this element's task, and the element is not
                            // selected.
                            if (item.Device.Keyboard is null) return;

                            var XKeyboard = ExportXML.AddKeyboardConfig(output, item.Device.Keyboard, item.Device.Keyboard.Format, rootDevices, manager);
                            output.AppendChild(XKeyboard.Element);

                            item.Device.Keyboard.NewConfig = output.InnerXml;
                            if (!item.Device.Keyboard.CompareConfig())
                            {
                                lock (lockObject)
                                    SelectedElements.Add(item);
                            }
                            break;

                        case EDeviceMode.IC: // Приборы на базе Modbus
                            // A device in IC mode that is not a Modbus instance is skipped the
                            // same way.
                            if (!(item.Device is Modbus modbus)) return;

                            var XmlModbus = ExportXML.AddModbusConfig(output, item.Device);
                            output.AppendChild(XmlModbus);

                            modbus.NewConfig = output.InnerXml;
                            if (!modbus.CompareConfig())
                            {
                                lock (lockObject)
                                    SelectedElements.Add(item);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failed build is logged and leaves that element unselected, without
                    // stopping the other tasks.
                    App.Logger.Error(ex);
                }

            }));
        });

        // Blocks the caller until every build finishes. The property is then raised because the
        // list was filled in place.
        Task.WaitAll(tasks.ToArray());
        RaisePropertiesChanged(nameof(SelectedElements));
    }

    private void OnWriteConfiguration()
    {
        // A named system mutex per port lets only one write use a given COM port at a time, across
        // processes.
        Mutex mutex = new Mutex(false, "LockComPort" + ComPort);
        try
        {
            // Waits without a timeout, and the finally block releases the mutex even on the early
            // returns below.
            mutex.WaitOne();

            // Девайсы, для которых нужно записать конфигурацию 
            var writeDevice = SelectedElements.Select(item => ((LogicalElement)item).Device).ToList();

            // Все сетевые панели, для которых их девайс был измененён
            var editPanels = writeDevice.Where(item => item.DeviceType.Mode == EDeviceMode.Panel).Cast<Panel>().ToList();

            // Все сетевые клавиатуры, для которых их девайс был измененён
            var editKbds = writeDevice.Where(item => item.DeviceType.Mode == EDeviceMode.Keyboard).ToList();

            // Все modbus приборы, для которых их девайс был измененён
            var modbusDevices = writeDevice.Where(item => item.DeviceType.Mode == EDeviceMode.IC).ToList();

            // Для всех панелей и клавиатур с "Format" == 0 - необходимо обновить до актуального
            var activeNetDevices = manager.AllDevices.Where(item => item.Parent is null && int.TryParse(item.SerialNumber, out var _)).ToList();
            // Union removes duplicates. For example, two edited panels (one with Format 0) plus
            // one keyboard with Format 0 send two devices to UpdateFormat. A false result aborts
            // the write.
            if (UpdateFormat(editPanels.Where(item => item.Format == 0).Union(editKbds.Where(item => item.Keyboard!.Format == 0)).ToList()) is false)
                return;

            // Если были изменены несетевые устройства - показать предупреждение
            var warning = activeNetDevices.Where(item => !writeDevice.Contains(item) && ((item as Panel)?.CompareConfig() == false || item.Keyboard?.CompareConfig() == false)).ToList();
            // These unselected devices still show a differing config through the NewConfig set in
            // OnLoaded. Each is named by TextForLoading, or by address and name when that is
            // empty.
            if (warning.Any())
                Ask.Warning(string.Format(ResManager.NeedWriteConfig, string.Join(", ", warning.Select(item => !string.IsNullOrEmpty(item.TextForLoading) ? item.TextForLoading : item.AddressString + " " + item.Name))));

            // Проверить, нужно ли выполнять process
            var isNeedWritePanel = ExportXML.IsNeedReturn(editPanels, editKbds);
            // Item1 true stops the write; Item2 and Item3 hold the panels and keyboards to write.
            if (isNeedWritePanel.Item1)
                return;

            // Необходимо записать выбранные панели, клавиатуры и несетевые приборы
            var build = buildXMLService.CreateConfigs(isNeedWritePanel.Item2.Union(isNeedWritePanel.Item3).Union(modbusDevices).ToList(), ComPort, IsFastWrite, SplashScreenService);
            // Item2 true means the build was aborted, and an empty element list leaves nothing to
            // write.
            if (build.Item2)
                return;

            if (!build.Item1.Any())
                return;

            // Запись полученного массива будет осуществляться через окно прогресса
            writeProgress.WriteElements = new ObservableCollection<WriteElement>(build.Item1);
            // Clears the log from any earlier write before the window opens.
            writeProgress.Output = string.Empty;

            // Отображаем окно с Progress bar
            var progressWindow = new ProgressWindow
            {
                Title = ResManager.WriteProgressDevice,
                DataContext = writeProgress,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                Owner = App.CurrentWindow
            };
            // The window is modal, so the mutex stays held until it closes.
            progressWindow.ShowDialog();
        }
        finally
        {
            mutex.ReleaseMutex();
        }
    }

    /// <summary>
    /// Обновить формат панелей и клавиатур
    /// </summary>
    /// <param name="devices">Панели и клавиатуры для обновлениия формата</param>
    /// <returns>false - произошла ошибка (операция прервана)</returns>
    private bool UpdateFormat(IReadOnlyCollection<Device> devices)
    {
        // Панели и клавиатуры с актуальным форматом - продолжается запись
        if (devices.Count == 0)
            return true;

        // Every exit path after this point hides the splash screen again.
        SplashScreenService.ShowSplashScreen();
        // The using declaration disposes the SDK when the method returns.
        using var sdk = new PanelSdk();

        // Порт не открыт, нет соединения с панелью - отмена записи
        if (!sdk.Initialize(ComPort, PanelSdk.DefaultAddress, new NLogLogger(App.Logger), false))
        {
            // A port that fails to initialize cancels the write before any device is queried.
            SplashScreenService.HideSplashScreen();
            Ask.Failed(ResManager.ComPortNoConnect);
            return false;
        }

        try
        {
            // Select is lazy, so the conversion runs inside the task below. A non-numeric serial
            // throws there and ends in the catch block.
            var serials = devices.Select(it => (uint)Convert.ToInt32(it.SerialNumber));
            // Result blocks until the versions arrive. A failure surfaces as an exception that the
            // catch below handles.
            var panels = Task.Run(() => sdk.GetVersions(serials.ToList())).Result;

            // Обновление формата для панелей и клавиатур
            panels.ToList().ForEach(item =>
            {
                // Replies are matched by serial-number text. A reply with no matching device gives
                // a null mode and hits no case.
                var device = devices.FirstOrDefault(it => it.SerialNumber == item.Id.ToString());
                switch (device?.DeviceType.Mode)
                {
                    // Формат панели
                    case EDeviceMode.Panel:
                        if (device is Panel panel)
                            panel.Format = item.Format != 0 ? item.Format : panel.Format;
                        break;

                    // Формат клавиатуры
                    case EDeviceMode.Keyboard:
                        // Keyboard is non-null for Keyboard-mode devices because UpdateFormat's
                        // caller already read Keyboard.Format on them.
                        device.Keyboard!.Format = item.Format != 0 ? item.Format : device.Keyboard.Format;
                        break;
                }
            });

            // Панели и клавитуры с новым форматом - продолжается запись
            SplashScreenService.HideSplashScreen();
            return true;
        }

        // Неудачная попытка обновить формат - отмена записи
        catch
        {
            // Any error while reading versions cancels the write with the same connection message.
            SplashScreenService.HideSplashScreen();
            Ask.Failed(ResManager.ComPortNoConnect);
            return false;
        }
    }

    /// <summary>
    /// Needs a port and at least one selected element.
    /// </summary>
    private bool CanWriteConfiguration() => !string.IsNullOrEmpty(this.ComPort) && this.SelectedElements?.Count > 0;
    #endregion

    #endregion
}
