/*
 * Builds a ModbusConfig from a Modbus entity: serial number, baud, parity and the two RS check
 * flags (as "1"/"0") are copied, with the entity's address used for both PanelId and
 * ModbusAddress. Its logical elements then become Tags, in AddressPriority order, and elements for
 * which AddTag returns null are left out.
 */
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using System;
using System.Linq;

namespace TallaRen.Vesta.Configurator.BuilderXML.Builder
{
    internal static class BuilderModbusConfig
    {
        internal static ModbusConfig BuildModbusConfig(Modbus modbus, bool shouldConvertToRS)
        {
            var modbusConfig = new ModbusConfig()
            {
                Serial = modbus.SerialNumber,
                PanelId = modbus.AddressString,
                ModbusAddress = modbus.AddressString,
                ModbusBaud = EBaudRateConverter.GetBaudRateString(modbus.BaudRate),
                ModbusParity = EParityConverter.GetBaudRateString(modbus.Parity),
                CheckConnectRs1 = modbus.CheckConnectRs1 ? "1" : "0",
                CheckConnectRs2 = modbus.CheckConnectRs2 ? "1" : "0"
            };

            // OrderBy is stable, so elements with equal AddressPriority keep their source order in
            // Tags.
            modbus.ModbusLogicalElements
                  .OrderBy(item => item.AddressPriority)
                  .ForEach(item =>
                           {
                               var tag = AddTag(item);
                               if (tag != null) modbusConfig.Tags.Add(tag);
                           });

            return modbusConfig;
        }

        private static Tag? AddTag(LogicalElement logicalElement)
        {
            // Ray is checked before Group, so an element with both yields the Ray's zone. Zone
            // tags are returned before the device State/Active check below, so that check never
            // drops them.
            if (logicalElement.Ray != null)
            {
                var tag = new Tag
                {
                    Type = "zone",
                    Panel = logicalElement.Ray.ParentPanel.AddressString,
                    Address = logicalElement.Ray.Address.ToString()
                };
                return tag;
            }
            else if (logicalElement.Group != null)
            {
                var tag = new Tag
                {
                    Type = "zone",
                    Panel = logicalElement.Group.ParentPanel.AddressString,
                    Address = logicalElement.Group.Address.ToString()
                };
                return tag;
            }

            // A missing, State-false or Active-false device gives null, which BuildModbusConfig
            // skips.
            if (logicalElement.Device is null || logicalElement.Device is {State: false} || logicalElement.Device is {Active: false })
            {
                return null;
            }

            // A child address like "2.15" splits into Panel "2" and Address "15". With no dot,
            // both get the whole string.
            if (logicalElement.Parent != null)
            {
                var tag = new Tag
                {
                    Type = "device",
                    Panel = logicalElement.AddressString.Split('.').First(),
                    Address = logicalElement.AddressString.Split('.').Last()
                };
                return tag;
            }
            else
            {
                // A top-level element becomes a panel tag, with Address left unset.
                var tag = new Tag
                {
                    Type = "panel",
                    Panel = logicalElement.AddressString
                };
                return tag;
            }
        }
    }
}
