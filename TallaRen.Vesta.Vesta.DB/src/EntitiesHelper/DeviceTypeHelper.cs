using TallaRen.Vesta.Common.Enums.Extension;
using TallaRen.Vesta.Common.Helpers;

namespace TallaRen.Vesta.Vesta.DB.EntitiesHelper;

/// <summary>
/// Rules keyed on the device type: which entity class a type is, and which families it belongs
/// to. A multi-input module and a power supply unit are "fake" devices: the panel knows only their
/// sub-modules, whose serials are the module's serial (a multiple of ten) plus the sub-module's
/// offset (its MinSerialNumber); the module itself is made up around them.
/// </summary>
public static class DeviceTypeHelper
{
    private static readonly EDeviceType[] PowerSupplyOutputs =
    {
        EDeviceType.StabilizedPowerSupply12V2A, EDeviceType.StabilizedPowerSupply12V4A,
        EDeviceType.StabilizedPowerSupply24V4A, EDeviceType.BackupPowerSupply24V6A
    };

    private static readonly EDeviceType[] MultiInputs =
    {
        EDeviceType.MultiInputModule4, EDeviceType.ArmSecurity, EDeviceType.ArmBlocking, EDeviceType.ArmStove
    };

    /// <summary>
    /// Multi-input modules and their sub-modules, in offset order. Where a sub-module has several
    /// modules, their order is the module-variant byte the panel keeps for it.
    /// </summary>
    internal static readonly Dictionary<EDeviceType, EDeviceType[]> MultiInputModules = new()
    {
        [EDeviceType.AMC1_42] = new[] { EDeviceType.AMC1_42Entry1, EDeviceType.AMC1_42Entry2 },
        [EDeviceType.MultiInputModule8Legacy] = MultiInputs,
        [EDeviceType.MultiInputModule8] = MultiInputs,
        [EDeviceType.Hal] = new[] { EDeviceType.EXD, EDeviceType.UEM },
        [EDeviceType.Aud] = new[] { EDeviceType.Dpm },
        [EDeviceType.AMPCUnion] = new[]
        {
            EDeviceType.AirMonitoringPanelController, EDeviceType.AirMonitoringPanelExtendController, EDeviceType.Ampc
        }
    };

    /// <summary>Power supply units and their outputs; the case-opening button comes after them.</summary>
    internal static readonly Dictionary<EDeviceType, EDeviceType[]> PowerSupplyUnits = new()
    {
        [EDeviceType.PowerSupply] = PowerSupplyOutputs,
        [EDeviceType.PowerSupply315_12V_10A] = PowerSupplyOutputs,
        [EDeviceType.PowerSupply315_12V_4A] = PowerSupplyOutputs.Take(2).ToArray(),
        [EDeviceType.Unknown] = PowerSupplyOutputs,
        [EDeviceType.WireBarrierController] = PowerSupplyOutputs
    };

    /// <summary>Power modules: real devices whose outputs follow their power supply mode.</summary>
    internal static readonly EDeviceType[] PowerModules =
    {
        EDeviceType.ControlUnit, EDeviceType.Ku25, EDeviceType.ModuleRelaySupport, EDeviceType.ExpansionModule
    };

    private static readonly EDeviceType[] VestaDetectorChildren =
    {
        EDeviceType.Vesta_T, EDeviceType.Vesta_S, EDeviceType.Vesta_ST, EDeviceType.Vesta_FDM
    };

    /// <summary>Devices that only hold others and never go into a zone themselves.</summary>
    private static readonly EDeviceType[] Containers =
    {
        EDeviceType.Detector, EDeviceType.Loop, EDeviceType.LoopM20DX, EDeviceType.ProCircuit, EDeviceType.FcuCircuit,
        EDeviceType.FcuLoop, EDeviceType.InterfaceModule, EDeviceType.Asd, EDeviceType.Asd2, EDeviceType.Asd3,
        EDeviceType.IndFloorTemperatureMonitorWired, EDeviceType.IndFloorTemperatureMonitorWireless,
        EDeviceType.IndMultifunctionalModule, EDeviceType.NccMixDetectorModule, EDeviceType.NccMixActuatorModule,
        EDeviceType.KeyboardRs485LineRs, EDeviceType.KeyboardRs485LineRs_FB
    };

    /// <summary>Types whose entity has settings of its own; the rest take their class from their mode.</summary>
    private static readonly Dictionary<EDeviceType, Func<Device>> SpecialDevices = new()
    {
        [EDeviceType.Vesta_T] = () => new IPTDevice(),
        [EDeviceType.EpsDetector] = () => new IPTDevice(),
        [EDeviceType.Vesta_S] = () => new IPDDevice(),
        [EDeviceType.Vesta_ST] = () => new IPDDevice(),
        [EDeviceType.ApsDetector] = () => new IPDDevice(),
        [EDeviceType.IndMultifunctionalDetector] = () => new IPDDevice(),
        [EDeviceType.MscDetector] = () => new IPDLDevice(),
        [EDeviceType.FireDetector] = () => new IPFDevice(),
        [EDeviceType.FireDetectorWithRelay] = () => new IPFDevice(),
        [EDeviceType.FireDetectorWithSelectiveOutput] = () => new IPFDevice(),
        [EDeviceType.DetektorGooid] = () => new NitaDetector(),
        [EDeviceType.Ampk] = () => new AMKDevice(),
        [EDeviceType.AmpkGeneral] = () => new AMKDevice(),
        [EDeviceType.Annunciator] = () => new SirenDevice(),
        [EDeviceType.SoundSignalingDevice] = () => new SirenDevice(),
        [EDeviceType.Ringer] = () => new SirenDevice(),
        [EDeviceType.Loudspeaker] = () => new SirenDevice(),
        [EDeviceType.Alert1] = () => new SirenDevice(),
        [EDeviceType.VoiceDirector] = () => new SirenDevice(),
        [EDeviceType.VoiceDirectorFloor] = () => new SirenDevice(),
        [EDeviceType.Display] = () => new SirenDevice(),
        [EDeviceType.DisplaySound] = () => new SirenDevice(),
        [EDeviceType.DisplayLight] = () => new SirenDevice(),
        [EDeviceType.Display_Ex] = () => new SirenDevice(),
        [EDeviceType.Display_Combo] = () => new SirenDevice(),
        [EDeviceType.Display_Combo_Ex] = () => new SirenDevice(),
        [EDeviceType.Display_RGB] = () => new SirenDevice(),
        [EDeviceType.Display_RGB_Ex] = () => new SirenDevice(),
        [EDeviceType.MODBUS] = () => new Modbus(),
        [EDeviceType.Modbus] = () => new Modbus()
    };

    public static Dictionary<EDeviceType, IDeviceInfo> DeviceInfos => DeviceInfoHelper.DeviceInfos;

    /// <summary>
    /// A new entity of the class the type needs: its own class where it has settings of its own,
    /// else a panel for the panel mode, an input for the modes that report (as the XML import
    /// reads them), an output for the output mode, and a plain device for the rest. It is named
    /// by its type, as the add dialog and the XML import show it.
    /// </summary>
    public static Device CreateDevice(EDeviceType type)
    {
        var device = SpecialDevices.TryGetValue(type, out var create)
            ? create()
            : DeviceInfos[type].Mode switch
            {
                EDeviceMode.Panel => new Panel(),
                EDeviceMode.Entry or EDeviceMode.Detector or EDeviceMode.PowerSupply or EDeviceMode.EntryExit => new EntryDevice(),
                EDeviceMode.Exit => new ExitDevice(),
                _ => new Device()
            };
        device.Type = type;
        device.Name = EnumHelper.GetDisplayValue(type);
        return device;
    }

    /// <summary>
    /// The type a scanned serial stands for: the first type whose own serial range holds it; in
    /// the range of a multi-input module, the sub-module at the serial's last digit.
    /// </summary>
    public static EDeviceType GetDeviceType(this uint serialNumber)
    {
        foreach (var (type, info) in DeviceInfos)
        {
            if (info.MaxSerialNumber < 100 || serialNumber < info.MinSerialNumber || serialNumber > info.MaxSerialNumber) continue;
            if (MultiInputModules.TryGetValue(type, out var children))
            {
                var offset = (int)(serialNumber % 10);
                return offset < children.Length ? children[offset] : type;
            }

            return type;
        }

        return EDeviceType.Unknown;
    }

    /// <summary>The modules a sub-module may belong to, in the order of the panel's variant byte.</summary>
    public static List<EDeviceType> GetParentModule(EDeviceType type) =>
        MultiInputModules.Where(item => item.Value.Contains(type)).Select(item => item.Key).ToList();

    /// <summary>The sub-module after this one in its module, or null for the last.</summary>
    public static EDeviceType? GetNextDevice(EDeviceType type) => GetNeighbour(type, 1);

    /// <summary>The sub-module before this one in its module, or null for the first.</summary>
    public static EDeviceType? GetPreviousDevice(EDeviceType type) => GetNeighbour(type, -1);

    private static EDeviceType? GetNeighbour(EDeviceType type, int step)
    {
        var children = MultiInputModules.Values.FirstOrDefault(item => item.Contains(type));
        if (children == null) return null;
        var index = Array.IndexOf(children, type) + step;
        return index >= 0 && index < children.Length ? children[index] : null;
    }

    /// <summary>The sub-modules of a fake device, with a power supply unit's case-opening button if asked.</summary>
    internal static List<EDeviceType> GetChildren(EDeviceType type, bool withCaseOpening)
    {
        if (MultiInputModules.TryGetValue(type, out var modules)) return modules.ToList();
        if (!PowerSupplyUnits.TryGetValue(type, out var outputs)) return new List<EDeviceType>();
        var result = outputs.ToList();
        if (withCaseOpening) result.Add(EDeviceType.PSCaseOpeningButton);
        return result;
    }

    public static bool IsFakeDevice(this EDeviceType type) =>
        MultiInputModules.ContainsKey(type) || PowerSupplyUnits.ContainsKey(type);

    /// <summary>Fake devices that go into zones as a whole (power supply units, AMPC unions).</summary>
    public static bool IsDragDeviceAndChildren(this EDeviceType type) =>
        PowerSupplyUnits.ContainsKey(type) || type == EDeviceType.AMPCUnion;

    /// <summary>A sub-module of a multi-input module.</summary>
    public static bool IsMultiInputModule(this EDeviceType type) =>
        MultiInputModules.Values.Any(item => item.Contains(type));

    public static bool IsAMPC(this EDeviceType type) => MultiInputModules[EDeviceType.AMPCUnion].Contains(type);

    /// <summary>An output of a power supply unit, or the case-opening input or relay of one.</summary>
    public static bool IsPowerSupply(this EDeviceType type) =>
        PowerSupplyOutputs.Contains(type) || type is EDeviceType.PSCaseOpeningButton or EDeviceType.ExitRtD03WithRele;

    /// <summary>Devices edited through their sub-module settings rather than field by field.</summary>
    public static bool IsEditDeviceConfig(this EDeviceType type) => type.IsFakeDevice() || PowerModules.Contains(type);

    public static bool IsNoDragDeviceInZone(this EDeviceType type) => Containers.Contains(type);

    /// <summary>The detector interface, its detectors and its call point signal.</summary>
    public static bool IsVestaDetector(this EDeviceType type) =>
        type is EDeviceType.Detector or EDeviceType.VestaManualCallPointSignal || type.IsVestaDetectorChild();

    /// <summary>A detector on a detector interface; its serial counts from the interface's.</summary>
    public static bool IsVestaDetectorChild(this EDeviceType type) => VestaDetectorChildren.Contains(type);
}
