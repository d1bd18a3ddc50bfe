using System.Collections.ObjectModel;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Configurator.Services;

/// <summary>
/// Copy, cut and paste of devices in the device tree. Copy keeps the originals and pastes clones
/// of them (settings and children, no serial number, no zones); cut moves the originals into the
/// panel of the paste target.
/// </summary>
internal sealed class CopyPasteDeviceService : ICopyPasteDeviceService
{
    private bool isCut;

    public HashSet<Device> CopyDevices { get; } = new();

    /// <summary>
    /// Device whose settings are copied (display unit settings).
    /// </summary>
    public Device CopyDevice { get; set; }

    public ObservableCollection<Device> Devices { get; set; } = new();

    public void OnCopyDevice(IEnumerable<Device> devices)
    {
        Take(devices, false);
    }

    public void OnCutDevice(IEnumerable<Device> devices)
    {
        Take(devices, true);
    }

    public void OnCancelCopying()
    {
        CopyDevices.ForEach(item => item.IsCut = false);
        CopyDevices.Clear();
        Devices.Clear();
        isCut = false;
    }

    public void OnPasteDevice(Device selectedDevice, IEnumerable<Device> devices, IRepositoryManager manager)
    {
        var taken = devices.ToList();
        // Only the top-most of the taken devices are pasted; their children come along with them.
        var tops = taken.Where(item => item.Parent == null || !taken.Contains(item.Parent)).ToList();

        if (isCut)
        {
            tops.ForEach(item =>
            {
                var parent = GetTarget(item, selectedDevice);
                if (parent == null || parent == item || parent == item.Parent)
                    return;

                // The zones of the old place do not hold at the new one.
                manager.RemoveDeviceInZone(item);
                item.Parent?.Children.Remove(item);
                item.Parent = parent;
                parent.Children.Add(item);
                item.Descendants.Prepend(item).ForEach(device => device.ParentPanel = device.Parent as Panel ?? device.Parent?.ParentPanel);
                // Its own node goes under the own node of the new parent.
                var node = LogicalElementHelper.OwnElement(item);
                if (node != null)
                {
                    node.Parent?.Children.Remove(node);
                    node.Parent = LogicalElementHelper.OwnElement(parent);
                    node.Parent?.Children.Add(node);
                }
                TakeFreeAddresses(item.Descendants.Prepend(item).ToList(), RootDevices(manager));
            });
            OnCancelCopying();
            return;
        }

        var clones = new List<Device>();
        tops.ForEach(item =>
        {
            var parent = GetTarget(item, selectedDevice);
            var copy = Clone(item, parent);
            parent?.Children.Add(copy.First());
            TakeFreeAddresses(copy, RootDevices(manager).Concat(clones).ToList());
            clones.AddRange(copy);
        });
        manager.AddNewDevices(clones);
    }

    /// <summary>
    /// Each device of a pasted tree, in order, takes the lowest address free at its new place, as
    /// the add dialog's rows do: an active one that is no module, among the root devices or
    /// among the active devices of its panel, the tree's own included; then the dotted addresses.
    /// </summary>
    private static void TakeFreeAddresses(List<Device> devices, List<Device> rootDevices)
    {
        devices.ForEach(device => device.Address = null);
        devices.ForEach(device => device.Address = device.Active && !device.Type.IsFakeDevice()
            ? DeviceHelper.GetAddress(device.Parent, rootDevices.Concat(devices), device.DeviceType)
            : null);
        devices.First().ChangeAddressString();
    }

    /// <summary>The devices that share the root addresses, as the add-device dialog counts them.</summary>
    private static List<Device> RootDevices(IRepositoryManager manager) =>
        manager.AllDevices.Where(item => item.DeviceType.IsRootDevice).ToList();

    /// <summary>
    /// Where a taken device goes: root devices to the top level, detector children into the
    /// selected detector, everything else into the panel of the selected device.
    /// </summary>
    private static Device GetTarget(Device item, Device selectedDevice)
    {
        if (item.DeviceType.IsRootDevice)
            return null;
        if (DeviceTypeHelper.IsVestaDetectorChild(item.Type))
            return selectedDevice.Type == EDeviceType.Detector ? selectedDevice : selectedDevice.Parent;
        return selectedDevice.ParentPanel ?? selectedDevice;
    }

    private void Take(IEnumerable<Device> devices, bool cut)
    {
        OnCancelCopying();
        isCut = cut;
        devices.ForEach(item =>
        {
            item.IsCut = cut;
            CopyDevices.Add(item);
            Devices.Add(item);
        });
    }

    /// <summary>
    /// A new device of the same type with the same settings and children, under the new parent,
    /// without serial number or zones.
    /// </summary>
    private static List<Device> Clone(Device source, Device parent)
    {
        var clone = DeviceTypeHelper.CreateDevice(source.Type);
        JsonConvert.PopulateObject(JsonConvert.SerializeObject(source, CloneSettings), clone, CloneSettings);
        clone.Type = source.Type;
        clone.Address = source.Address;
        clone.SerialNumber = null;
        clone.IsCut = false;
        clone.Parent = parent;
        clone.ParentPanel = parent as Panel ?? parent?.ParentPanel;
        clone.Setting = source.Setting;

        var result = new List<Device> { clone };
        source.Children.ToList().ForEach(child =>
        {
            var children = Clone(child, clone);
            clone.Children.Add(children.First());
            result.AddRange(children);
        });
        return result;
    }

    private static readonly JsonSerializerSettings CloneSettings = new()
    {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ContractResolver = new IgnorePropertiesResolver(new[]
        {
            nameof(Device.Parent), nameof(Device.Children), nameof(Device.LogicalElements), nameof(Device.SerialNumber),
            nameof(Device.Address), nameof(Device.AddressString), nameof(Device.Keyboard)
        })
    };
}
