/*
 * Describes a device kind through read-only properties: its serial number range as numbers and
 * display strings, child device limits, entry and exit signal defaults with flags saying whether
 * each may be edited, placement rules for rays A, B and C, fire temperature bounds and alarm
 * modes. IsRootDevice is the only member with a body and is computed from Mode; implementers
 * supply every other value.
 */
using TallaRen.Vesta.Common.Enums;
using System.Collections.Generic;

namespace TallaRen.Vesta.Common.Interfaces;

public interface IDeviceInfo
{
    int MinSerialNumber { get; }
    string ViewMinSerialNumber { get; }

    int MaxSerialNumber { get; }
    string ViewMaxSerialNumber { get; }

    /// <summary>
    /// The uint cast compares Mode's underlying number, so one test accepts 0 and 1, while negative
    /// values wrap to large numbers and fail; IC is accepted as well.
    /// </summary>
    bool IsRootDevice => (uint)Mode <= 1u || Mode == EDeviceMode.IC;

    bool HasChildrenDevice { get; }

    int MaxChildrenDevice { get; }

    EDeviceMode Mode { get; }

    int MinCountNoAddressDevice { get; }

    int MaxCountNoAddressDevice { get; }

    string TypeString { get; }
    string SensorType { get; }
    string SvgSourse { get; }
    string Mask { get; }
    string NullMask { get; }
    bool EnabledState { get; }

    bool EditEntrySignal { get; }
    EEntryTypeSignal DefaultEntryTypeSignal { get; }

    bool EditTypeEntry { get; }
    ETypeEntry DefaultTypeEntry { get; }

    bool EditExitSignal { get; }
    EExitTypeSignal DefaultExitTypeSignal { get; }

    bool EditDeviceActive { get; }
    bool DefaultDeviceActive { get; }

    bool VisibleDeviceBreak { get; }
    bool VisibleDeviceShort { get; }

    bool EditDeviceAlarm { get; }
    EAlarm DefaultAlarm { get; }

    bool DefaultNoFailureIfOff { get; }

    bool VisibleNoFailureIfOn { get; }
    bool DefaultNoFailureIfOn { get; }

    bool DefaultEnableAlarmAfterBad { get; }

    bool IsNeedCheckDeviceInRayA { get; }
    bool DragDeviceInRayA { get; }

    bool IsNeedCheckDeviceInRayB { get; }
    bool DragDeviceInRayB { get; }

    bool IsNeedCheckDeviceInRayC { get; }
    bool DragDeviceInRayC { get; }

    bool DropDeviceInGeneralGroup { get; }

    bool EntryKeyboardDevice { get; }
    bool EntryAccessKeyDevice { get; }
    bool ExitKeyboardDevice { get; }
    bool ExitAccessKeyDevice { get; }
    bool PowerKeyboardDevice { get; }
    bool FailureKeyboardDevice { get; }

    List<EExitMode> ExitModes { get; }

    int MaxAddress { get; }

    bool BlockedRay { get; }

    List<EDeviceType> DeviceTypes { get; }

    List<EDeviceType> UnknownDeviceTypes { get; }
    EDeviceType ExDeviceType { get; }

    bool IsNeedCheckNoAddressDevice { get; }

    /// <summary>
    /// Two bounds and a default; the interface does not itself require the default to lie between
    /// them.
    /// </summary>
    int MinTempFire { get; }
    int MaxTempFire { get; }
    int TempFireDefault { get; }

    bool EditNoBadNet { get; }

    byte SubType { get; }
    bool IsChildrenPanel { get; }

    bool NeedsDeviceType { get; }

    bool IsSerialNumberEditable { get; }

    bool IsChildrenReadOnly { get; }

    decimal ConsumptionValue { get; }

    bool EditOnPowerOff { get; }

    bool EditPreDust { get; }

    bool NeedsPowerOnAndActiveModeValidation { get; }

    List<EAlarm> AlarmResponseModes { get; }
}
