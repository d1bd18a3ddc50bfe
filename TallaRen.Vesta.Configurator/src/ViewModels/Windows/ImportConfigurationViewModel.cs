/*
 * Imports device configurations from files. GetPath lets the user pick several files and shows
 * their names, and ImportConfig then handles each path in turn. For each file, GetConfig parses
 * the XML into a panel or keyboard configuration plus a value that is passed to a password prompt.
 * If no device has the same serial number, or the existing one has only a warning on its name, the
 * configuration is built and replaces it at once. Otherwise NeedCompareConfig shows a comparison
 * tree and replaces the device only when ShowCompare reports that the user accepted a new
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using TallaRen.Vesta.Common.BuilderXML;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.BuilderXML;
using TallaRen.Vesta.Configurator.BuilderXML.BuilderConfiguration;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.Entities.Tables.DeviceSettings;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraEditors.DXErrorProvider;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    public sealed class ImportConfigurationViewModel : ViewModelBase
    {
        private readonly IDialogService dialogService;
        private readonly IRepositoryManager manager;
        /// <summary>
        /// Full paths from the last successful multi-file dialog. The field is null until then,
        /// which keeps ImportCommand disabled.
        /// </summary>
        private string[] paths;
        /// <summary>
        /// Display text holding only the chosen file names, joined with semicolons.
        /// </summary>
        private string pathsString;

        public ImportConfigurationViewModel(IDialogService dialogService, IRepositoryManager manager)
        {
            this.dialogService = dialogService;
            this.manager = manager;
        }
        public string[] Paths
        {
            get => paths;
            set => SetValue(ref paths, value);
        }

        public string PathsString
        {
            get => pathsString;
            set => SetValue(ref pathsString, value);
        }

        public ICommand GetPathCommand => new DelegateCommand(GetPath);
        public ICommand ImportCommand => new DelegateCommand(ImportConfig, CanImportConfig);

        /// <summary>
        /// Import is allowed only after a file selection has set paths. Clear sets it back to null.
        /// </summary>
        private bool CanImportConfig => paths != null;

        /// <summary>
        /// Resets the selection by assigning the backing fields directly, so no property change
        /// notification is raised for Paths or PathsString.
        /// </summary>
        public void Clear()
        {
            paths = null;
            pathsString = string.Empty;
        }

        private void GetPath()
        {
            // A cancelled dialog leaves the previous selection as it was.
            if (!dialogService.MultiOpenDialog())
                return;

            Paths = dialogService.Paths;
            // Keeps only the text after the last backslash of each path, so C:\cfg\a.xml and
            // D:\b.xml become a.xml;b.xml.
            PathsString = string.Join(";", Paths.ToList().Select(item => item.Split(@"\").Last()));
        }

        private void ImportConfig()
        {
            // Files are processed one after another. An exception from reading or parsing a file
            // is not caught here, so it ends the loop for the remaining files.
            Paths.ToList().ForEach(item =>
            {
                var config = GetConfig(item);
                // Files whose XML is neither a panel nor a keyboard configuration are skipped.
                if (config.config == null)
                    return;

                // A non-empty value means the user must pass the password window. Any dialog
                // result other than true skips this file.
                if (!string.IsNullOrEmpty(config.sum))
                    if (new PasswordWindow(config.sum, false).ShowDialog() != true)
                        return;

                var rootDeviceInConfig = manager.AllDevices.FirstOrDefault(i => i.SerialNumber == config.config.Serial);
                // An existing device with the same serial number normally goes through the
                // comparison. The device is replaced directly when there is no match or when its
                // Name error is only a warning.
                if (rootDeviceInConfig == null || rootDeviceInConfig.Errors[nameof(Device.Name)].ErrorType == ErrorType.Warning)
                {
                    switch (config.config)
                    {
                        case PanelConfig panelConfig:
                        {
                            var builderConfiguration = new PanelBuilderConfiguration(manager);
                            // The first device produced by the builder is taken as the new root
                            // that replaces the old one.
                            var device = builderConfiguration.GetCompareDevices(panelConfig).First();

                            if (rootDeviceInConfig != null)
                            {
                                // Panels that listed the old device in ShowMsgDevices get the new
                                // device added before the old device is removed.
                                manager.AllDevices.Where(it => (it as Panel)?.ShowMsgDevices.Contains(rootDeviceInConfig) == true)
                                    .ForEach(it => (it as Panel)?.ShowMsgDevices.Add(device));

                                manager.RemoveDevices(new List<Device> { rootDeviceInConfig });
                            }

                            // Save runs last, after the old device has been removed from the
                            // manager.
                            builderConfiguration.Save();
                            break;
                        }
                        case KeyboardConfig keyboardConfig:
                        {
                            var builderConfiguration = new KeyboardBuilderConfiguration(manager);
                            var device = builderConfiguration.GetCompareKeyboard(keyboardConfig);

                            if (rootDeviceInConfig != null)
                            {
                                manager.AllDevices.Where(it => (it as Panel)?.ShowMsgDevices.Contains(rootDeviceInConfig) == true)
                                    .ForEach(it => (it as Panel)?.ShowMsgDevices.Add(device));

                                manager.RemoveDevices(new List<Device> { rootDeviceInConfig });
                            }

                            builderConfiguration.Save();
                            break;
                        }
                    }
                }
                else
                    NeedCompareConfig(config.config, rootDeviceInConfig);
            });
        }

        /// <summary>
        /// Reads the whole file with the application's default encoding and chooses the parser from
        /// the configuration type found in the XML. Any other type gives (null, null). The second
        /// tuple element is the parser's test value.
        /// </summary>
        private static (RootConfig config, string sum) GetConfig(string path)
        {
            var file = File.ReadAllText(path, App.DefaultEncoding);
            var xml = XElement.Parse(file);
            switch (ImportXML.GetTypeConfig(xml))
            {
                case EDeviceMode.Panel:
                    var panelConfig = ImportXML.GetPanelConfig(xml);
                    return (panelConfig.config, panelConfig.test);
                case EDeviceMode.Keyboard:
                    var keyboardConfig = ImportXML.GetKeyboardConfig(xml);
                    return (keyboardConfig.config, keyboardConfig.test);
            }

            return (null, null);
        }

        /// <summary>
        /// Builds a comparison of the imported configuration against the existing root device. The
        /// device is rebuilt and replaced only when ShowCompare returns false.
        /// </summary>
        private void NeedCompareConfig(RootConfig config, Device rootDevice)
        {
            switch (config)
            {
                case PanelConfig panelConfig:
                {
                    // This first build, with the true flag, only feeds the comparison view. A
                    // fresh builder is created for the actual replacement.
                    var list = new PanelBuilderConfiguration(manager).GetCompareDevices(panelConfig, true);
                    var vm = new CompareTreeViewModel(list, rootDevice);
                    if (!ShowCompare(vm))
                    {
                        var builderConfiguration = new PanelBuilderConfiguration(manager);
                        var device = builderConfiguration.GetCompareDevices(panelConfig).First();

                        manager.AllDevices.Where(item => item is Panel { ShowMsgDevices: var showMsgDevices } && showMsgDevices.Contains(rootDevice))
                            .ForEach(item => (item as Panel)?.ShowMsgDevices.Add(device));

                        manager.RemoveDevices(new List < Device > { rootDevice });
                        builderConfiguration.Save();
                    }

                    break;
                }
                case KeyboardConfig keyboardConfig:
                {
                    // The keyboard comparison works on the keyboard part of both the imported and
                    // the existing device.
                    var keyboard = new KeyboardBuilderConfiguration(manager).GetCompareKeyboard(keyboardConfig, true).Keyboard;
                    var vm = new CompareTreeViewModel(keyboard, rootDevice.Keyboard);
                    if (!ShowCompare(vm))
                    {
                        // The comparison keyboard is cleared however the dialog ends. On this path
                        // it is cleared before the replacement build.
                        keyboard.Clear();
                        var builderConfiguration = new KeyboardBuilderConfiguration(manager);
                        var device = builderConfiguration.GetCompareKeyboard(keyboardConfig);

                        manager.AllDevices.Where(item => item is Panel { ShowMsgDevices: var showMsgDevices } && showMsgDevices.Contains(rootDevice))
                            .ForEach(item => (item as Panel)?.ShowMsgDevices.Add(device));

                        manager.RemoveDevices(new List<Device> { rootDevice });

                        builderConfiguration.Save();
                    }
                    else
                        keyboard.Clear();

                    break;
                }
            }
        }

        /// <summary>
        /// Shows the comparison tree as a modal window centred on the current application window.
        /// It returns true, which keeps the existing device, when the window closes without OK or
        /// when the view model's IsNew is false. Only OK with IsNew true returns false, and that
        /// triggers the replacement.
        /// </summary>
        private static bool ShowCompare(CompareTreeViewModel vm)
        {
            var window = new CompareTree
            {
                DataContext = vm,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = App.CurrentWindow
            };

            return window.ShowDialog(MessageBoxButton.OK) != MessageBoxResult.OK || !vm.IsNew;
        }
    }
}
