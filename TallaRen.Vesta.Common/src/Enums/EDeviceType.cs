/*
 * Enumerates every device kind as an int-backed enum whose values come only from declaration
 * order, from Panel = 0 up to IpcGeneral = 196, with 13 left unused. Each member carries two
 * attributes. Display names static properties of ResManager through nameof, so a missing resource
 * property fails the build. DeviceGroup places the kind in an EDeviceGroup at a position.
 * Declaration order and list order can differ, because the group position is read from the
 * attribute. Many members share one name and description pair, so that text alone does not
 * identify a kind.
 */
using System.ComponentModel.DataAnnotations;
using TallaRen.Vesta.Common.Attribute;

namespace TallaRen.Vesta.Common.Enums;

/// <summary>
/// The kinds of device a configuration holds. Readers take the name and description from the
/// Display attribute and the group of the add-device list, with the order inside it, from the
/// DeviceGroup attribute. Panel comes first because it is the default value, which the device
/// search takes for a new panel. Values are stored, so append new kinds at the end.
/// </summary>
public enum EDeviceType
{
    /// <summary>
    /// Value 0. Display resolves Name and Description by looking up the static properties Panel and
    /// FP01Description on ResManager, so the shown text comes from ResManager at run time, not from
    /// this file.
    /// </summary>
    [Display(Name = nameof(ResManager.Panel), Description = nameof(ResManager.FP01Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 1)]
    Panel,

    /// <summary>
    /// Value 1. Inserting any member above this line would shift this and every later value up by
    /// one, so a stored 1 would then read as the newly inserted kind instead of FP_01D.
    /// </summary>
    [Display(Name = nameof(ResManager.FP01DName), Description = nameof(ResManager.FP01DDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 2)]
    FP_01D,

    /// <summary>
    /// Value 2. This member, the next three, PJXV and NB all share the RootDevice name and the
    /// Panels description, so a list built from Display text shows them identically; only the
    /// member name or value tells them apart.
    /// </summary>
    [Display(Name = nameof(ResManager.RootDevice), Description = nameof(ResManager.Panels), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 3)]
    PassengerIntercom,

    /// <summary>
    /// Value 3 at Panel position 4: in this group each position is the value plus one, because the
    /// group starts at value 0 with position 1.
    /// </summary>
    [Display(Name = nameof(ResManager.RootDevice), Description = nameof(ResManager.Panels), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 4)]
    VoicePanel,

    [Display(Name = nameof(ResManager.RootDevice), Description = nameof(ResManager.Panels), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 5)]
    BasePanel,

    [Display(Name = nameof(ResManager.RootDevice), Description = nameof(ResManager.Panels), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 6)]
    SubPanel,

    /// <summary>
    /// Value 6, spelt Unknow. It is a different member from Unknown in the PowerSupply group (value
    /// 179), and its Display name is UnknownTypeState, while Unknown shows the power-supply text.
    /// </summary>
    [Display(Name = nameof(ResManager.UnknownTypeState), Description = nameof(ResManager.Panels), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 7)]
    Unknow,

    /// <summary>
    /// Value 7. The two-letter and four-letter kind names here carry no Display text of their own
    /// beyond the shared RootDevice pair.
    /// </summary>
    [Display(Name = nameof(ResManager.RootDevice), Description = nameof(ResManager.Panels), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 8)]
    PJXV,

    /// <summary>
    /// Value 8, the last Panel kind; Panel positions run from 1 to 9 without gaps.
    /// </summary>
    [Display(Name = nameof(ResManager.RootDevice), Description = nameof(ResManager.Panels), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Panel, 9)]
    NB,

    /// <summary>
    /// Value 9 at Keyboard position 1. The Keyboard group opens here and runs through GkpHalfDuplex
    /// at value 36.
    /// </summary>
    [Display(Name = nameof(ResManager.DCFName), Description = nameof(ResManager.DCFDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 1)]
    ControlPanel,

    /// <summary>
    /// D64, Dc3232 and DCWF (values 10 to 12) each have their own name and description resources,
    /// unlike the keyboard kinds after the gap, which share one pair.
    /// </summary>
    [Display(Name = nameof(ResManager.D64Name), Description = nameof(ResManager.D64Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 2)]
    D64,

    [Display(Name = nameof(ResManager.DC3232Name), Description = nameof(ResManager.DC3232Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 3)]
    Dc3232,

    /// <summary>
    /// Value 12 at Keyboard position 4. The next member is declared as DCWF + 2, so Keyboard
    /// position 5 is not used either, and casting the integer 13 to EDeviceType gives a value that
    /// matches no member.
    /// </summary>
    [Display(Name = nameof(ResManager.DCWFName), Description = nameof(ResManager.DCWFDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 4)]
    DCWF,

    // The display with buttons is the DCWF itself: the value after it stays free, as values are stored.
    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 6)]
    KeyboardControlPanel = DCWF + 2,

    /// <summary>
    /// Value 15: counting resumes from KeyboardControlPanel at 14. Every member from here down is
    /// therefore one above its zero-based place in the declaration, which is why IpcGeneral, the
    /// 196th member declared, has value 196 rather than 195.
    /// </summary>
    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 7)]
    KeyboardControlPanelM,

    /// <summary>
    /// Like the two members above, every kind from here to GkpHalfDuplex shares the Keyboards name
    /// and the DisplayUnits description; only the DeviceGroup position differs.
    /// </summary>
    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 8)]
    KeyboardControlPanelM1,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 9)]
    KeyboardControlPanelM2,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 10)]
    KeyboardControlPanelMP,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 11)]
    KeyboardAFM,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 12)]
    KeyboardAFM2,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 13)]
    KeyboardAMK,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 14)]
    KeyboardPBXL,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 15)]
    KeyboardPS,

    /// <summary>
    /// KeyboardIcIC9K1 (24) and KeyboardIc9K1 (26) are separate members, as are KeyboardIcIC3K3
    /// (25) and KeyboardIc3K3 (27); their names differ only by the inner IC, and their Display text
    /// is the same.
    /// </summary>
    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 16)]
    KeyboardIcIC9K1,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 17)]
    KeyboardIcIC3K3,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 18)]
    KeyboardIc9K1,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 19)]
    KeyboardIc3K3,

    /// <summary>
    /// Value 28 at Keyboard position 20. After the gap, position equals value minus 8 throughout
    /// this group: KeyboardControlPanel gives 14 − 8 = 6, and GkpHalfDuplex gives 36 − 8 = 28.
    /// </summary>
    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 20)]
    Keys,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 21)]
    KeysLeds,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 22)]
    Sensors,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 23)]
    Indicator,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 24)]
    VoiceKeyboard,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 25)]
    KeyReader,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 26)]
    AlarmAndSabotageLamp,

    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 27)]
    VoiceFloorBoard,

    /// <summary>
    /// Value 36, the last Keyboard kind. GkpStart, GkpLight and GkpFull belong to the StartModule
    /// group, not to this one.
    /// </summary>
    [Display(Name = nameof(ResManager.Keyboards), Description = nameof(ResManager.DisplayUnits), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Keyboard, 28)]
    GkpHalfDuplex,

    /// <summary>
    /// MODBUS (37) and Modbus (38) are two members whose names differ only in letter case. Both
    /// take the ICMBName and ICMBDescription text, so only the value or a case-sensitive comparison
    /// of names separates them.
    /// </summary>
    [Display(Name = nameof(ResManager.ICMBName), Description = nameof(ResManager.ICMBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.IC, 1)]
    MODBUS,

    [Display(Name = nameof(ResManager.ICMBName), Description = nameof(ResManager.ICMBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.IC, 2)]
    Modbus,

    /// <summary>
    /// Values 39 and 40. Despite the Keyboard prefix, these two sit in the IC group at positions 3
    /// and 4, because DeviceGroup, not the member name, decides the group.
    /// </summary>
    [Display(Name = nameof(ResManager.IC), Description = nameof(ResManager.ICMBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.IC, 3)]
    KeyboardRs485LineRs,

    [Display(Name = nameof(ResManager.IC), Description = nameof(ResManager.ICMBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.IC, 4)]
    KeyboardRs485LineRs_FB,

    /// <summary>
    /// Value 41, the last of the IC group, whose positions run from 1 to 5.
    /// </summary>
    [Display(Name = nameof(ResManager.IC), Description = nameof(ResManager.ICMBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.IC, 5)]
    InterfaceModule,

    /// <summary>
    /// Value 42 at EntryModule position 1. The group covers values 42 to 61, and position equals
    /// value minus 41 throughout it; for example, Edacs7106 gives 59 − 41 = 18.
    /// </summary>
    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 1)]
    InputModule,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 2)]
    Alarm1,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 3)]
    Evacuation1,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 4)]
    TechAlarm1,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 5)]
    Security1,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 6)]
    Access1,

    /// <summary>
    /// Doors4 (48) and Doors8 (49) are separate kinds with identical Display text.
    /// </summary>
    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 7)]
    Doors4,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 8)]
    Doors8,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 9)]
    Fire1,

    /// <summary>
    /// Value 51 in EntryModule, while MultiInputModule8 (77) and MultiInputModule8Legacy (78) sit
    /// in EntryExitModule; the number in the name does not decide the group.
    /// </summary>
    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 10)]
    MultiInputModule4,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 11)]
    ArmSecurity,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 12)]
    ArmBlocking,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 13)]
    ArmStove,

    /// <summary>
    /// EXD through Edacs7106 (values 55 to 59) keep the generic EntryModule text, so in a list they
    /// read the same as InputModule.
    /// </summary>
    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 14)]
    EXD,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 15)]
    UEM,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 16)]
    Dpm,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 17)]
    RK2,

    [Display(Name = nameof(ResManager.EntryModule), Description = nameof(ResManager.AMZ180Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 18)]
    Edacs7106,

    /// <summary>
    /// Values 60 and 61 take the AMC42EntryName name with AMC142Description. AMC1_42 (value 76, in
    /// EntryExitModule) uses the same description, so these three kinds share it across two groups.
    /// </summary>
    [Display(Name = nameof(ResManager.AMC42EntryName), Description = nameof(ResManager.AMC142Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 19)]
    AMC1_42Entry1,

    [Display(Name = nameof(ResManager.AMC42EntryName), Description = nameof(ResManager.AMC142Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryModule, 20)]
    AMC1_42Entry2,

    /// <summary>
    /// Value 62 at ExitModule position 1. The group spans values 62 to 75, and position equals
    /// value minus 61.
    /// </summary>
    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 1)]
    Output,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 2)]
    Courtyard,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 3)]
    LouveredBlade,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 4)]
    LouveredBladeWithRepetitionPoints,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 5)]
    SmokeDiffuser,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 6)]
    CoordinationCompartmentFire,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 7)]
    FloorTargeting,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 8)]
    FloorTargetingTypeVr,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 9)]
    CallSignaling,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 10)]
    PassengerIntercomSwitch,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 11)]
    Virtual,

    [Display(Name = nameof(ResManager.ExitModule), Description = nameof(ResManager.AMR1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 12)]
    OperatingCancellation,

    /// <summary>
    /// Ampk and AmpkGeneral (74 and 75) close ExitModule with their own resource pairs, unlike the
    /// twelve kinds above, which all show ExitModule and AMR1Description.
    /// </summary>
    [Display(Name = nameof(ResManager.AMC22AName), Description = nameof(ResManager.AMC22ADescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 13)]
    Ampk,

    [Display(Name = nameof(ResManager.AMK_DCName), Description = nameof(ResManager.AMK_DCDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.ExitModule, 14)]
    AmpkGeneral,

    /// <summary>
    /// Value 76 at EntryExitModule position 1. This group runs to ControlUnitRdt at 95, and
    /// position equals value minus 75.
    /// </summary>
    [Display(Name = nameof(ResManager.AMC142Name), Description = nameof(ResManager.AMC142Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 1)]
    AMC1_42,

    [Display(Name = nameof(ResManager.AMZ144Name), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 2)]
    MultiInputModule8,

    [Display(Name = nameof(ResManager.AMZ144Name), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 3)]
    MultiInputModule8Legacy,

    /// <summary>
    /// Hal, Aud and Dummy (79 to 81) reuse the AMZ144 name and description of the two multi-input
    /// kinds above them.
    /// </summary>
    [Display(Name = nameof(ResManager.AMZ144Name), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 4)]
    Hal,

    [Display(Name = nameof(ResManager.AMZ144Name), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 5)]
    Aud,

    [Display(Name = nameof(ResManager.AMZ144Name), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 6)]
    Dummy,

    /// <summary>
    /// Cabin4 to Cabin9 take values 82 to 86. There is no Cabin7, so the digit in the name does not
    /// step with the value.
    /// </summary>
    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 7)]
    Cabin4,

    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 8)]
    Cabin5,

    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 9)]
    Cabin6,

    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 10)]
    Cabin8,

    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 11)]
    Cabin9,

    /// <summary>
    /// Values 87 to 91 share the EntryExitModule name with AMZ144Description, the same pair as the
    /// Cabin kinds above.
    /// </summary>
    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 12)]
    IndMultifunctionalModule,

    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 13)]
    IndMultifunctionalActuator,

    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 14)]
    IndMultifunctionalBroadcast,

    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 15)]
    NccMixDetectorModule,

    [Display(Name = nameof(ResManager.EntryExitModule), Description = nameof(ResManager.AMZ144Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 16)]
    NccMixActuatorModule,

    /// <summary>
    /// Values 92 to 95 share SHUKName and SHUKDescription. ControlUnitRdt here (95) and ControlUnit
    /// in PowerSupply (186) are different kinds.
    /// </summary>
    [Display(Name = nameof(ResManager.SHUKName), Description = nameof(ResManager.SHUKDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 17)]
    IndControlUnitRdt,

    [Display(Name = nameof(ResManager.SHUKName), Description = nameof(ResManager.SHUKDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 18)]
    AddressableControlUnit,

    [Display(Name = nameof(ResManager.SHUKName), Description = nameof(ResManager.SHUKDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 19)]
    AddressableControlUnitRdt,

    [Display(Name = nameof(ResManager.SHUKName), Description = nameof(ResManager.SHUKDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.EntryExitModule, 20)]
    ControlUnitRdt,

    /// <summary>
    /// Value 96 at Detector position 1. The group runs to Asd3 at 124, and position equals value
    /// minus 95.
    /// </summary>
    [Display(Name = nameof(ResManager.CM1Name), Description = nameof(ResManager.CM1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 1)]
    Detector,

    /// <summary>
    /// Vesta_T to Vesta_FDM take values 97 to 100, each with its own name resource.
    /// </summary>
    [Display(Name = nameof(ResManager.VestaTName), Description = nameof(ResManager.VestaTDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 2)]
    Vesta_T,

    [Display(Name = nameof(ResManager.VestaSName), Description = nameof(ResManager.IPDDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 3)]
    Vesta_S,

    [Display(Name = nameof(ResManager.VestaSTName), Description = nameof(ResManager.IPDDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 4)]
    Vesta_ST,

    /// <summary>
    /// Vesta_FDM shares FDMSHAIridanDescription with the next kind. VestaManualCallPointSignal
    /// (101) and ManualCallPoint (103) share the FDMSHAName name but not the description.
    /// </summary>
    [Display(Name = nameof(ResManager.VestaFDMName), Description = nameof(ResManager.FDMSHAIridanDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 5)]
    Vesta_FDM,

    [Display(Name = nameof(ResManager.FDMSHAName), Description = nameof(ResManager.FDMSHAIridanDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 6)]
    VestaManualCallPointSignal,

    /// <summary>
    /// Value 102 takes IPMCName with CM1Description, the description that Detector at 96 also uses.
    /// </summary>
    [Display(Name = nameof(ResManager.IPMCName), Description = nameof(ResManager.CM1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 7)]
    VestaControl,

    [Display(Name = nameof(ResManager.FDMSHAName), Description = nameof(ResManager.RSDSHADescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 8)]
    ManualCallPoint,

    /// <summary>
    /// FireDetector and FireDetectorWithRelay (104 and 105) show the same IPFire text, while
    /// FireDetectorWithSelectiveOutput (106) has its own IPFireIRUV pair.
    /// </summary>
    [Display(Name = nameof(ResManager.IPFireName), Description = nameof(ResManager.IPFireDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 9)]
    FireDetector,

    [Display(Name = nameof(ResManager.IPFireName), Description = nameof(ResManager.IPFireDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 10)]
    FireDetectorWithRelay,

    [Display(Name = nameof(ResManager.IPFireIRUVName), Description = nameof(ResManager.IPFireIRUVDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 11)]
    FireDetectorWithSelectiveOutput,

    [Display(Name = nameof(ResManager.LPDIName), Description = nameof(ResManager.LPDIDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 12)]
    DetektorGooid,

    /// <summary>
    /// ApsDetector (108) and IndMultifunctionalDetector (111) both take IPDName with
    /// IPDDescription. Vesta_S, Vesta_ST and MscDetector use that description as well.
    /// </summary>
    [Display(Name = nameof(ResManager.IPDName), Description = nameof(ResManager.IPDDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 13)]
    ApsDetector,

    [Display(Name = nameof(ResManager.IPTName), Description = nameof(ResManager.IPTDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 14)]
    EpsDetector,

    [Display(Name = nameof(ResManager.IPDLName), Description = nameof(ResManager.IPDDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 15)]
    MscDetector,

    [Display(Name = nameof(ResManager.IPDName), Description = nameof(ResManager.IPDDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 16)]
    IndMultifunctionalDetector,

    /// <summary>
    /// Description names ResManager.Detector, a resource property, not the enum member Detector.
    /// nameof yields the string "Detector" in either case, and Display looks that name up on
    /// ResManager.
    /// </summary>
    [Display(Name = nameof(ResManager.Detectors), Description = nameof(ResManager.Detector), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 17)]
    GasDetectsFire1,

    [Display(Name = nameof(ResManager.Detectors), Description = nameof(ResManager.Detector), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 18)]
    ControlFire1,

    [Display(Name = nameof(ResManager.Detectors), Description = nameof(ResManager.Detector), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 19)]
    PowerFire1,

    /// <summary>
    /// Values 115 and 116, the wired and wireless variants, share the IPTemp text pair.
    /// </summary>
    [Display(Name = nameof(ResManager.IPTempName), Description = nameof(ResManager.IPTempDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 20)]
    IndFloorTemperatureMonitorWired,

    [Display(Name = nameof(ResManager.IPTempName), Description = nameof(ResManager.IPTempDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 21)]
    IndFloorTemperatureMonitorWireless,

    /// <summary>
    /// Loop through FcuLoop (values 117 to 121) share the Detectors name and the
    /// DetectorProgressText description.
    /// </summary>
    [Display(Name = nameof(ResManager.Detectors), Description = nameof(ResManager.DetectorProgressText), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 22)]
    Loop,

    [Display(Name = nameof(ResManager.Detectors), Description = nameof(ResManager.DetectorProgressText), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 23)]
    LoopM20DX,

    [Display(Name = nameof(ResManager.Detectors), Description = nameof(ResManager.DetectorProgressText), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 24)]
    ProCircuit,

    [Display(Name = nameof(ResManager.Detectors), Description = nameof(ResManager.DetectorProgressText), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 25)]
    FcuCircuit,

    [Display(Name = nameof(ResManager.Detectors), Description = nameof(ResManager.DetectorProgressText), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 26)]
    FcuLoop,

    /// <summary>
    /// Asd, Asd2 and Asd3 (122 to 124) close the Detector group at positions 27 to 29 with one
    /// shared IPDA text pair.
    /// </summary>
    [Display(Name = nameof(ResManager.IPDAName), Description = nameof(ResManager.IPDADescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 27)]
    Asd,

    [Display(Name = nameof(ResManager.IPDAName), Description = nameof(ResManager.IPDADescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 28)]
    Asd2,

    [Display(Name = nameof(ResManager.IPDAName), Description = nameof(ResManager.IPDADescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Detector, 29)]
    Asd3,

    /// <summary>
    /// Value 125 at StartModule position 1. The nine kinds down to Microphone (133) all show
    /// StartModule and AMS1Description, and position equals value minus 124.
    /// </summary>
    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 1)]
    StartDevice,

    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 2)]
    VoiceCallButton,

    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 3)]
    AsfBypass,

    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 4)]
    AsfStart,

    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 5)]
    AsfVoice,

    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 6)]
    GkpStart,

    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 7)]
    GkpLight,

    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 8)]
    GkpFull,

    [Display(Name = nameof(ResManager.StartModule), Description = nameof(ResManager.AMS1Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.StartModule, 9)]
    Microphone,

    /// <summary>
    /// Value 134 at Annunciator position 1. The member has the same name as
    /// EDeviceGroup.Annunciator, but the two belong to separate enums.
    /// </summary>
    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 1)]
    Annunciator,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 2)]
    SoundSignalingDevice,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 3)]
    Ringer,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 4)]
    Loudspeaker,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 5)]
    Alert1,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 6)]
    VoiceDirector,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 7)]
    VoiceDirectorFloor,

    /// <summary>
    /// Value 141 at Annunciator position 8; Display through DisplayLight (141 to 144) each have
    /// their own name resource.
    /// </summary>
    [Display(Name = nameof(ResManager.DisplayName), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 8)]
    Display,

    [Display(Name = nameof(ResManager.DisplaySectionName), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 9)]
    DisplaySection,

    [Display(Name = nameof(ResManager.DisplaySoundName), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 10)]
    DisplaySound,

    [Display(Name = nameof(ResManager.DisplayLightName), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 11)]
    DisplayLight,

    /// <summary>
    /// Value 145, but position 1 in AnnunciatorExEridan. This member, Display_Combo_Ex (147) and
    /// Display_RGB_Ex (149) are declared among the Annunciator kinds yet are listed in their own
    /// group at positions 1 to 3.
    /// </summary>
    [Display(Name = nameof(ResManager.DisplayExName), Description = nameof(ResManager.DisplayRGBExDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.AnnunciatorExEridan, 1)]
    Display_Ex,

    /// <summary>
    /// Value 146 at Annunciator position 12, one after DisplayLight at 11. The Annunciator
    /// positions skip the Ex members, so the offset between value and position grows: 133 for
    /// Display, 134 here, 135 for Display_RGB.
    /// </summary>
    [Display(Name = nameof(ResManager.DisplayComboName), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 12)]
    Display_Combo,

    [Display(Name = nameof(ResManager.DisplayComboExName), Description = nameof(ResManager.DisplayRGBExDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.AnnunciatorExEridan, 2)]
    Display_Combo_Ex,

    /// <summary>
    /// Value 148 at Annunciator position 13; Display_RGB_Ex below it has value 149.
    /// </summary>
    [Display(Name = nameof(ResManager.DisplayRGBName), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 13)]
    Display_RGB,

    [Display(Name = nameof(ResManager.DisplayRGBExName), Description = nameof(ResManager.DisplayRGBExDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.AnnunciatorExEridan, 3)]
    Display_RGB_Ex,

    /// <summary>
    /// DisplayScript1 to DisplayScript10 take values 150 to 159 and positions 14 to 23. Position
    /// equals value minus 136 here. Each has its own numbered name resource over the shared
    /// DisplayRGBDescription.
    /// </summary>
    [Display(Name = nameof(ResManager.DisplayScript1Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 14)]
    DisplayScript1,

    [Display(Name = nameof(ResManager.DisplayScript2Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 15)]
    DisplayScript2,

    [Display(Name = nameof(ResManager.DisplayScript3Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 16)]
    DisplayScript3,

    [Display(Name = nameof(ResManager.DisplayScript4Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 17)]
    DisplayScript4,

    [Display(Name = nameof(ResManager.DisplayScript5Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 18)]
    DisplayScript5,

    [Display(Name = nameof(ResManager.DisplayScript6Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 19)]
    DisplayScript6,

    [Display(Name = nameof(ResManager.DisplayScript7Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 20)]
    DisplayScript7,

    [Display(Name = nameof(ResManager.DisplayScript8Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 21)]
    DisplayScript8,

    [Display(Name = nameof(ResManager.DisplayScript9Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 22)]
    DisplayScript9,

    [Display(Name = nameof(ResManager.DisplayScript10Name), Description = nameof(ResManager.DisplayRGBDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 23)]
    DisplayScript10,

    /// <summary>
    /// Values 160 to 163 show the BC07S text pair. From UoAsoOut (164) on, the rest of the group
    /// goes back to BC07Name and BC07Description.
    /// </summary>
    [Display(Name = nameof(ResManager.BC07SName), Description = nameof(ResManager.BC07SDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 24)]
    UoAso,

    [Display(Name = nameof(ResManager.BC07SName), Description = nameof(ResManager.BC07SDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 25)]
    UoRasoExit,

    [Display(Name = nameof(ResManager.BC07SName), Description = nameof(ResManager.BC07SDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 26)]
    UoRasoEvakEntry,

    [Display(Name = nameof(ResManager.BC07SName), Description = nameof(ResManager.BC07SDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 27)]
    UoRasoDor,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 28)]
    UoAsoOut,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 29)]
    UoRasoVihod,

    /// <summary>
    /// UoRasoEvakExit_1 to _9 take values 166 to 174 and positions 30 to 38, the last of the
    /// Annunciator group. The suffix equals the value minus 165.
    /// </summary>
    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 30)]
    UoRasoEvakExit_1,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 31)]
    UoRasoEvakExit_2,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 32)]
    UoRasoEvakExit_3,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 33)]
    UoRasoEvakExit_4,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 34)]
    UoRasoEvakExit_5,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 35)]
    UoRasoEvakExit_6,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 36)]
    UoRasoEvakExit_7,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 37)]
    UoRasoEvakExit_8,

    [Display(Name = nameof(ResManager.BC07Name), Description = nameof(ResManager.BC07Description), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.Annunciator, 38)]
    UoRasoEvakExit_9,

    /// <summary>
    /// Value 175 at PowerSupply position 1. The group runs to Ups at 190, and position equals value
    /// minus 174.
    /// </summary>
    [Display(Name = nameof(ResManager.PSName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 1)]
    PowerSupply,

    /// <summary>
    /// PowerSupply315_12V_10A and PowerSupply315_12V_4A (176 and 177) show the same PSName text as
    /// PowerSupply, so the ratings appear only in the member names.
    /// </summary>
    [Display(Name = nameof(ResManager.PSName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 2)]
    PowerSupply315_12V_10A,

    [Display(Name = nameof(ResManager.PSName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 3)]
    PowerSupply315_12V_4A,

    [Display(Name = nameof(ResManager.PSName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 4)]
    WireBarrierController,

    /// <summary>
    /// Value 179 in PowerSupply, distinct from Unknow (6) in the Panel group. It shows the generic
    /// PSName and PSDescription text, not the UnknownTypeState name.
    /// </summary>
    [Display(Name = nameof(ResManager.PSName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 5)]
    Unknown,

    /// <summary>
    /// The three Stabilized kinds and BackupPowerSupply24V6A (180 to 183) each have a different
    /// name resource over the shared PSDescription.
    /// </summary>
    [Display(Name = nameof(ResManager.PS_220Name), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 6)]
    StabilizedPowerSupply12V2A,

    [Display(Name = nameof(ResManager.PS_AKBName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 7)]
    StabilizedPowerSupply12V4A,

    [Display(Name = nameof(ResManager.PS_OutName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 8)]
    StabilizedPowerSupply24V4A,

    [Display(Name = nameof(ResManager.PS_GeneralName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 9)]
    BackupPowerSupply24V6A,

    /// <summary>
    /// PSCaseOpeningButton and ExitRtD03WithRele (184 and 185) share the PSCaseOpening description.
    /// ExitRtD03WithRele takes the AMR1Name name while staying in PowerSupply.
    /// </summary>
    [Display(Name = nameof(ResManager.PS_VzlomName), Description = nameof(ResManager.PSCaseOpening), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 10)]
    PSCaseOpeningButton,

    [Display(Name = nameof(ResManager.AMR1Name), Description = nameof(ResManager.PSCaseOpening), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 11)]
    ExitRtD03WithRele,

    /// <summary>
    /// ControlUnit through ExpansionModule (186 to 189) share PS12Name and PSDescription.
    /// </summary>
    [Display(Name = nameof(ResManager.PS12Name), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 12)]
    ControlUnit,

    [Display(Name = nameof(ResManager.PS12Name), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 13)]
    Ku25,

    [Display(Name = nameof(ResManager.PS12Name), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 14)]
    ModuleRelaySupport,

    [Display(Name = nameof(ResManager.PS12Name), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 15)]
    ExpansionModule,

    /// <summary>
    /// Value 190, the last PowerSupply kind at position 16, back to the PSName text used by
    /// PowerSupply itself.
    /// </summary>
    [Display(Name = nameof(ResManager.PSName), Description = nameof(ResManager.PSDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.PowerSupply, 16)]
    Ups,

    /// <summary>
    /// Value 191 at VoltageModule position 1. The six kinds down to IpcGeneral all show
    /// VoltageModule and AMPCDescription, and position equals value minus 190.
    /// </summary>
    [Display(Name = nameof(ResManager.VoltageModule), Description = nameof(ResManager.AMPCDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.VoltageModule, 1)]
    AMPCUnion,

    [Display(Name = nameof(ResManager.VoltageModule), Description = nameof(ResManager.AMPCDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.VoltageModule, 2)]
    AirMonitoringPanelController,

    [Display(Name = nameof(ResManager.VoltageModule), Description = nameof(ResManager.AMPCDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.VoltageModule, 3)]
    AirMonitoringPanelExtendController,

    [Display(Name = nameof(ResManager.VoltageModule), Description = nameof(ResManager.AMPCDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.VoltageModule, 4)]
    Ampc,

    [Display(Name = nameof(ResManager.VoltageModule), Description = nameof(ResManager.AMPCDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.VoltageModule, 5)]
    AmpcGeneral,

    /// <summary>
    /// Value 196 and the last member, written without a trailing comma. A kind appended below it
    /// needs a comma added here and would take value 197.
    /// </summary>
    [Display(Name = nameof(ResManager.VoltageModule), Description = nameof(ResManager.AMPCDescription), ResourceType = typeof(ResManager))]
    [DeviceGroup(EDeviceGroup.VoltageModule, 6)]
    IpcGeneral
}
