/*
 * Reads firmware versions from the selected devices over a COM port and shows them in one message.
 * On load, the list is filled with root devices. The command opens a PanelSdk session on the
 * chosen port and shows a splash screen while it queries each selected device by its serial
 * number. It also stores the returned format on the panel or on the device's keyboard. On any
 * connection or query failure, it hides the splash screen and reports a no-connection error.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Templates;
using TallaRen.Vesta.Monitoring.Service;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.VestaSdk;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

public sealed class GetVersionViewModel : ViewModelBase
{
    public GetVersionViewModel(IRepositoryManager manager)
    {
        RootDevices           = new ObservableCollection<Device>();
        ComPorts              = new ObservableCollection<string>();
        SelectedElements      = new List<object>();

        this.manager          = manager;
    }

    public ISplashScreenService    SplashScreenService  => GetService<ISplashScreenService>();

    public string                  ComPort              { get => comPort;  set => SetValue(ref comPort, value); }

    public ObservableCollection<string> ComPorts        { get; set; }

    public ObservableCollection<Device> RootDevices     { get; set; }

    public List<object>                 SelectedElements { get; set; }

    public ICommand OnWindowLoadedCommand => new DelegateCommand(OnLoaded);

    private void OnLoaded()
    {
        RootDevices.Clear();

        // Only devices without a parent are listed, and RootDevices is cleared first so reloading
        // doesn't duplicate entries.
        manager.AllDevices.Where(item => item.Parent == null).ForEach(item => { RootDevices.Add(item); });
    }


    public ICommand GetVersionsCommand => new DelegateCommand(OnGetVersions, CanGetVersions);

    private void OnGetVersions()
    {
        SplashScreenService.ShowSplashScreen();

        // The using declaration disposes the SDK when the method returns, on the error path as
        // well as on success.
        using var sdk = new PanelSdk();

        // If initialization fails, the splash screen must be hidden here because this return comes
        // before the try block.
        if (!sdk.Initialize(ComPort, PanelSdk.DefaultAddress, new NLogLogger(App.Logger), false))
        {
            SplashScreenService.HideSplashScreen();

            Ask.Failed(ResManager.ComPortNoConnect);

            return;
        }
        try
        {
            List<(string Name, uint Index, uint Version)> messages = new ();

            SelectedElements.ForEach(item =>
            {
                var msg    = (Device)item;

                // Task.Run(...).Result blocks until the query finishes, and any failure surfaces
                // here as an exception that the catch below handles.
                var result = Task.Run(() => sdk.GetVersions(new List<uint> { (uint)Convert.ToInt32(msg.SerialNumber) })).Result.ToList();
                // Only the first reply is used. Item1 is kept as the index and Item2 as the
                // version, and Item3 is used below as the format.
                messages.Add((msg.Name, result.First().Item1, result.First().Item2));
                // Device modes other than Panel and Keyboard get no format stored. A panel-mode
                // device that isn't a Panel instance is skipped.
                switch (msg.DeviceType.Mode)
                {
                    case EDeviceMode.Panel:
                        if (msg is Panel panel)
                            panel.Format = result.First().Item3;
                        break;
                    case EDeviceMode.Keyboard:
                        msg.Keyboard.Format = result.First().Item3;
                        break;
                }
            });

            SplashScreenService.HideSplashScreen();

            // A version of 0 is shown as a no-connection line for that device. For example, two
            // devices give two lines joined by newlines.
            Ask.Info(string.Join("\n", messages.Select(item => item.Version != 0 ? string.Format(ResManager.DeviceVersion, item.Name, item.Index, item.Version) : string.Format(ResManager.DeviceNoConnect, item.Name, item.Index))));
        }
        catch
        {
            // Any exception, including a failed serial-number conversion or cast, ends the whole
            // run without showing partial results.
            SplashScreenService.HideSplashScreen();

            Ask.Failed(ResManager.ComPortNoConnect);
        }
    }

    private bool CanGetVersions()
    {
        // Needs both a port name and a non-empty selection.
        return !string.IsNullOrEmpty(ComPort) && SelectedElements != null && SelectedElements.Any();
    }

    private readonly IRepositoryManager      manager;
    private string                           comPort;
}
