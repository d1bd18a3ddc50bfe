/*
 * Holds a Modbus root configuration. The constructor fixes Format to "1" and Type to "21", Mode
 * always reads "modbus", and Tags has no setter, so entries are added to the list the constructor
 * created.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;

namespace TallaRen.Vesta.Common.BuilderXML.Model;

public sealed class ModbusConfig : RootConfig
{
    public ModbusConfig()
    {
        Tags = [];

        Format = "1";
        Type = "21";
    }

    public string Mode => "modbus";

    public string ModbusAddress { get; set; }

    public string ModbusBaud { get; set; }

    public string ModbusParity { get; set; }

    public List<Tag> Tags { get; }

}

public sealed class Tag
{
    public string Type { get; set; }

    public string Panel { get; set; }

    public string Address { get; set; }
}
