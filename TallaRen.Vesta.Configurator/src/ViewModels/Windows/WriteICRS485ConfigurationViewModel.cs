/*
 * Dialog state for writing a Modbus configuration to a device over a COM port. The command is
 * enabled only when both ComPort and SNumber are non-empty. Running it takes a named mutex for
 * that port and builds the XML config and its file name through IBuildXMLService. It then
 * describes one write job with command-line arguments, hands the job to the shared
 * WriteProgressViewModel and shows a modal progress window. The mutex is released once the window
 * has closed.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

using DevExpress.Mvvm;

using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

public sealed class WriteICRS485ConfigurationViewModel : ViewModelBase
{
    private WriteProgressViewModel writeProgress;
    private IBuildXMLService buildXMLService;

    private string comPort;
    private bool isFastWrite;
    private string sNumber;

    public WriteICRS485ConfigurationViewModel(WriteProgressViewModel writeProgress, IBuildXMLService buildXMLService)
    {
        this.writeProgress = writeProgress;
        this.buildXMLService = buildXMLService;

        // Fast write starts switched on, which adds the /V2 switch to the write arguments.
        IsFastWrite = true;
    }

    /// <summary>
    /// MinAddr and MaxAddr expose the Modbus serial number range from DeviceInfoHelper's table.
    /// </summary>
    public static int MinAddr =>
        DeviceInfoHelper.DeviceInfos[EDeviceType.Modbus].MinSerialNumber;

    public static int MaxAddr =>
        DeviceInfoHelper.DeviceInfos[EDeviceType.Modbus].MaxSerialNumber;

    public ObservableCollection<string> ComPorts { get; set; }

    public string ComPort
    {
        get => comPort;
        set => SetValue(ref comPort, value);
    }

    public string SNumber
    {
        get => sNumber;
        set => SetValue(ref sNumber, value);
    }

    public bool IsFastWrite
    {
        get => isFastWrite;
        set => SetValue(ref isFastWrite, value);
    }

    public ICommand WriteConfigurationCommand =>
        new DelegateCommand(OnWriteConfiguration, CanWriteConfiguration);

    private void OnWriteConfiguration()
    {
        // The name carries the port, e.g. "LockComPortCOM3", so writes that use the same name wait
        // on each other while other ports go ahead.
        var mtx = new Mutex(false, "LockComPort" + ComPort);

        try
        {
            // WaitOne blocks the calling thread until no other holder owns this port's mutex.
            mtx.WaitOne();
            var modbus = new Modbus { SerialNumber = SNumber, Type = EDeviceType.Modbus };
            var xmlFile = buildXMLService.GetWriteFileName(SNumber, AppDomain.CurrentDomain.BaseDirectory);
            var xmlDoc = buildXMLService.CreateModbusConfig(modbus, AppDomain.CurrentDomain.BaseDirectory, true);

            var elements = new List<WriteElement>
                           {
                               new ()
                               {
                                   // With ComPort "COM3" the arguments become /COM3 /V2 /F "file"
                                   // for fast write, or /COM3 /F "file" otherwise. NewConfig holds
                                   // the generated XML text.
                                   Name = BuildXMLService.GetProgressName(modbus),
                                   Arguments = $"/{ComPort}{(IsFastWrite ? " /V2" : string.Empty)} /F \"{xmlFile}\"",
                                   RootDevice = modbus,
                                   NewConfig = xmlDoc.InnerXml,
                                   FilePath = xmlFile,
                               },
                           };

            // Replacing WriteElements and clearing Output resets the shared progress model before
            // each run.
            writeProgress.WriteElements = new ObservableCollection<WriteElement>(elements);
            writeProgress.Output = string.Empty;

            var progressWindow = new ProgressWindow
            {
                Title = ResManager.WriteProgressDevice,
                DataContext = writeProgress,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = App.CurrentWindow,
            };

            // ShowDialog blocks until the window closes, so the port mutex is held for the whole
            // write.
            progressWindow.ShowDialog();
        }
        finally
        {
            mtx.ReleaseMutex();
        }
    }

    /// <summary>
    /// Also decides whether WriteConfigurationCommand is enabled: both the port and the serial
    /// number must be filled in.
    /// </summary>
    private bool CanWriteConfiguration() =>
        !string.IsNullOrEmpty(ComPort) && !string.IsNullOrEmpty(SNumber);
}
