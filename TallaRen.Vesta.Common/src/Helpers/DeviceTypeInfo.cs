/*
 * Describes, for one device type, the limits and editing rules the configurator applies to a
 * device of that type. The constructor fixes the type, mode and serial range, and other values
 * come from property defaults or init setters. Many flags are computed from Mode, so one mode
 * choice switches whole groups together; an EntryExit device, for example, may be edited for both
 * entry and exit signals and dragged into rays A, B and C.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Common.Helpers;

/// <summary>
/// Catalogue entry for a device type that has no generated class of its own. A type, its mode and
/// its serial range are given; everything else starts from the plain values below and is set
/// where a type differs. A range below 100 is no serial of its own: it is the offset of a
/// sub-module inside the serial of the module that holds it.
/// </summary>
public sealed class DeviceTypeInfo : IDeviceInfo
{
    /// <summary>
    /// The one type is stored three times: as the only element of DeviceTypes, as the only element
    /// of UnknownDeviceTypes, and as ExDeviceType, which an object initializer can still replace.
    /// </summary>
    public DeviceTypeInfo(EDeviceType type, EDeviceMode mode, int minSerialNumber, int maxSerialNumber)
    {
        Mode = mode;
        MinSerialNumber = minSerialNumber;
        MaxSerialNumber = maxSerialNumber;
        DeviceTypes = new List<EDeviceType> { type };
        UnknownDeviceTypes = new List<EDeviceType> { type };
        ExDeviceType = type;
        // Panel, Keyboard and IC modes get addresses up to 63 and every other mode up to 255; an
        // object initializer runs after the constructor, so its init setter can override this
        // value.
        MaxAddress = mode is EDeviceMode.Panel or EDeviceMode.Keyboard or EDeviceMode.IC ? 63 : 255;
    }

    public int MinSerialNumber { get; }
    public string ViewMinSerialNumber => MinSerialNumber.ToString();
    public int MaxSerialNumber { get; }
    public string ViewMaxSerialNumber => MaxSerialNumber.ToString();
    /// <summary>
    /// This is computed rather than stored, so giving MaxChildrenDevice any positive value in an
    /// initializer is enough to mark the type as having children.
    /// </summary>
    public bool HasChildrenDevice => MaxChildrenDevice > 0;
    public int MaxChildrenDevice { get; init; }
    public EDeviceMode Mode { get; }
    public int MinCountNoAddressDevice { get; init; }
    public int MaxCountNoAddressDevice { get; init; }
    public string TypeString { get; init; }
    public string SensorType { get; init; }
    public string SvgSourse { get; init; }
    /// <summary>
    /// The default serial mask is eight decimal digits, and NullMask has the same length of eight
    /// characters.
    /// </summary>
    public string Mask { get; init; } = "[0-9]{8}";
    public string NullMask { get; init; } = "XXXXXXXX";
    public bool EnabledState { get; init; } = true;
    /// <summary>
    /// Entry mode enables entry editing only, Exit mode exit only, and EntryExit both; Detector
    /// enables the entry type and alarm (EditTypeEntry, EditDeviceAlarm) but not the entry signal.
    /// </summary>
    public bool EditEntrySignal => Mode is EDeviceMode.Entry or EDeviceMode.EntryExit;
    public EEntryTypeSignal DefaultEntryTypeSignal { get; init; }
    public bool EditTypeEntry => Mode is EDeviceMode.Entry or EDeviceMode.EntryExit or EDeviceMode.Detector;
    public ETypeEntry DefaultTypeEntry { get; init; }
    public bool EditExitSignal => Mode is EDeviceMode.Exit or EDeviceMode.EntryExit;
    public EExitTypeSignal DefaultExitTypeSignal { get; init; }
    public bool EditDeviceActive { get; init; } = true;
    public bool DefaultDeviceActive { get; init; } = true;
    /// <summary>
    /// Break and short visibility follow the entry signal flag, so they show only for Entry and
    /// EntryExit modes.
    /// </summary>
    public bool VisibleDeviceBreak => EditEntrySignal;
    public bool VisibleDeviceShort => EditEntrySignal;
    public bool EditDeviceAlarm => EditTypeEntry;
    public EAlarm DefaultAlarm { get; init; }
    public bool DefaultNoFailureIfOff { get; init; }
    public bool VisibleNoFailureIfOn { get; init; }
    public bool DefaultNoFailureIfOn { get; init; }
    public bool DefaultEnableAlarmAfterBad { get; init; }
    public bool IsNeedCheckDeviceInRayA => true;
    /// <summary>
    /// Ray A takes Entry, Detector, EntryExit and PowerSupply; ray B takes Exit and EntryExit; ray
    /// C takes anything either of them takes. A Detector, for example, goes to A and C but not to
    /// B.
    /// </summary>
    public bool DragDeviceInRayA => Mode is EDeviceMode.Entry or EDeviceMode.Detector or EDeviceMode.EntryExit or EDeviceMode.PowerSupply;
    public bool IsNeedCheckDeviceInRayB => true;
    public bool DragDeviceInRayB => Mode is EDeviceMode.Exit or EDeviceMode.EntryExit;
    public bool IsNeedCheckDeviceInRayC => true;
    public bool DragDeviceInRayC => DragDeviceInRayA || DragDeviceInRayB;
    public bool DropDeviceInGeneralGroup => DragDeviceInRayC;
    /// <summary>
    /// Keyboard and access-key bindings reuse the ray rules: entry bindings follow ray A and exit
    /// bindings follow ray B.
    /// </summary>
    public bool EntryKeyboardDevice => DragDeviceInRayA;
    public bool EntryAccessKeyDevice => DragDeviceInRayA;
    public bool ExitKeyboardDevice => DragDeviceInRayB;
    public bool ExitAccessKeyDevice => DragDeviceInRayB;
    public bool PowerKeyboardDevice => Mode == EDeviceMode.PowerSupply;
    /// <summary>
    /// Every mode except None may report failures to a keyboard, while power binding is limited to
    /// PowerSupply.
    /// </summary>
    public bool FailureKeyboardDevice => Mode != EDeviceMode.None;
    /// <summary>
    /// Lists default to empty rather than null, so callers can enumerate them without a check.
    /// </summary>
    public List<EExitMode> ExitModes { get; init; } = new();
    public int MaxAddress { get; init; }
    public bool BlockedRay { get; init; }
    public List<EDeviceType> DeviceTypes { get; }
    public List<EDeviceType> UnknownDeviceTypes { get; }
    public EDeviceType ExDeviceType { get; init; }
    public bool IsNeedCheckNoAddressDevice { get; init; }
    public int MinTempFire { get; init; }
    public int MaxTempFire { get; init; }
    public int TempFireDefault { get; init; }
    public bool EditNoBadNet { get; init; }
    public byte SubType { get; init; }
    public bool IsChildrenPanel { get; init; }
    public bool NeedsDeviceType { get; init; }
    public bool IsSerialNumberEditable { get; init; } = true;
    public bool IsChildrenReadOnly { get; init; }
    public decimal ConsumptionValue { get; init; }
    public bool EditOnPowerOff => EditExitSignal;
    public bool EditPreDust { get; init; }
    public bool NeedsPowerOnAndActiveModeValidation { get; init; }
    public List<EAlarm> AlarmResponseModes { get; init; } = new();
}
