/*
 * Holds the state of a window that edits the children of one device. The constructor builds
 * per-type settings from the repository, the parent's current children and its type info, and the
 * edit command writes them back. Power modules take a separate path in both steps: on save they
 * use the mode and case-opening flag of the first setting. Other devices match each child to the
 * setting of the same device type. The command is enabled only while the addresses needed fit
 * within the count taken from the parent panel.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using TallaRen.Vesta.Vesta.DB.Models;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows;

public sealed class EditDeviceViewModel : ViewModelBase
{
    private readonly List<Device> rootDevices;
    private readonly int maxDeviceCount;
    private int? maxSerialNumber;
    private int? minSerialNumber;
    private IDeviceInfo deviceInfo = null!;

    public EditDeviceViewModel(Device parent, IRepositoryManager manager)
    {
        GeneralSetting setting = manager.GeneralSetting;
        Parent = parent;
        DeviceSettings = [];
        Devices = [];
        // Root devices are passed into each setting and into the power-supply update on save.
        rootDevices = manager.AllDevices.Where(item => item.DeviceType.IsRootDevice).ToList();
        var allDevice = manager.AllDevices.ToList();
        // Drops the parent and every descendant, walked recursively through Children, so allDevice
        // holds only devices outside the edited subtree.
        EnumerableEx.Return(parent).Expand(item => item.Children).ForEach(item => allDevice.Remove(item!));
        // Upper bound on addresses that CanEditDevice checks against.
        maxDeviceCount = parent.ParentPanel.ChildrenBusyAddressCount;

        // The serial range shown by RangeSerial comes from the parent's type info.
        DeviceInfo = DeviceInfoHelper.DeviceInfos[parent.Type];
        MinSerialNumber = DeviceInfo.MinSerialNumber;
        MaxSerialNumber = DeviceInfo.MaxSerialNumber;

        if (parent.DeviceType.Mode != EDeviceMode.PowerModule)
        {
            // The instance is not kept; it receives an accessor to DeviceSettings, and the loop
            // below looks up entries there by device type.
            _ = new DeviceSetting(
                parent.Type,
                1,
                parent.SerialNumber,
                setting,
                () => DeviceSettings,
                parent,
                rootDevices,
                allDevice
            );

            parent.Children.ForEach(device =>
            {
                // Each child takes the first setting of its own type; a child with no matching
                // setting is skipped and its values are not loaded.
                DeviceSetting? childSetting = DeviceSettings.FirstOrDefault(item => item.DeviceType == device.Type);
                if (childSetting == null) return;
                if (device is EntryDevice entryDevice)
                {
                    childSetting.TypeEntry = entryDevice.TypeEntry;
                    childSetting.TypeEntrySignal = entryDevice.TypeSignal;
                }
                else if (device is ExitDevice exitDevice)
                {
                    childSetting.TypeExitSignal = exitDevice.Signal;
                    childSetting.PowerOff = exitDevice.PowerOff;
                }

                childSetting.Active = device.Active;
                childSetting.Address = device.Address;
                childSetting.Serial = device.SerialNumber;
            });
        }
        // Runs for these two types whatever their mode, reading the case-opening flag and address
        // mode back from the existing children.
        switch (parent.Type)
        {
            case EDeviceType.ModuleRelaySupport:
            case EDeviceType.ExpansionModule:
            {
                DeviceSetting deviceSetting = new(
                    parent.Type,
                    1,
                    parent.SerialNumber,
                    setting,
                    () => DeviceSettings,
                    parent,
                    rootDevices,
                    allDevice
                )
                {
                    PSCaseOpening = parent.Children.Any(item => item.Type == EDeviceType.ExitRtD03WithRele)
                };
                // The number of children other than ExitRtD03WithRele gives the mode: the one-,
                // three- or four-address mode for 1, 3 or 4; any other count throws.
                deviceSetting.PowerSupplyMode = parent.Children.Count(item => item.Type != EDeviceType.ExitRtD03WithRele) switch
                {
                    1 => EPowerSupplyMode.One,
                    3 => EPowerSupplyMode.Three,
                    4 => EPowerSupplyMode.Four,
                    _ => throw new ArgumentOutOfRangeException()
                };
                break;
            }
        }
    }

    public Device Parent { get; }
    public List<Device> Devices { get; }

    public ObservableCollection<DeviceSetting> DeviceSettings { get; set; }

    public int? MinSerialNumber
    {
        get => minSerialNumber;
        set => SetValue(ref minSerialNumber, value);
    }
    public int? MaxSerialNumber
    {
        get => maxSerialNumber;
        set => SetValue(ref maxSerialNumber, value);
    }

    /// <summary>
    /// Formats the resource text with both bounds; a null bound shows as empty text.
    /// </summary>
    public string RangeSerial => string.Format(ResManager.RangeSerial, MinSerialNumber, MaxSerialNumber);

    public IDeviceInfo DeviceInfo
    {
        get => deviceInfo;
        set => SetValue(ref deviceInfo, value);
    }

    /// <summary>
    /// Every ETypeEntry value, rebuilt on each read.
    /// </summary>
    public List<ETypeEntry> TypeEntries => Enum.GetValues<ETypeEntry>().ToList();

    public ICommand EditDeviceCommand => new DelegateCommand(OnEditDevice, CanEditDevice);

    private void OnEditDevice()
    {
        // Power modules save only the first setting's mode and case-opening flag; their children
        // are not written one by one here.
        if (Parent.DeviceType.Mode == EDeviceMode.PowerModule)
        {
            Parent.UpdatePowerSupply(rootDevices, DeviceSettings.First().PowerSupplyMode, DeviceSettings.First().PSCaseOpening);
        }
        else
        {
            Parent.Children.ForEach(item =>
            {
                DeviceSetting? d = DeviceSettings.FirstOrDefault(it => it.DeviceType == item.Type);
                if (d == null) return;
                // Null values from the setting are written as false or the type's default.
                item.Active = d.Active ?? false;
                item.Address = d.Address;
                item.SerialNumber = d.Serial;
                if (item is EntryDevice entryDevice)
                {
                    entryDevice.TypeEntry = d.TypeEntry ?? default;
                    entryDevice.TypeSignal = d.TypeEntrySignal ?? default;
                }
                else if (item is ExitDevice exitDevice)
                {
                    exitDevice.Signal = d.TypeExitSignal ?? default;
                    exitDevice.PowerOff = d.PowerOff ?? default;
                }
                // Each updated child is appended, so Devices lists the children changed by this
                // command.
                Devices.Add(item);
            });
        }
        // Runs after either branch has written its values, so the address text reflects them.
        Parent.ChangeAddressString();
    }

    private bool CanEditDevice()
    {
        if (Parent.DeviceType.Mode != EDeviceMode.PowerModule)
        {
            // Only active settings with a parent count; with maxDeviceCount 4, four such settings
            // pass and five do not.
            return DeviceSettings.Count(item => item.Active == true && item.Parent != null) <= maxDeviceCount;
        }

        int count = 0;
        DeviceSettings.ForEach(item =>
        {
            // Each setting needs as many addresses as its mode implies, plus one when case opening
            // is on; for example the three-address mode with case opening needs 4.
            count += item.PowerSupplyMode switch
            {
                EPowerSupplyMode.One => 1,
                EPowerSupplyMode.Three => 3,
                EPowerSupplyMode.Four => 4,
                _ => throw new ArgumentOutOfRangeException()
            };
            count += item.PSCaseOpening ? 1 : 0;
        });
        // The children already present are subtracted, since they already hold addresses;
        // the four-address mode with 4 existing children needs 0 extra.
        return (count - Parent.Children.Count) <= maxDeviceCount;
    }
}
