/*
 * Reads device configurations by running the D2_read.exe tool once per element and importing each
 * result into the repository. WorkConfigurations runs panels first, then keyboards, then IC
 * devices, polling once a second until every element of a group is OK or failed. Each Write starts
 * the tool, sends percentage lines to the element's progress and other lines to Output, then
 * parses ReadDoc.xml. A password in the file must be confirmed in a dialog; the configuration is
 * then saved directly or shown in a comparison tree first. lockObject serialises repository access
 * and lockDialogObject wraps the comparison dialogs.
 */
namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Xml.Linq;

    using TallaRen.Vesta.Configurator.BuilderXML.BuilderConfiguration;
    using TallaRen.Vesta.Configurator.Models;
    using TallaRen.Vesta.Configurator.Templates;
    using TallaRen.Vesta.Configurator.ViewModels.Base;
    using TallaRen.Vesta.Configurator.Views.Window;
    using TallaRen.Vesta.Common;
    using TallaRen.Vesta.Common.BuilderXML;
    using TallaRen.Vesta.Common.BuilderXML.Model;
    using TallaRen.Vesta.Common.BuilderXML.Model.Base;
    using TallaRen.Vesta.Common.Enums;
    using TallaRen.Vesta.Vesta.DB;
    using System.Windows.Input;

    using DevExpress.Mvvm;
    using TallaRen.Vesta.Vesta.DB.Entities.Devices;
    
    #endregion

    public sealed class ReadProgressViewModel : ProgressViewModel
    {
        private readonly IRepositoryManager manager;

        /// <summary>
        /// Held around each repository lookup and each build, remove and save of a configuration in
        /// this class.
        /// </summary>
        private readonly object lockObject = new ();
        /// <summary>
        /// Held for as long as a comparison dialog is open.
        /// </summary>
        private readonly object lockDialogObject = new ();

        public ReadProgressViewModel(IRepositoryManager manager)
        {
            // The tool is expected next to the application executable; GetProcess launches
            // whatever FileName holds.
            this.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "D2_read.exe");
            App.Logger.Info($"D2_read path {this.FileName}");
            this.manager = manager;
        }

        protected override void WorkConfigurations(RoutedEventArgs e, CancellationTokenSource token)
        {
            // Write can return before an element is finished, because NeedCompareConfig is queued
            // with BeginInvoke and sets IsOk later. The loop therefore polls until every panel is
            // OK or failed.
            var temp = this.WriteElements.Where(item => item.Mode == EDeviceMode.Panel).ToList();

            temp.ForEach(item => this.Write(item, token));

            while (!temp.All(item => item.IsOk || item.IsFail))
            {
                Thread.Sleep(1000);
            }

            temp = this.WriteElements.Where(item => item.Mode == EDeviceMode.Keyboard).ToList();

            temp.ForEach(item => this.Write(item, token));

            while (!temp.All(item => item.IsOk || item.IsFail))
            {
                Thread.Sleep(1000);
            }

            // IC elements get no wait of their own; the loop below waits on every element of every
            // mode.
            this.WriteElements.Where(item => item.Mode == EDeviceMode.IC).ForEach(item => this.Write(item, token));

            while (!this.WriteElements.All(item => item.IsOk || item.IsFail))
            {
                Thread.Sleep(1000);
            }

            // The success message and window close happen only when no element failed; otherwise
            // the window stays open.
            if (this.WriteElements.All(item => !item.IsFail))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Ask.Info(SuccessMessage());
                    ((Window)e.Source).Close();
                });
            }
        }

        /// <summary>
        /// Once cancellation is requested, later elements are skipped and marked failed.
        /// </summary>
        private void Write(WriteElement element, CancellationTokenSource token)
        {
            if (token.IsCancellationRequested)
            {
                // A skipped element counts as failed, so the wait for all elements ends.
                element.IsFail = true;
                return;
            }

            // Cmd holds only the latest process; elements run one after another because
            // WaitForExit below blocks until the tool ends.
            this.Cmd = this.GetProcess(element.Arguments);

            // Matches one to three digits followed by a percent sign. Example: a line containing
            // "45%" yields "45" after the sign is removed, and Progress becomes 45.
            var reg = new Regex(@"([0-9]{1,3})%");

            // Gathers the non-progress lines so they can be logged once, after the process exits.
            var localOutput = string.Empty;
            this.Cmd.OutputDataReceived += (_, arg) =>
            {
                // Data is null at the end of the stream; the coalescing makes that line
                // non-matching, so it adds only a newline to Output.
                if (reg.IsMatch(arg.Data ?? string.Empty))
                {
                    var progress = reg.Match(arg.Data ?? string.Empty).Value.Replace("%", "");
                    // BeginInvoke queues the update on the UI thread without making the output
                    // reader wait for it.
                    Application.Current.Dispatcher.BeginInvoke(() => element.Progress = int.Parse(progress));
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(() => this.Output += arg.Data + Environment.NewLine);
                    localOutput += arg.Data + Environment.NewLine;
                }
            };

            // The handler is attached before Start and reading begins right after it, so no output
            // line is missed; BeginOutputReadLine cannot be called before Start.
            this.Cmd.Start();
            this.Cmd.BeginOutputReadLine();
            this.Cmd.WaitForExit();
            if (!string.IsNullOrEmpty(localOutput))
            {

                Application.Current.Dispatcher.Invoke(() =>
                {
                    App.Logger.Info(localOutput);
                });
            }
            // Marks the end of this element's output in the shared Output text.
            this.Output += "----------------------------------------\n";

            // A non-zero exit code skips parsing and asks the user through an OK/Cancel failure
            // box.
            if (this.Cmd.ExitCode == 0)
            {
                // Both parts are null when ReadDoc.xml has no recognised configuration type.
                var (config, pass) = GetConfig();
                var isOk = false;

                // A non-empty pass means the read is accepted only if the PasswordWindow returns
                // true.
                if (!string.IsNullOrEmpty(pass))
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        var temp = new PasswordWindow(pass, false, null)
                        {
                            Owner = App.CurrentWindow,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner
                        }.ShowDialog();

                        if (temp != null && temp.Value)
                        {
                            isOk = true;
                        }
                        else
                        {
                            // Example: serial 123 keeps a copy at FailDocs\FailDoc123.xml; the
                            // original read file is then deleted.
                            var path = Path.Combine(FailPath, "FailDoc" + config!.Serial + ".xml");
                            Directory.CreateDirectory(Path.GetDirectoryName(path) ?? string.Empty);
                            File.Copy(PathReadFile, path, true);

                            File.Delete(PathReadFile);

                            Ask.Failed(Common.ResManager.NotRememberPassword);
                        }
                    });
                }
                else
                {
                    isOk = true;
                }

                // isOk is false only after a refused password; that case and a null config both go
                // to the else branch.
                if (isOk && config != null)
                {
                    Device rootDeviceInConfig;

                    lock (this.lockObject)
                    {
                        // The stored device with the same serial number decides between a direct
                        // save and a comparison.
                        rootDeviceInConfig =
                            this.manager.AllDevices.FirstOrDefault(item => item.SerialNumber == config!.Serial);
                    }

                    // A missing device, or one whose Name error is only a warning, is saved
                    // without comparison; the null check comes first, so Errors is read only on an
                    // existing device.
                    if (rootDeviceInConfig == null || rootDeviceInConfig.Errors["Name"].ErrorType == DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // A config that matches none of the three types saves nothing but
                            // still marks the element OK.
                            switch (config)
                            {
                                case PanelConfig panelConfig:
                                    lock (this.lockObject)
                                    {
                                        this.SaveConfig(new PanelBuilderConfiguration(this.manager),
                                        panelConfig, rootDeviceInConfig);
                                    }
                                    break;
                                case KeyboardConfig keyboardConfig:
                                    lock (this.lockObject)
                                    {
                                        this.SaveConfig(new KeyboardBuilderConfiguration(this.manager),
                                        keyboardConfig, rootDeviceInConfig);
                                    }
                                    break;
                                case ModbusConfig modbusConfig:
                                    lock (this.lockObject)
                                    {
                                        this.SaveConfig(new ModbusBuilderConfiguration(this.manager), modbusConfig,
                                        rootDeviceInConfig);
                                    }
                                    break;
                            }

                            element.IsOk = true;
                        });
                    }
                    else
                    {
                        // The comparison is queued with BeginInvoke, so Write returns while the
                        // dialog may still be pending.
                        Application.Current.Dispatcher.BeginInvoke(() =>
                        {
                            try
                            {
                                this.NeedCompareConfig(config, rootDeviceInConfig, element);
                            }
                            catch (Exception ex)
                            {
                                App.Logger.Error(ex, ex.Message);
                                element.IsOk = true;
                            }
                        });
                    }
                }
                else
                {
                    // A refused password ends the element; a read file of no known type fails it.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        element.IsOk = true;
                        element.IsFail = config == null;
                    });
                }
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    element.IsOk = true;
                    var temp = Ask.FailedOkCancel(this.FailMessage());
                    // Both OK and Cancel mark the element failed; any other result leaves it only
                    // OK.
                    element.IsFail = temp is MessageBoxResult.OK or MessageBoxResult.Cancel;
                });
            }
        }

        private static (RootConfig config, string pass) GetConfig()
        {
            // ReadAllText throws if the tool left no file, and XElement.Parse throws if its
            // content is not valid XML.
            var xml = XElement.Parse(File.ReadAllText(PathReadFile, App.DefaultEncoding));

            // No type, or a type other than Panel, Keyboard or IC, yields (null, null).
            var type = ImportXML.GetTypeConfig(xml);

            if (type.HasValue)
            {
                switch (type.Value)
                {
                    case EDeviceMode.Panel:
                        var panelConfig = ImportXML.GetPanelConfig(xml);
                        return (panelConfig.Item1, panelConfig.Item2);
                    case EDeviceMode.Keyboard:
                        var keyboardConfig = ImportXML.GetKeyboardConfig(xml);
                        return (keyboardConfig.Item1, keyboardConfig.Item2);

                    case EDeviceMode.IC:
                        var modbusConfig = ImportXML.GetModbusConfig(xml);
                        return (modbusConfig.Item1, modbusConfig.Item2);
                }
            }

            return (null, null);
        }

        /// <summary>
        /// Compares the read configuration with the stored device and saves it unless ShowCompare
        /// returns true. Modbus configurations are saved without a comparison.
        /// </summary>
        private void NeedCompareConfig(RootConfig config, Device rootDevice, WriteElement element)
        {
            CompareTreeViewModel vm;

            switch (config)
            {
                case PanelConfig panelConfig:
                    lock (this.lockObject)
                    {
                        vm = new CompareTreeViewModel(
                            new PanelBuilderConfiguration(this.manager).GetCompareDevices(panelConfig, true),
                            rootDevice);
                    }

                    // ShowCompare returns false only when the user pressed OK and the view model
                    // reports IsNew; only then is the stored device replaced.
                    if (!this.ShowCompare(vm))
                    {
                        lock (this.lockObject)
                        {
                            this.SaveConfig(new PanelBuilderConfiguration(this.manager), panelConfig, rootDevice);
                        }
                    }

                    break;
                case KeyboardConfig keyboardConfig:
                    TallaRen.Vesta.Vesta.DB.Entities.Keyboard tempKeyboard;

                    lock (this.lockObject)
                    {
                        tempKeyboard =
                            new KeyboardBuilderConfiguration(this.manager).GetCompareKeyboard(keyboardConfig, true)
                                .Keyboard;

                        // The keyboard built from the read file is compared with the stored
                        // device's keyboard, not with the device itself.
                        vm = new CompareTreeViewModel(tempKeyboard, rootDevice.Keyboard);
                    }

                    if (!this.ShowCompare(vm))
                    {
                        // The temporary keyboard is cleared on both branches once the dialog has
                        // closed.
                        tempKeyboard.Clear();

                        lock (this.lockObject)
                        {
                            this.SaveConfig(new KeyboardBuilderConfiguration(this.manager),
                                keyboardConfig, rootDevice);
                        }
                    }
                    else
                    {
                        tempKeyboard.Clear();
                    }

                    break;

                case ModbusConfig modbusConfig:
                    lock (this.lockObject)
                    {
                        this.SaveConfig(new ModbusBuilderConfiguration(this.manager), modbusConfig,
                        rootDevice);
                    }
                    break;
            }

            // This is what lets the waiting loop in WorkConfigurations move on for a device that
            // was compared.
            element.IsOk = true;
        }

        protected override string SuccessMessage()
        {
            return ResManager.ReadSuccess;
        }

        protected override string FailMessage()
        {
            return ResManager.ReadFail;
        }

        private bool ShowCompare(CompareTreeViewModel vm)
        {
            MessageBoxResult result;

            lock (this.lockDialogObject)
            {
                result = new CompareTree
                {
                    DataContext = vm,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Owner = App.CurrentWindow
                }.ShowDialog(MessageBoxButton.OK, null);
            }

            // Example: OK with IsNew true returns false, so the caller saves; OK with IsNew false,
            // or any other result, returns true and nothing is saved.
            return result != MessageBoxResult.OK || !vm.IsNew;
        }

        private static readonly string PathReadFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReadDoc.xml");
        private static readonly string FailPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FailDocs");

        private Process GetProcess(string arguments)
        {
            var process = new Process();
            // Standard output is redirected so the OutputDataReceived handler in Write receives
            // it, and no window is created for the tool.
            var start = new ProcessStartInfo
            {
                FileName = this.FileName,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                CreateNoWindow = true,
                Arguments = arguments
            };
            process.StartInfo = start;
            App.Logger.Info($"{FileName} {arguments}");
            return process;
        }

        /// <summary>
        /// Builds the new device tree from config first, then removes the old root device, then
        /// saves. When rootDevice is null, nothing is removed.
        /// </summary>
        private void SaveConfig(DefaultBuilderElement builderElement, RootConfig config, Device rootDevice)
        {
            builderElement.Build(config, rootDevice);

            if (rootDevice != null)
            {
                this.manager.RemoveDevices(new List<Device> { rootDevice });
            }

            builderElement.Save();
        }
    }
}
