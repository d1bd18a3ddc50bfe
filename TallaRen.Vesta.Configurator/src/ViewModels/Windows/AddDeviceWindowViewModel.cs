/*
 * Drives a dialog that adds one or more devices of a chosen type, either at top level or under a
 * parent device. The constructor works out how many addresses the parent has free. Picking a type
 * then loads its device info, picks a starting serial number and rebuilds DeviceSettings. Changing
 * DeviceCount afterwards clones or trims those entries. Serial numbers are validated through
 * IDataErrorInfo, and GetFreeSerialNumber steps forward until that validation passes. The add
 * command checks capacity against MaxDeviceCount and, when run, turns the settings into Device
 * objects in Devices, attaching child devices to the parent and its panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using TallaRen.Vesta.Vesta.DB.Models;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    public sealed class AddDeviceWindowViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Validation messages keyed by property name; an empty string means the property is valid,
        /// and IsValid reads only these values.
        /// </summary>
        private readonly Dictionary<string, string> errors = new();
        /// <summary>
        /// Root devices as they were when the dialog opened; used for the root-slot capacity and
        /// handed to every DeviceSetting built here.
        /// </summary>
        private readonly List<Device> rootDevices;
        private readonly GeneralSetting generalSetting;

        #region Constructors

        public AddDeviceWindowViewModel([CanBeNull] Device parent, IRepositoryManager manager)
        {
            // The setter goes through SetValue on the backing field, which ValidateSerialNumber
            // and GetAddedDevices read directly.
            Parent = parent;
            Devices = [];
            DeviceSettings = [];
            rootDevices = manager.AllDevices.Where(item => item.DeviceType.IsRootDevice).ToList();
            generalSetting = manager.GeneralSetting;

            // Top level, keyboard and FCM parents share the 63-slot root pool. Those slots are
            // reduced by the root devices that already exist, so with 10 roots at most 53 can be
            // added.
            if (parent is null || parent.DeviceType.Mode is EDeviceMode.Keyboard or EDeviceMode.Fcm)
            {
                MaxDeviceCount = 63 - rootDevices.Count;
            }
            else if (parent.DeviceType.Mode == EDeviceMode.Panel)
            {
                // Capacity is the type limit minus the panel children that already hold an
                // address, not counting the parent itself.
                MaxDeviceCount = (parent.DeviceType.MaxChildrenDevice - (parent as Panel)?.ChildrenDevices.Count(item => item.ElementGuid != parent.ElementGuid && item.Address.HasValue)).GetValueOrDefault();
            }
            else if (parent.Type == EDeviceType.IndFloorTemperatureMonitorWireless)
            {
                // Addresses the panel still has free, compared below with this monitor's own child
                // limit and its busy detector addresses.
                int free = parent.ParentPanel.DeviceType.MaxChildrenDevice - parent.ParentPanel.ChildrenCount;
                // If free exceeds the monitor's own limit, the busy count is used; otherwise the
                // larger of busy and free. Example: panel limit 250 with 240 children gives free
                // 10; with a monitor limit of 32 and 4 busy, the result is 10.
                MaxDeviceCount = free > parent.DeviceType.MaxChildrenDevice ? parent.ChildrenDetectorBusyAddressCount : parent.ChildrenDetectorBusyAddressCount > free ? parent.ChildrenDetectorBusyAddressCount : free;
            }
            else if (parent.DeviceType.Mode == EDeviceMode.Isr)
            {
                // Counts every addressed device in the panel's tree reached through Children,
                // excluding this parent, and subtracts that from the panel's limit.
                MaxDeviceCount = parent.ParentPanel.DeviceType.MaxChildrenDevice - new List<Device> { parent.ParentPanel }.Expand(item => item.Children).Where(item => item.ElementGuid != parent.ElementGuid && item.Address.HasValue).ToList().Count;
            }
            else
            {
                MaxDeviceCount = parent.ParentPanel.ChildrenBusyAddressCount;
            }

            // Kept so that switching back from a signaling or informational type can restore the
            // parent-based limit.
            parentMaxDeviceCount = MaxDeviceCount;
            FullDeviceTypes = new ObservableCollection<DeviceTypeNode>(ListConverterToKey.GetAddDeviceList(parent));
            // Only nodes that carry a ParentId are offered for selection; FullDeviceTypes keeps
            // the whole list.
            DeviceTypes = new ObservableCollection<DeviceTypeNode>(FullDeviceTypes.Where(item => !string.IsNullOrEmpty(item.ParentId)));
        }

        #endregion

        #region Properties

        public List<Device> Devices
        {
            get;
            private set;
        }

        public SilentObservableCollection<DeviceSetting> DeviceSettings
        {
            get;
            set;
        }

        public string SerialNumber
        {
            get => serialNumber;
            set
            {
                SetValue(ref serialNumber, value);

                // Validation runs after the value is stored because ValidateSerialNumber reads the
                // field.
                errors[nameof(SerialNumber)] = ValidateSerialNumber();
                // Raised again so that bindings re-read the indexer and pick up the new error.
                RaisePropertiesChanged(nameof(SerialNumber));
            }
        }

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

        public bool NeedsDeviceType
        {
            get => needsDeviceType;
            set => SetValue(ref needsDeviceType, value);
        }

        public string RangeSerial => string.Format(ResManager.RangeSerial, MinSerialNumber, MaxSerialNumber);

        public Device Parent
        {
            get => parent;
            set => SetValue(ref parent, value);
        }

        public int DeviceCount
        {
            get => deviceCount;
            set
            {
                // Only top-level settings (empty ParentId) count as devices; their sub-module
                // settings are ignored here.
                if (!SetValue(ref deviceCount, value) || DeviceCount == DeviceSettings.Count(item => string.IsNullOrEmpty(item.ParentId)))
                {
                    return;
                }

                var local = DeviceSettings.Count(item => string.IsNullOrEmpty(item.ParentId));
                if (DeviceCount > local)
                {
                    if (SelectedDeviceType is null)
                    {
                        return;
                    }

                    // Restarts the serial search from the last entry's serial so new clones
                    // continue after it; serials of 100 or more are not advanced, so clones reuse
                    // the current SerialNumber.
                    if (int.TryParse(DeviceSettings.Last().Serial, out var num) && num < 100)
                    {
                        SerialNumber = num.ToString();
                    }

                    // Example: going from 2 to 4 with serials 5 and 6 gives SerialNumber 6, then
                    // the loop clones with 7 and 8, assuming those pass validation.
                    Enumerable.Range(0, DeviceCount - local).ForEach(_ =>
                    {
                        if (int.TryParse(SerialNumber, out var result) && result < 100)
                        {
                            GetFreeSerialNumber($"{result + 1}");
                        }

                        // Each new device copies the last top-level setting and takes the serial
                        // just found.
                        var device = DeviceSettings.Last(item => string.IsNullOrEmpty(item.ParentId)).Clone(SerialNumber);
                        DeviceSettings.Add(device);
                        DeviceSettings.AddRange(device.Children);
                        // Addresses are refreshed only for active children that are not fake
                        // devices.
                        device.Children.ForEach(item =>
                        {
                            if (item.Active.GetValueOrDefault() && !DeviceTypeHelper.IsFakeDevice(item.DeviceType))
                            {
                                item.UpdateAddress();
                            }
                        });
                    });

                    return;
                }

                Enumerable.Range(0, local - DeviceCount).ForEach(_ =>
                {
                    // Collects the last top-level setting together with its whole child tree, so
                    // no orphaned sub-modules remain.
                    var removed = EnumerableEx.Return(DeviceSettings.Last(item => string.IsNullOrEmpty(item.ParentId))).Expand(item => item.Children).ToList();
                    DeviceSettings.RemoveRange(removed);
                });

                // After trimming, SerialNumber is set back to the last remaining entry's serial.
                if (int.TryParse(DeviceSettings.Last().Serial, out var result1) && result1 < 100)
                {
                    SerialNumber = result1.ToString();
                }
            }
        }

        public int MaxDeviceCount
        {
            get => maxDeviceCount;
            set => SetValue(ref maxDeviceCount, value);
        }

        public DeviceTypeNode SelectedDeviceType
        {
            get => selectedDeviceType;
            set
            {
                if (!SetValue(ref selectedDeviceType, value))
                {
                    return;
                }

                if (SelectedDeviceType is null)
                {
                    return;
                }

                DeviceInfo = DeviceInfoHelper.DeviceInfos[SelectedDeviceType.Type];

                if (SelectedDeviceType.Group is EDeviceGroup.Signaling or EDeviceGroup.InformationalDevices)
                {
                    // These groups draw on the shared root pool of 63 slots instead of the
                    // parent's capacity.
                    MaxDeviceCount = 63 - rootDevices.Count;
                }
                else
                {
                    MaxDeviceCount = parentMaxDeviceCount;
                }

                MinSerialNumber = DeviceInfo.MinSerialNumber;
                MaxSerialNumber = DeviceInfo.MaxSerialNumber;
                NeedsDeviceType = DeviceInfo.NeedsDeviceType;

                // A minimum above 100 under a real, non-fake parent leaves the serial empty for
                // the user to enter. Without a parent the comparison yields null, so the search
                // path runs instead.
                if (MinSerialNumber > 100 && Parent?.Type.IsFakeDevice() == false)
                {
                    SerialNumber = null;
                }
                else if (MinSerialNumber.HasValue)
                {
                    GetFreeSerialNumber(MinSerialNumber.ToString());
                }

                DeviceSettings.Clear();
                // Builds DeviceCount devices; each GetAddedDevices call moves SerialNumber on, so
                // consecutive devices get consecutive free serials below 100.
                DeviceSettings.AddRange(Enumerable.Range(0, DeviceCount).SelectMany(GetAddedDevices));

                // Defaults are applied after construction, so they replace the Active value that
                // GetAddedDevices derived for multi-module roots.
                DeviceSettings.ForEach(item => { item.Active = item.DeviceInfo.DefaultDeviceActive; });
                RaisePropertiesChanged(nameof(TypeEntries));
            }
        }

        public IDeviceInfo DeviceInfo
        {
            get => deviceInfo;
            set => SetValue(ref deviceInfo, value);
        }

        /// <summary>
        /// These two control-unit types may only take the BDST or fire-alarm entry; every other
        /// type offers all values of the enum.
        /// </summary>
        public List<ETypeEntry> TypeEntries => SelectedDeviceType?.Type is EDeviceType.IndControlUnitRdt or EDeviceType.AddressableControlUnit ? [ETypeEntry.BDST, ETypeEntry.FireAlarm] : Enum.GetValues<ETypeEntry>().ToList();

        public ObservableCollection<DeviceTypeNode> FullDeviceTypes
        {
            get;
            set;
        }

        public ObservableCollection<DeviceTypeNode> DeviceTypes
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// True when every recorded message is empty, including when nothing has been validated
        /// yet.
        /// </summary>
        private bool IsValid => errors.Values.All(x => x == string.Empty);

        #region IDataErrorInfo

        public string Error => string.Empty;

        /// <summary>
        /// Properties with no recorded message report an empty string, which the binding treats as
        /// valid.
        /// </summary>
        public string this[string columnName] => (errors.ContainsKey(columnName) ? errors[columnName] : null) ?? string.Empty;

        #endregion

        #region Methods

        private string ValidateSerialNumber()
        {
            // Serial numbers of these two types are never validated.
            if (SelectedDeviceType?.Type is EDeviceType.ControlUnitRdt or EDeviceType.AddressableControlUnitRdt)
            {
                return string.Empty;
            }

            // An unset serial is checked as "1", so it still passes the numeric test.
            var serial = SerialNumber ?? "1";

            if (!int.TryParse(serial, out var value))
            {
                return ResManager.InvalidValue;
            }

            // Top-level devices only need a numeric serial.
            if (parent is null)
            {
                return string.Empty;
            }

            // Only under a wireless floor temperature monitor must the serial be unique among the
            // parent's children.
            return parent.Type == EDeviceType.IndFloorTemperatureMonitorWireless && parent.Children.FirstOrDefault(item => item.SerialNumber == serial) is not null
                ? ResManager.SerialNumberIsAlreadyTaken
                : string.Empty;
        }

        /// <summary>
        /// Assigns candidates through the SerialNumber setter, which records their validation
        /// result, and stops at the first valid one. Example: if the children use 7 and 8, starting
        /// at "7" ends with SerialNumber "9". int.Parse throws on a non-numeric argument.
        /// </summary>
        private void GetFreeSerialNumber([NotNull] string serialNum)
        {
            var value = int.Parse(serialNum);
            do
            {
                SerialNumber = value.ToString();
                _ = SelectedDeviceType.Type;
                value++;
            } while (!IsValid);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created on first access and then reused; CanAddDeviceCommandExecute decides whether it
        /// is enabled.
        /// </summary>
        [NotNull]
        public ICommand AddDeviceCommand => addDeviceCommand ??= new DelegateCommand(OnAddDeviceCommandExecuted, CanAddDeviceCommandExecute);

        private bool CanAddDeviceCommandExecute()
        {
            if (Parent is null)
            {
                // A top-level addition only needs a selected type; capacity is not checked.
                return SelectedDeviceType is not null;
            }

            if (SelectedDeviceType is null)
            {
                return false;
            }

            // A missing DeviceInfo also takes this branch. Here each setting that holds an address
            // uses one slot.
            if (DeviceInfo?.Mode is not EDeviceMode.ProPlus485)
            {
                return DeviceSettings.Count(item => item.Address.HasValue) <= maxDeviceCount;
            }

            var count = 0;

            // ProPlus485 capacity is weighted by the addresses of the power supply mode: 1, 3 or
            // 4. Case-opening monitoring adds 1, so a three-address device with case opening
            // counts as 4.
            // Any other mode throws.
            DeviceSettings.ForEach(item =>
            {
                count += item.PowerSupplyMode switch
                {
                    EPowerSupplyMode.One => 1,
                    EPowerSupplyMode.Three => 3,
                    EPowerSupplyMode.Four => 4,
                    _ => throw new ArgumentOutOfRangeException()
                };

                // Adds 1 when case-opening monitoring is on.
                count = item.PSCaseOpening ? ++count : count;
            });

            return count <= maxDeviceCount;
        }

        private IEnumerable<DeviceSetting> GetAddedDevices(int num)
        {
            var devices = new List<DeviceSetting>();

            // The lambda gives the setting live access to the full DeviceSettings list, not a copy
            // taken at this point.
            var root = new DeviceSetting(SelectedDeviceType.Type, num, generalSetting, parent, () => DeviceSettings, rootDevices, generalSetting.Devices.ToList());
            if (parent?.Type == EDeviceType.IndFloorTemperatureMonitorWireless)
            {
                // Only wireless monitor children take the current serial at creation.
                root.Serial = SerialNumber;
            }

            devices.Add(root);

            DeviceHelper.GetMultiModulesList(SelectedDeviceType.Type).ForEach(item =>
            {
                // Sub-modules are linked to the root both by ParentId and by reference; the empty
                // ParentId is what marks the root as top level elsewhere.
                var child = new DeviceSetting(item, num, generalSetting, parent, () => DeviceSettings, rootDevices, generalSetting.Devices.ToList()) { ParentId = root.Id, Parent = root };
                root.Children.Add(child);
                devices.Add(child);
            });

            if (root.Children.Any())
            {
                // The root shows the children's shared Active value, or null when the children
                // differ.
                root.Active = root.Children.All(item => item.Active == root.Children.First().Active) ? root.Children.First().Active : null;
            }

            // Moves SerialNumber to the next free value so the following call starts there.
            if (int.TryParse(SerialNumber, out var serial) && serial < 100)
            {
                GetFreeSerialNumber($"{serial + 1}");
            }

            // The root comes first, followed by its sub-modules.
            return devices;
        }

        private void OnAddDeviceCommandExecuted()
        {
            if (SelectedDeviceType is null)
            {
                return;
            }

            // Root-capable types are always added as top-level devices, even when a parent was
            // chosen. Keyboards also get their keys and LEDs.
            if (parent is null || DeviceInfoHelper.DeviceInfos[SelectedDeviceType.Type].IsRootDevice)
            {
                foreach (var deviceSetting in DeviceSettings)
                {
                    // Every setting, including sub-module settings, is passed to AddRootDevice.
                    var device = DeviceHelper.AddRootDevice(deviceSetting, SelectedDeviceType.Type);
                    device.Keyboard = device.DeviceType.Mode == EDeviceMode.Keyboard ? KeyboardHelper.AddKeyboard(device) : device.Keyboard;

                    Devices.Add(device);
                }

                return;
            }

            switch (SelectedDeviceType.Type)
            {
                case EDeviceType.Loop:
                case EDeviceType.ProCircuit:
                case EDeviceType.FcuCircuit:
                case EDeviceType.FcuLoop:
                case EDeviceType.IndFloorTemperatureMonitorWired:
                case EDeviceType.IndMultifunctionalDetector:
                case EDeviceType.IndMultifunctionalModule:
                case EDeviceType.IndMultifunctionalActuator:
                case EDeviceType.IndMultifunctionalBroadcast:
                case EDeviceType.NccMixDetectorModule:
                case EDeviceType.NccMixActuatorModule:
                    // Each top-level setting yields a module and its children from
                    // AddModuleAndChildren.
                    DeviceSettings.Where(item => string.IsNullOrEmpty(item.ParentId)).ForEach(deviceSetting => { Devices.AddRange(DeviceHelper.AddModuleAndChildren(parent, SelectedDeviceType.Type, deviceSetting)); });

                    // Only devices that have children go directly under the parent, while all of
                    // them are registered with the panel: the parent itself when it is a Panel,
                    // otherwise its ParentPanel.
                    parent.Children.AddRange(Devices.Where(item => item.Children.Any()));
                    (parent as Panel ?? parent.ParentPanel).ChildrenDevices.AddRange(Devices);
                    break;
                case EDeviceType.ControlUnit:
                case EDeviceType.Ku25:
                    // Devices is replaced on each pass with the list AddPowerSupply returns, which
                    // receives the list built so far.
                    DeviceSettings.Where(item => string.IsNullOrEmpty(item.ParentId)).ForEach(deviceSetting => { Devices = DeviceHelper.AddPowerSupply(deviceSetting.Serial, parent, SelectedDeviceType.Type, rootDevices, deviceSetting, Devices); });
                    break;
                default:
                    // Unlike the module case, every setting, sub-modules included, becomes a
                    // device here.
                    Devices.AddRange(DeviceSettings.Select(deviceSetting => DeviceHelper.AddModuleDevice(deviceSetting, parent, SelectedDeviceType.Type)));

                    // The sub-modules of a module already hang under it; only the rest go under the parent.
                    parent.Children.AddRange(Devices.Where(item => item.Parent == parent));
                    (parent as Panel ?? parent.ParentPanel).ChildrenDevices.AddRange(Devices);
                    break;
            }
        }

        #endregion
        /// <summary>
        /// Starts at 1, so the first type selection builds a single device.
        /// </summary>
        private int deviceCount = 1;
        private IDeviceInfo deviceInfo;
        private int maxDeviceCount;
        private int parentMaxDeviceCount;
        private int? maxSerialNumber;
        private int? minSerialNumber;
        private bool needsDeviceType;
        private Device parent;
        private DeviceTypeNode selectedDeviceType;
        private string serialNumber;
        private ICommand addDeviceCommand;
    }
}
