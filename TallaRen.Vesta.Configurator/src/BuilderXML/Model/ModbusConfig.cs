/*
 * Modbus root configuration with fixed defaults for Format and Type, a constant "modbus" mode, and
 * serial-link settings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Model;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Common;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model;

public sealed class ModbusConfig : RootConfig
{
    public ModbusConfig()
    {
        Tags = [];
        Format = "1";
        Type = "21";
    }

    public string Mode => "modbus";

    public string? ModbusAddress { get; set; }

    public string? ModbusBaud { get; set; }

    public string? ModbusParity { get; set; }

    /// <summary>
    /// Getter-only, so tags are added to the existing list in place.
    /// </summary>
    public List<Tag> Tags { get; }
}
