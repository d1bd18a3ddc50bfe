/*
 * Drives the group (zone) tree of the configurator. It decides which devices and logical elements
 * appear and can be dragged, builds the list of other groups on the selected element's panel, and
 * adds or removes groups through the element service and repository manager. It also saves and
 * restores the grid layout in application settings, copies settings between groups of the same
 * type, and routes cell edits of device rows to type-specific update handlers.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Configurator.Views.UserControls;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid.TreeList;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls;

/// <summary>
/// Specialises the shared zone tree for groups. CopyElement holds the group whose settings were
/// last copied, and the paste commands read it.
/// </summary>
public sealed class GroupTreeUserControlViewModel : ZonesViewModel, ICopyPasteSettingsElement<Group>
{
    public GroupTreeUserControlViewModel(IElementService elementService, IRepositoryManager manager) : base(
        elementService, manager)
    {
        // The drag-and-drop service is built here from the same manager, so the base class's
        // ZoneDragAndDropService always returns this group-specific implementation.
        ZoneDragAndDropService = new GroupDragAndDropService(manager);
    }

    protected override IZoneDragAndDropService ZoneDragAndDropService { get; }

    /// <summary>
    /// Filters devices offered for grouping by returning early at the first rule that applies. A
    /// device that passes none of the exclusions falls through to true.
    /// </summary>
    public override bool IsNeedDevice(Device device)
    {
        if (!device.Active) return false;
        if (device.DeviceType.Mode is EDeviceMode.OutputSignal or EDeviceMode.OutputSignalRemote) return false;
        if (device.Parent is not null &&
            DeviceTypeHelper.IsDragDeviceAndChildren(device.Parent.Type))
            return false;
        if (device.Type is EDeviceType.BasePanel or EDeviceType.SubPanel) return false;
        if (device.DeviceType.Mode is EDeviceMode.Input or EDeviceMode.InputRemote
            || device is ExitDevice
            {
                Signal: EExitTypeSignal.SendOutputRele or EExitTypeSignal.ActuatorDamper
            }
            or EntryDevice { TypeEntry: ETypeEntry.EntrySignal })
        {
            // An input-like device with an active exit or non-signal entry child is shown only if
            // its own type is one that drags with its children.
            if (device.Children.Any(it => it.Active && (it is ExitDevice or
                    EntryDevice { TypeEntry: not ETypeEntry.EntrySignal })))
                return DeviceTypeHelper.IsDragDeviceAndChildren(device.Type);
            if (DeviceTypeHelper.IsDragDeviceAndChildren(device.Type))
            {
                // A device that drags with its children is shown while its first ray still has
                // room. For example, 3 logical elements on a ray whose logical maximum is 4 gives
                // true, and 4 of 4 hides it. Without a ray the code falls through to the checks
                // below.
                var ray = device.Rays.FirstOrDefault();
                if (ray is not null)
                {
                    var logicalElements = ray.GetLogicalElements().Select(it => it.Device).ToArray();
                    var zMax = ray.ReadLogicalMax();
                    return logicalElements.Count() < zMax;
                }
            }
        }

        if (device.DeviceType.Mode is not (EDeviceMode.Exit or EDeviceMode.OutputFire))
        {
            if (device is not ExitDevice { Signal: EExitTypeSignal.SendOutputRele or EExitTypeSignal.ActuatorDamper })
            {
                // Non-entry devices and signal entries whose active children are all hidden by
                // this same recursive filter are kept only when their type drags with its
                // children.
                var e = device as EntryDevice;
                if (e is null || e.TypeEntry == ETypeEntry.EntrySignal)
                    if (!device.Children.Any(it => it.Active && IsNeedDevice(it)))
                        return DeviceTypeHelper.IsDragDeviceAndChildren(device.Type);
            }
        }

        return true;
    }

    public override bool IsNeedLogicalElement([NotNull] LogicalElement logicalElement)
    {
        // A logical element bound to a device is shown when the device is the panel or an input,
        // hidden when it is an output, and otherwise only under an entry or exit branch.
        if (logicalElement.Device is not null)
            return logicalElement.Device.DeviceType.Mode switch
            {
                EDeviceMode.Panel => true,
                EDeviceMode.Input => true,
                EDeviceMode.Output => false,
                _ => logicalElement.Parent?.GroupDevice is EGroupDevice.Entry or EGroupDevice.Exit
            };

        // Elements without a device are shown when they are entry or exit branches or belong to a
        // group.
        if (logicalElement.GroupDevice is EGroupDevice.Entry or EGroupDevice.Exit)
            return true;
        return logicalElement.Group is not null;
    }

    protected override void BuildCollection()
    {
        // Groups is cleared before the null checks, so an unselected or unassigned element leaves
        // the list empty rather than stale.
        Groups.Clear();
        var elem = SelectedLogicalElement;
        if (elem is null) return;
        var elemZone = elem.Group;
        if (elemZone is null) return;
        var panel = elemZone.ParentPanel;
        if (panel == null) return;
        // Lists the panel's groups except the one whose address string matches the selected
        // element's.
        panel.Groups
            .Where(item => item.AddressString != SelectedLogicalElement.AddressString)
            .ForEach(item => Groups.Add(item));
    }


    public override void OnWindowLoaded()
    {
        // An empty or null saved layout keeps the grid's default layout.
        if (!string.IsNullOrEmpty(Properties.Settings.Default.GroupGridLayout))
            LayoutSerializationService.Deserialize(Properties.Settings.Default.GroupGridLayout);
    }

    public override void SaveLayout()
    {
        Properties.Settings.Default.GroupGridLayout = LayoutSerializationService.Serialize();
        base.SaveLayout();
    }

    [NotNull]
    public override Lazy<UserControl> RestoreSettingsControl()
    {
        // Clearing the stored layout makes the next OnWindowLoaded skip deserialisation. The
        // returned control is bound to this same view model.
        Properties.Settings.Default.GroupGridLayout = null;
        return new Lazy<UserControl>(new GroupTreeUserControl { DataContext = this });
    }

    public override void OnShowAddElementCommandExecuted()
    {
        // When the add dialog returns false, nothing is written.
        if (!ElementService.AddGroupElement(SelectedLogicalElement)) return;
        ZoneTreeListView.UpdateData(() =>
        {
            try
            {
                // Runs inside UpdateData so the tree refreshes once after the batch. Any exception
                // is logged by message only, and the remaining steps in the block are skipped.
                Manager.AddGroups(ElementService.Groups, ElementService.LogicalElements);
                ClearHistory();
                SelectedLogicalElement.ValidateName();
            }
            catch (Exception ex)
            {
                App.Logger.Error(ex.Message);
            }
        });
    }

    protected override void OnDrag(object item)
    {
        if (item is not Device device) return;
        // A device is draggable while LinkZoneCount is below MaxLogicalElement. For example,
        // linked to 1 of at most 2 elements lets it be added, and 2 of 2 does not.
        if (device.DeviceType.Mode is EDeviceMode.Exit
            || device is EntryDevice
            { 
                TypeEntry: ETypeEntry.Starting or ETypeEntry.Technological or ETypeEntry.Defect
            } || DeviceTypeHelper.IsDragDeviceAndChildren(device.Type))
            if (device.LinkZoneCount < device.MaxLogicalElement)
                DragElements.Add(device);
        // Fake devices that do not drag with their children are added when at least one child
        // still has a free slot.
        if (DeviceTypeHelper.IsFakeDevice(device.Type) && 
            !DeviceTypeHelper.IsDragDeviceAndChildren(device.Type))
            if (device.Children.Any(it => it.LinkZoneCount < it.MaxLogicalElement))
                DragElements.Add(device);
    }

    protected override void OnDragElement(object item)
    {
        if (item is not LogicalElement logicalElement) return;
        if (logicalElement.Parent is not null && logicalElement.Device is not null)
            DragElements.Add(logicalElement);
    }

    public override bool CanRemoveElementViewCommandExecute()
    {
        return CanRemoveElementCommandExecute(SelectedLogicalElement);
    }

    /// <summary>
    /// By operator precedence this is (non-null and not a gate) or has a parent or belongs to a
    /// non-general group. A gate with a parent is therefore removable. A null element yields false
    /// because the null-conditional parts compare null with false.
    /// </summary>
    private static bool CanRemoveElementCommandExecute(LogicalElement logicalElement)
    {
        return logicalElement is not null && logicalElement.GroupDevice is not EGroupDevice.Gate ||
               logicalElement?.Parent is not null || logicalElement?.Group?.IsGeneralGroup is false;
    }

    public override void OnShowRemoveElementCommandExecuted()
    {
        // The confirmation text depends on whether the selected element carries a device. The
        // removal then applies to every selected element passing the same rule the command's
        // CanExecute uses.
        if (!ElementService.AskConfirmForRemoveElement(SelectedLogicalElement.Device is null
                ? ResManager.AreYouSureDeleteZone
                : ResManager.AreYouSureDeleteDevice)) return;
        try
        {
            Manager.RemoveGroups(SelectedLogicalElements.Where(CanRemoveElementCommandExecute).ToList());
        }
        catch (Exception ex)
        {
            App.Logger.Error(ex.Message);
        }
    }

    public void OnCopySettingsElementCommandExecuted()
    {
        // Stores a reference to the group; settings are copied only at paste time.
        CopyElement = SelectedLogicalElement.Group;
    }

    public bool CanCopySettingsElementViewCommandExecute()
    {
        return SelectedLogicalElement?.Group is { IsGeneralGroup: false };
    }

    public void OnPasteSettingsElementCommandExecuted()
    {
        // Each selected element whose group is non-general and of the copied group's type receives
        // the settings, and the others are skipped.
        SelectedLogicalElements
            .Where(CanPasteSettingsElementCommandExecute)
            .ForEach(item => { item.Group.CopySetting(CopyElement); });
    }

    private bool CanPasteSettingsElementCommandExecute(LogicalElement logicalElement)
    {
        return CopyElement is not null && logicalElement is not null &&
               logicalElement.Group is { IsGeneralGroup: false } &&
               CopyElement.Type == logicalElement.Group.Type;
    }

    public bool CanPasteSettingsElementCommandExecute()
    {
        return CanPasteSettingsElementCommandExecute(SelectedLogicalElement);
    }

    public Group CopyElement { get; set; }

    [NotNull]
    public ICommand TreeListCellValueChangedCommand =>
        new DelegateCommand<TreeListCellValueChangedEventArgs>(OnEditValueChanging);

    private void OnEditValueChanging([NotNull] TreeListCellValueChangedEventArgs e)
    {
        // Every edit is recorded, including non-device rows and null old values, before the
        // device-specific handling below.
        RecordEdit(e.Row, e.Column.FieldName, e.OldValue, e.Value);
        if (e.Row is not Device row || e.OldValue is null) return;
        // Dispatches on the runtime enum type of the new value, so only entry type, entry signal
        // and exit signal columns trigger updates. Focus is cleared after each of them.
        switch (e.Value)
        {
            case ETypeEntry:
                EditCellValueChanging.OnUpdateTypeEntry(e.OldValue, e.Value, row, Manager);
                DeviceTreeListView.ClearFocus();
                break;
            case EEntryTypeSignal:
                EditCellValueChanging.OnUpdateEntrySignal(e.OldValue, e.Value, row, Manager);
                DeviceTreeListView.ClearFocus();
                break;
            case EExitTypeSignal:
                EditCellValueChanging.OnUpdateExitSignal(e.OldValue, e.Value, row, Manager);
                DeviceTreeListView.ClearFocus();
                break;
        }

        // Raised for any device row with an old value so bindings on the selected element re-read
        // its state.
        RaisePropertiesChanged("SelectedLogicalElement");
    }

    protected override void OnShowingEditor(TreeListShowingEditorEventArgs e)
    {
        // Editing is allowed only for a plain zone: no device, default group-device kind and a
        // non-general group. Every other case, including a null selection list, cancels the
        // editor.
        if (SelectedLogicalElements is not null)
            if (SelectedLogicalElement?.Device is null &&
                SelectedLogicalElement?.GroupDevice is default(EGroupDevice) &&
                !SelectedLogicalElement.Group.IsGeneralGroup)
            {
                base.OnShowingEditor(e);
                return;
            }

        e.Cancel = true;
    }
}
