/*
 * Builds a Modbus root device from a parsed Modbus configuration, links it to logical elements
 * already loaded by the repository manager, and stores it. Build casts the configuration and calls
 * GetCompareModbus, which fills in serial settings, resolves each tag against the manager's
 * elements and devices, and queues the device in the inherited Devices collection. Save then
 * passes Devices and LogicalElements to the manager and commits, so it stores the device only
 * after Build has run.
 */
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using System.Linq;

namespace TallaRen.Vesta.Configurator.BuilderXML.BuilderConfiguration;

internal sealed class ModbusBuilderConfiguration : DefaultBuilderElement
{
    #region Construct

    public ModbusBuilderConfiguration(IRepositoryManager manager) : base(manager) { }

    #endregion

    public void GetCompareModbus(ModbusConfig config)
    {
        var rootDevice = (Modbus)DeviceTypeHelper.CreateDevice(EDeviceType.MODBUS);
        // int.Parse throws when PanelId is not a plain integer; for example, "3" gives Address 3.
        rootDevice.Address = int.Parse(config.PanelId);
        rootDevice.SerialNumber = config.Serial;
        rootDevice.Type = EDeviceType.MODBUS;
        rootDevice.Active = true;
        rootDevice.State = true;
        rootDevice.IsUniqTextForLoading = true;
        rootDevice.BaudRate = EBaudRateConverter.GetBaudRateEnum(config.ModbusBaud);
        rootDevice.Parity = EParityConverter.GetBaudRateEnum(config.ModbusParity);
        // Only the exact string "1" turns the check on; "0" or an empty string leaves it off.
        rootDevice.CheckConnectRs1 = config.CheckConnectRs1 == "1";
        rootDevice.CheckConnectRs2 = config.CheckConnectRs2 == "1";
        // Each return ends only the current tag's handling, and tags that match nothing are
        // skipped.
        config.Tags.ForEach(item =>
        {
            switch (item.Type)
            {
                case "panel":
                    {
                        // A panel tag links the first element whose root device's address equals
                        // the tag's panel.
                        var master = Manager.AllLogicalElements.FirstOrDefault(el => el.Device is not null && el.Device.DeviceType.IsRootDevice && el.Device.AddressString == item.Panel);
                        if (master is null) return;
                        rootDevice.ModbusLogicalElements.Add(master);
                        return;
                    }
                case "device":
                    // Root devices are excluded, and the address is matched as panel.address; for
                    // example, Panel "1" and Address "5" match "1.5".
                    var device = Manager.AllDevices.FirstOrDefault(d => !d.DeviceType.IsRootDevice
                                                                                   && d.AddressString == item.Panel + '.' + item.Address);
                    if (device is null) return;
                    // Only the device's first logical element is linked.
                    rootDevice.ModbusLogicalElements.Add(device.LogicalElements.First());
                    return;
                case "zone":
                    {
                        // A zone matches either a fire zone or a group that is not the general one,
                        // addressed as panel.address.
                        var el = Manager.AllLogicalElements
                            .FirstOrDefault(el => (el.Ray?.ERayType == ERayType.Zone || el.Group?.IsGeneralGroup == false)
                                                  && el.AddressString == item.Panel + '.' + item.Address);
                        if (el is null) return;
                        rootDevice.ModbusLogicalElements.Add(el);
                        return;
                    }
                default:
                    return;
            }
        });
        Devices.Add(rootDevice);
    }

    public override void Save()
    {
        Manager.AddNewDevices(Devices);
        Manager.AddLogicalElements(LogicalElements, true);
        Manager.Save();
    }

    /// <summary>
    /// The cast throws unless config is a ModbusConfig.
    /// </summary>
    public override void Build(RootConfig config, Device rootDevice) =>
      GetCompareModbus((ModbusConfig)config);
}
