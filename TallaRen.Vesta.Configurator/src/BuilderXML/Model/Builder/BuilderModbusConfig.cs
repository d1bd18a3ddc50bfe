/*
 * Turns a Modbus device entity into a ModbusConfig by copying its serial, address, baud-rate and
 * parity strings and writing the two RS check flags as "1" or "0". It then adds one Tag for each
 * logical element that AddTag accepts. AddTag checks Ray, then Group, then the device state, then
 * Parent, so that order decides each tag's type.
 */
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Builder;

internal static class BuilderModbusConfig
{
    internal static ModbusConfig BuildModbusConfig(Modbus modbus)
    {
        ModbusConfig modbusConfig = new ModbusConfig
        {
            Serial = modbus.SerialNumber,
            PanelId = modbus.AddressString,
            ModbusAddress = modbus.AddressString,
            ModbusBaud = EBaudRateConverter.GetBaudRateString(modbus.BaudRate),
            ModbusParity = EParityConverter.GetBaudRateString(modbus.Parity),
            CheckConnectRs1 = modbus.CheckConnectRs1 ? "1" : "0",
            CheckConnectRs2 = modbus.CheckConnectRs2 ? "1" : "0",
        };

        // AddTag returns null for skipped elements, which are left out, so Tags can end up empty.
        modbus.ModbusLogicalElements.ForEach(item =>
        {
            Tag? tag = AddTag(item);
            if (tag != null)
            {
                modbusConfig.Tags.Add(tag);
            }
        });

        return modbusConfig;
    }
    
    private static Tag? AddTag(Vesta.DB.Entities.LogicalElement logicalElement)
    {
        // Ray and Group win over the device checks below; the zone's panel comes from its parent
        // panel.
        if (logicalElement.Ray != null)
        {
            return new Tag
            {
                Type = "zone",
                Panel = logicalElement.Ray.ParentPanel!.AddressString,
                Address = logicalElement.Ray.Address.ToString(),
            };
        }

        if (logicalElement.Group != null)
        {
            return new Tag
            {
                Type = "zone",
                Panel = logicalElement.Group.ParentPanel!.AddressString,
                Address = logicalElement.Group.Address.ToString(),
            };
        }

        // Only elements without a Ray or Group reach this point. A missing device, a State that is
        // not true, or Active false gives no tag.
        if (logicalElement.Device is not { State: true } || logicalElement.Device.Active == false)
        {
            return null;
        }

        if (logicalElement.Parent != null)
        {
            // For "3.17" this gives Panel "3" and Address "17"; for "1.2.3" the middle part is
            // dropped.
            return new Tag
            {
                Type = "device",
                Panel = logicalElement.AddressString.Split('.').First(),
                Address = logicalElement.AddressString.Split('.').Last(),
            };
        }

        // An element with no parent becomes a panel tag, with Address left unset.
        return new Tag
        {
            Type = "panel",
            Panel = logicalElement.AddressString,
        };
    }
}
