/*
 * Lets the user pick top-level logical elements and a target folder, then writes configuration
 * files for the chosen devices. On load, the tree is filled from the repository. The folder dialog
 * fills Path. Saving splits the selection by device mode into panels, keyboards and IC devices,
 * and passes each one to the XML build service. The save command is enabled only once a path is
 * set and at least one element is selected.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Configurator.BuilderXML;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using IDialogService = TallaRen.Vesta.Configurator.Services.Interfaces.IDialogService;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

public sealed class ExportConfigurationViewModel : ViewModelBase
{
    public ExportConfigurationViewModel(
        IDialogService                  dialogService,
        IRepositoryManager              manager,
        IBuildXMLService                buildXMLService)
    {
        // Both collections are created up front, so OnLoaded and CanSaveConfiguration never see
        // them null.
        RootElements             = new ObservableCollection<LogicalElement>();
        SelectedElements         = new List<object>();

        this.dialogService       = dialogService;
        this.manager             = manager;
        this.buildXMLService     = buildXMLService;
    }
            
    
    // Сервис для окна OpenFolderDialog
    public IFolderBrowserDialogService FolderBrowserDialogService => GetService<IFolderBrowserDialogService>();

    public ObservableCollection<LogicalElement> RootElements { get; set; }

    public List<object>                 SelectedElements     { get; set; }

    public string                       Path                 { get => path;  set => SetValue(ref path, value); }
    
    /// <summary>
    /// Each read returns a new DelegateCommand, and its CanExecute calls CanSaveConfiguration
    /// against the current Path and selection.
    /// </summary>
    public ICommand SaveConfigurationCommand => new DelegateCommand(OnSaveConfiguration, CanSaveConfiguration);

    public ICommand OnWindowLoadedCommand => new DelegateCommand(OnLoaded);

    public ICommand GetPathCommand => new DelegateCommand(OnGetPath);
        
        
    private void OnLoaded()
    {
        RootElements.Clear();

        // Only root elements whose device exists and has State true are offered. An element with
        // no device gives null, which fails the comparison.
        RootElements.AddRange(manager.AllLogicalElements.Where(item => item.Parent == null && item.Device?.State == true));
    }
        
    // Открытие диалогового окна
    private void OnGetPath()
    {
        // When the dialog reports false, for example on cancel, Path keeps its previous value.
        if (!dialogService.OpenFolderDialog(FolderBrowserDialogService))
            return;

        Path = dialogService.Path;
    }     

    private void OnSaveConfiguration()
    {
        // Each selected item is cast to LogicalElement, and panel-mode devices are then cast to
        // Panel. Either cast throws if an object has a different type.
        var panels    = SelectedElements
                      .Select(item => ((LogicalElement)item).Device)
                      .Where( item => item.DeviceType.Mode == EDeviceMode.Panel)
                      .Cast<Panel>()
                      .ToList();
        var keyboards = SelectedElements
                      .Select(item => ((LogicalElement)item).Device)
                      .Where( item => item.DeviceType.Mode == EDeviceMode.Keyboard)
                      .ToList();
        var modbus    = SelectedElements
                      .Select(item => ((LogicalElement)item).Device)
                      .Where( item => item.DeviceType.Mode == EDeviceMode.IC)
                      .ToList();

        // ExportXML.IsNeedReturn can stop the whole export, and when it goes ahead, the panels and
        // keyboards it returns are what get written, not the raw lists.
        var result    = ExportXML.IsNeedReturn(panels, keyboards);
        if (result.IsNeedReturn)
            return;

        result.Panels.ForEach(panel =>
        {
            buildXMLService.CreatePanelConfig(panel, Path);
        });

        result.Keyboards.ForEach(keyboard =>
        {
            buildXMLService.CreateKeyboardConfig(keyboard, Path);
        });

        // IC-mode devices skip the IsNeedReturn check and are written straight from the selection.
        modbus.ForEach(modbus =>
        {
            buildXMLService.CreateModbusConfig(modbus, Path);
        });
    }
        
    private bool CanSaveConfiguration()
    {
        // A selection with no items still disables saving, even when a path is set.
        return !string.IsNullOrEmpty(Path) && SelectedElements != null && SelectedElements.Any();
    }

    private readonly IDialogService         dialogService;
    private readonly IBuildXMLService       buildXMLService;
    private readonly IRepositoryManager     manager;
    private string                          path;
}
