using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>Modbus gateway: publishes the state of chosen logical elements in its registers.</summary>
public class Modbus : RootDevice
{
    public EBaudRate BaudRate { get; set; }
    public EParity Parity { get; set; }

    [JsonIgnore]
    public List<LogicalElement> ModbusLogicalElements { get; set; } = new();
}
