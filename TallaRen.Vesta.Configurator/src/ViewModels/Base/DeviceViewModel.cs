/*
 * Base view model for a tree list of devices. It tracks the selected and the highlighted device,
 * blocks editing of some columns, and records every cell edit before passing typed value changes
 * to EditCellValueChanging. It also copies edited exit settings back onto an AMK device.
 * Subclasses supply Devices and IsNeedDevice, which drive the highlight lookup and the node
 * filter. Search, expand and collapse are passed to an ITreeViewService.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace TallaRen.Vesta.Configurator.ViewModels.Base;

public abstract class DeviceViewModel : ElementNavBarViewModel, ICanLightElement, ILightElement, ISearch, IChangeStateNode
{
    #region Fields

    protected readonly IRepositoryManager Manager;
    protected readonly IElementService ElementService;

    private Device? lightDevice;
    private Device? selectedDevice;

    #endregion FIelds

    #region Constructors

    protected DeviceViewModel(IRepositoryManager manager, IElementService elementService)
    {
        Manager = manager;
        ElementService = elementService;
        SelectedDevices = [];
        // ElementName shows the generic device caption until a device is selected.
        ElementName = Common.ResManager.Device;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// The service is looked up again on each access rather than cached.
    /// </summary>
    public ITreeViewService TreeViewService => GetService<ITreeViewService>();

    public virtual Device? SelectedDevice
    {
        get => selectedDevice;
        set
        {
            // ElementName changes only when SetValue reports a new value. Clearing the selection
            // sets it to null.
            if (SetValue(ref selectedDevice, value))
            {
                ElementName = SelectedDevice?.Name;
            }
        }
    }

    public Device? LightDevice
    {
        get => lightDevice;
        set => SetValue(ref lightDevice, value);
    }

    public GeneralSetting GeneralSetting => Manager.GeneralSetting;

    public ObservableCollection<Device> SelectedDevices { get; set; }

    public abstract ObservableCollection<Device> Devices { get; }

    public override void RefreshCollection()
    {
        // Takes the first lit element that is a Device from this view's Devices. If there is none,
        // LightDevice becomes null.
        LightDevice = (Device?) Entity.GetLightElements().FirstOrDefault(item => item is Device device && Devices.Contains(device));
    }

    public override Entity? GetSelected()
    {
        return SelectedDevice;
    }

    protected override void OnShowingEditor(TreeListShowingEditorEventArgs e)
    {
        var fileName = e.Column.FieldName;

        // Name and SerialNumber cannot be edited in the grid. Cancelling stops the editor from
        // opening.
        if (fileName is "Name" or "SerialNumber")
        {
            e.Cancel = true;
            return;
        }

        // TextForLoading is locked only when the selected device has the flag explicitly false.
        // With no selection, null == false is false, so the cell stays editable.
        if (SelectedDevice?.IsUniqTextForLoading == false && e.Column.FieldName == "TextForLoading")
        {
            e.Cancel = true;
            return;
        }

        base.OnShowingEditor(e);
    }

    [NotNull]
    public ICommand TreeListCellValueChangedCommand => new DelegateCommand<TreeListCellValueChangedEventArgs>(OnEditValueChanging);

    private void OnEditValueChanging([NotNull] TreeListCellValueChangedEventArgs e)
    {
        // Every edit is recorded, including rows that are not devices and cells that had no
        // previous value.
        RecordEdit(e.Row, e.Column.FieldName, e.OldValue, e.Value);
        // Follow-up handling needs a Device row and an earlier value. A first assignment from null
        // skips it.
        if (e.Row is not Device device || e.OldValue == null)
        {
            return;
        }

        // The branch is chosen by the runtime type of the new value. Values of any other type need
        // no follow-up.
        switch (e.Value)
        {
            case ETypeEntry:
                EditCellValueChanging.OnUpdateTypeEntry(e.OldValue, e.Value, device, Manager);
                break;

            case EEntryTypeSignal:
                EditCellValueChanging.OnUpdateEntrySignal(e.OldValue, e.Value, device, Manager);
                break;

            case EExitTypeSignal:
                EditCellValueChanging.OnUpdateExitSignal(e.OldValue, e.Value, device, Manager);
                break;
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so an element that is already lit always qualifies.
    /// Otherwise the device must pass all four type and mode checks.
    /// </summary>
    public bool CanLightElement => IsLight
        || SelectedDevice is { } device
        && !DeviceTypeHelper.IsNoDragDeviceInZone(device.Type)
        && !DeviceTypeHelper.IsPowerSupply(device.Type)
        && !DeviceTypeHelper.IsAMPC(device.Type)
        && device.DeviceType.Mode != default;

    #endregion Properties

    /// <summary>
    /// Offered for the exit devices whose extra settings the dialog opens (AMKDevice).
    /// </summary>
    public ICommand EditExitSettingCommand => new DelegateCommand(OnEditExitSettingExecuted, () => SelectedDevice is AMKDevice);

    private void OnEditExitSettingExecuted()
    {
        // Nothing changes if the settings dialog returns false.
        if (!ElementService.EditExitSettings(SelectedDevice))
        {
            return;
        }

        if (SelectedDevice is not AMKDevice amkIsKDevice)
        {
            return;
        }

        // The edited copy is serialized without SerialNumber and populated onto the same device
        // object, so the device keeps its own serial number and its object reference.
        var temp = ElementService.Device;
        JsonConvert.PopulateObject(JsonConvert.SerializeObject(temp, new JsonSerializerSettings 
        { 
            ContractResolver = new IgnorePropertiesResolver(new[] { "SerialNumber" }) 
        }), amkIsKDevice);

        // All() is true on an empty sequence, so an empty NetCheckMode also sets all three flags.
        // If no entry is true, the copied flags stay as they are.
        if (amkIsKDevice.NetCheckMode.All(item => item))
        {
            amkIsKDevice.NoFailureIfOff = true;
            amkIsKDevice.NoFailureIfOn = true;
            amkIsKDevice.NoFailureIfZoneAlarm = true;
        }
        else if (amkIsKDevice.NetCheckMode.Any(item => item))
        {
            // For a mixed mode such as [true, false], a flag that was true stays true and a false
            // one becomes null.
            amkIsKDevice.NoFailureIfOff = amkIsKDevice.NoFailureIfOff == true ? true : null;
            amkIsKDevice.NoFailureIfOn = amkIsKDevice.NoFailureIfOn == true ? true : null;
            amkIsKDevice.NoFailureIfZoneAlarm = amkIsKDevice.NoFailureIfZoneAlarm == true ? true : null;
        }
    }

    public ICommand CustomNodeFilterCommand => new DelegateCommand<NodeFilterArgs>(OnCustomNodeFilter);

    private void OnCustomNodeFilter(NodeFilterArgs e)
    {
        if (e.Item is not Device device)
        {
            return;
        }

        // Non-device items are left as they are. A device is shown only if the subclass wants it
        // and the default filter would show it too.
        e.Visible = IsNeedDevice(device) && e.DefaultVisibility;
    }

    /// <summary>
    /// Without an override, the custom filter hides every device node.
    /// </summary>
    public virtual bool IsNeedDevice(Device device) => false;

    #region ISearch realization

    public void Search() => TreeViewService.SwitchSearchPanelState(true);

    #endregion ISearch realization

    #region IChangeStateNode realization

    public void OnExpandAllNodes() => TreeViewService.ExpandAllNodes();

    public void OnCollapseAllNodes() => TreeViewService.CollapseAllNodes();

    #endregion IChangeStateNode realization
}
