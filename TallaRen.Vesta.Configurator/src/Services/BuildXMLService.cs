/*
 * Builds one XML configuration document per root device and saves it as serial.xml in a target
 * folder. Each single-device Create method starts a document with an XML declaration, lets
 * ExportXML add the device's element and saves it; for panels and keyboards it also returns the
 * config object ExportXML reports. CreateConfigs runs these over a list of devices into WriteDocs
 * under the program folder and turns each saved file into a WriteElement with the command-line
 * arguments of its write job. Its flag is true when the run stopped, by user choice or by an
 * exception, and false when every device was processed.
 */
using System.IO;
using System.Xml;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Configurator.BuilderXML;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.Templates;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Writes the XML configuration files of root devices: into a chosen folder (export) or into the
/// write folder next to the program, with the D2_write.exe job of each device (write to devices).
/// </summary>
internal sealed class BuildXMLService : IBuildXMLService
{
    /// <summary>
    /// Folder name under AppContext.BaseDirectory used by CreateConfigs; Save opens files without
    /// append, so an earlier file for the same serial is overwritten.
    /// </summary>
    private const string WriteFolder = "WriteDocs";

    private readonly IRepositoryManager manager;

    public BuildXMLService(IRepositoryManager manager)
    {
        this.manager = manager;
    }

    /// <summary>
    /// Root devices on the network (those with a numeric serial number), listed in each file.
    /// </summary>
    private List<Device> RootDevices =>
        manager.AllDevices.Where(item => item.Parent is null && int.TryParse(item.SerialNumber, out _)).ToList();

    public (XmlDocument, PanelConfig) CreatePanelConfig(Panel panel, string path)
    {
        var document = CreateDocument();
        // RootDevices is recomputed on every access, so each document lists the manager's root
        // devices as they are at this moment; panel.Format is passed so ExportXML can build for
        // that format.
        var (element, config) = ExportXML.AddPanelConfig(document, panel, panel.Format, RootDevices, manager.GlobalTactics, manager);
        document.AppendChild(element);
        Save(document, GetWriteFileName(panel.SerialNumber, path));
        return (document, config);
    }

    public (XmlDocument, KeyboardConfig) CreateKeyboardConfig(Device keyboard, string path)
    {
        var document = CreateDocument();
        // keyboard.Keyboard is dereferenced here, so it must be non-null; CreateConfigs checks
        // this before calling.
        var (element, config) = ExportXML.AddKeyboardConfig(document, keyboard.Keyboard, keyboard.Keyboard.Format, RootDevices, manager);
        document.AppendChild(element);
        Save(document, GetWriteFileName(keyboard.SerialNumber, path));
        return (document, config);
    }

    /// <summary>
    /// shouldConvertToRS: the extender is written over its own RS-485 line (IC RS-485 window).
    /// </summary>
    public XmlDocument CreateModbusConfig(Device modbus, string path, bool shouldConvertToRS = false)
    {
        var document = CreateDocument();
        document.AppendChild(ExportXML.AddModbusConfig(document, modbus, shouldConvertToRS));
        Save(document, GetWriteFileName(modbus.SerialNumber, path));
        return document;
    }

    public (List<WriteElement> elements, bool result) CreateConfigs(List<Device> devices, string comPort, bool isFastWrite,
        ISplashScreenService splashScreenService)
    {
        var elements = new List<WriteElement>();
        var path = Path.Combine(AppContext.BaseDirectory, WriteFolder);
        splashScreenService?.ShowSplashScreen();
        try
        {
            Directory.CreateDirectory(path);
            foreach (var device in devices)
            {
                XmlDocument document;
                switch (device)
                {
                    case Panel panel:
                    {
                        (document, var config) = CreatePanelConfig(panel, path);
                        // GetUncorrectFormat lists the settings the panel's format cannot hold; if
                        // the user cancels, the run ends as stopped and elements holds only the
                        // devices finished before this one.
                        if (!CheckFormat(device, config.GetUncorrectFormat(panel.Format)))
                            return (elements, true);
                        break;
                    }
                    case Modbus:
                        document = CreateModbusConfig(device, path);
                        break;
                    default:
                    {
                        // Devices that are neither a panel nor a Modbus device are written only if
                        // they carry a keyboard; the rest are skipped without adding an element.
                        if (device.Keyboard == null)
                            continue;
                        (document, var config) = CreateKeyboardConfig(device, path);
                        if (!CheckFormat(device, config.GetUncorrectFormat(device.Keyboard.Format)))
                            return (elements, true);
                        break;
                    }
                }

                // Same path that Save used, rebuilt from the serial number.
                var file = GetWriteFileName(device.SerialNumber, path);
                // Arguments example: with comPort COM3, serial 1234 and fast write on, this gives
                // /COM3 /1234 /V2 /F followed by the quoted file path; with fast write off, the
                // /V2 part is left out.
                elements.Add(new WriteElement
                {
                    Name = GetProgressName(device),
                    RootDevice = device,
                    Mode = device.DeviceType.Mode,
                    NewConfig = document.InnerXml,
                    FilePath = file,
                    Arguments = $"/{comPort} /{device.SerialNumber}{(isFastWrite ? " /V2" : string.Empty)} /F \"{file}\""
                });
            }
        }
        catch (Exception ex)
        {
            // Any exception, for example a folder or file that cannot be written, is logged and
            // shown to the user, and the run is reported as stopped with the elements gathered up
            // to that point.
            App.Logger.Error(ex);
            splashScreenService?.HideSplashScreen();
            Ask.Failed(ex.Message);
            return (elements, true);
        }

        splashScreenService?.HideSplashScreen();
        return (elements, false);
    }

    public string GetWriteFileName(string serial, string path) => Path.Combine(path, $"{serial}.xml");

    /// <summary>
    /// Line of the device in the progress window.
    /// </summary>
    public static string GetProgressName(Device device) =>
        $"{ResManager.Config} {(!string.IsNullOrEmpty(device.TextForLoading) ? device.TextForLoading : $"{device.AddressString} {device.Name}".Trim())} {device.SerialNumber}";

    /// <summary>
    /// Settings that the device's format cannot hold are listed; the user decides whether to
    /// write without them.
    /// </summary>
    private static bool CheckFormat(Device device, HashSet<string> errors)
    {
        // An empty set means every setting fits the format and no question is asked; otherwise OK
        // goes on writing this device and Cancel stops the run.
        if (errors.Count == 0)
            return true;

        return Ask.FailedOkCancel($"{GetProgressName(device)}:{Environment.NewLine}{string.Join(Environment.NewLine, errors)}")
               == System.Windows.MessageBoxResult.OK;
    }

    private static XmlDocument CreateDocument()
    {
        var document = new XmlDocument();
        // The declaration names the same App.DefaultEncoding that Save writes with, so the header
        // agrees with the bytes in the file.
        document.AppendChild(document.CreateXmlDeclaration("1.0", App.DefaultEncoding.WebName, null));
        return document;
    }

    private static void Save(XmlDocument document, string file)
    {
        // An empty path means nothing is written, and no error is raised.
        if (string.IsNullOrEmpty(file))
            return;

        // The parent folder is created first, so saving into a folder that does not exist yet
        // still succeeds.
        Directory.CreateDirectory(Path.GetDirectoryName(file) ?? string.Empty);
        using var writer = new StreamWriter(file, false, App.DefaultEncoding);
        document.Save(writer);
    }
}
