/*
 * Builds devices and their logical elements from a builder configuration. Concrete builders
 * implement Build and Save, and they fill the shared Devices, LogicalElements and AccessKeys
 * lists. BuildRootDevices walks the panels of a line configuration. It either updates a device
 * already known to the repository manager or creates a new one by type code. Every new device is
 * then passed to AddLogicalDevice so that it gets a linked logical element.
 */
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

namespace TallaRen.Vesta.Configurator.BuilderXML.BuilderConfiguration;

public abstract class DefaultBuilderElement([NotNull] IRepositoryManager manager)
{
    [NotNull]
    protected readonly IRepositoryManager Manager = manager;
    public abstract void Save();
    public abstract void Build([NotNull] RootConfig config, [MaybeNull] Device rootDevice);
    [NotNull]
    public List<LogicalElement> LogicalElements { get; } = [];
    [NotNull]
    public List<Device> Devices { get; } = [];
    [NotNull]
    public List<AccessKey> AccessKeys { get; } = [];
    protected void BuildRootDevices([NotNull] LineRootConfig rootConfig, [MaybeNull]Device? rootDevice, bool IsCompare)
    {
        // Panels whose serial equals the root device's serial are skipped, so the root is not
        // added a second time.
        rootConfig.Panels.Where(item => item.Serial != rootDevice.SerialNumber).ForEach(item =>
            {
                // When IsCompare is true, the repository lookup is bypassed, so every remaining
                // panel becomes a new device.
                var device = IsCompare ? null : Manager.AllDevices.FirstOrDefault(it=> it.SerialNumber == item.Serial);
                if (device != null)
                {
                    // An existing device keeps its current loading text when the panel supplies an
                    // empty one.
                    if(string.IsNullOrEmpty(item.TextForLoading))
                        return;
                    device.IsUniqTextForLoading = true;
                    device.TextForLoading = item.TextForLoading;
                    return;
                }
                Device dDevice;
                // Type codes other than "1", "2" and "3" match no case, so the panel adds nothing.
                switch (item.Type) 
                {
                    case "1":
                        dDevice = DeviceTypeHelper.CreateDevice(EDeviceType.Unknow);
                        // int.Parse throws on a non-numeric Id, which ends the whole ForEach and
                        // leaves the panels after it unprocessed.
                        dDevice.Address = int.Parse(item.Id);
                        dDevice.SerialNumber = item.Serial;
                        dDevice.Type = EDeviceType.Unknow;
                        dDevice.IsUniqTextForLoading = true;
                        dDevice.TextForLoading = item.TextForLoading;
                        dDevice.Active = true;
                        dDevice.State = true;
                        Devices.Add(dDevice);
                        AddLogicalDevice(dDevice);
                        break;
                    case "2":
                        dDevice = DeviceTypeHelper.CreateDevice(EDeviceType.PJXV);
                        dDevice.Address = int.Parse(item.Id);
                        dDevice.SerialNumber = item.Serial;
                        dDevice.Type = EDeviceType.PJXV;
                        dDevice.IsUniqTextForLoading = true;
                        dDevice.TextForLoading = item.TextForLoading;
                        dDevice.Active = true;
                        dDevice.State = true;
                        // The keyboard's layout, so its own file can be compared with it and fill it.
                        dDevice.Keyboard = KeyboardHelper.AddKeyboard(dDevice);
                        Devices.Add(dDevice);
                        AddLogicalDevice(dDevice);
                        break;
                    case "3":
                        dDevice = DeviceTypeHelper.CreateDevice(EDeviceType.NB);
                        dDevice.Address = int.Parse(item.Id);
                        dDevice.SerialNumber = item.Serial;
                        dDevice.Type = EDeviceType.NB;
                        dDevice.IsUniqTextForLoading = true;
                        dDevice.TextForLoading = item.TextForLoading;
                        dDevice.Active = true;
                        dDevice.State = true;
                        Devices.Add(dDevice);
                        AddLogicalDevice(dDevice);
                        break;
                }
            }
        );
    }

    protected void AddLogicalDevice([NotNull]Device device)
    {
        var logic = new LogicalElement
        {
            Device = device,
            Name = device.Name,
            Parent = device.Parent?.LogicalElements.First(),
        };
        // The same element is added to both the builder's list and the device's own list, so the
        // two share one instance.
        LogicalElements.Add(logic);
        device.LogicalElements.Add(logic);
    }
}
