/*
 * Opens the modal windows of the configuration jobs, each bound to the view model the caller
 * passes in and centred on the current main window. The jobs that talk over serial ports get the
 * list of port names present at the moment of opening, and the import view model is cleared first.
 * The bool results are true only when the dialog service returns true for the window.
 */
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Windows;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Windows;
using TallaRen.Vesta.Configurator.Views.Window;
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Opens the windows of the configuration jobs (write to devices, read from devices, export to
/// and import from XML files, firmware versions) with their view models.
/// </summary>
internal sealed class ConfigurationService : IConfigurationService
{
    private readonly IDialogService dialogService;

    public ConfigurationService(IDialogService dialogService)
    {
        this.dialogService = dialogService;
    }

    public bool ExportConfiguration(WriteConfigurationDeviceViewModel writeConfiguration)
    {
        // Ports are read on every call, so a port plugged in after startup is offered.
        writeConfiguration.ComPorts = GetComPorts();
        return Show(new WriteConfigurationDeviceWindow { DataContext = writeConfiguration });
    }

    public bool ImportConfiguration(ReadConfigurationDeviceViewModel readConfiguration)
    {
        readConfiguration.ComPorts = GetComPorts();
        return Show(new ReadConfigurationDeviceWindow { DataContext = readConfiguration });
    }

    public bool ExportConfiguration(ExportConfigurationViewModel exportConfiguration) =>
        Show(new ExportConfigurationWindow { DataContext = exportConfiguration });

    public bool ImportConfiguration(ImportConfigurationViewModel importConfiguration)
    {
        // The paths of a previous import are not offered again.
        importConfiguration.Clear();
        return Show(new ImportConfigurationWindow { DataContext = importConfiguration });
    }

    public void GetVersion(GetVersionViewModel version)
    {
        version.ComPorts = GetComPorts();
        // The result of the version window is not used.
        Show(new GetVersionWindow { DataContext = version });
    }

    /// <summary>
    /// Owner is set before showing so that CenterOwner has a window to centre on; a false or null
    /// dialog result both count as not accepted.
    /// </summary>
    private bool Show(ThemedWindow window)
    {
        window.Owner = App.CurrentWindow;
        window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        return dialogService.ShowDialog(window) == true;
    }

    private static ObservableCollection<string> GetComPorts() => new(SerialPort.GetPortNames());
}
