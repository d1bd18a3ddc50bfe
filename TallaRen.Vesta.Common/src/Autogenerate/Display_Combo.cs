/*
 * Describes one kind of display device to the rest of the program as a fixed set of constants
 * behind the IDeviceInfo interface. The class has no fields or state, so each property returns the
 * same value on every read and any two instances behave alike. Callers may read its serial range,
 * masks, flags and defaults in any order. The list-valued properties build a new list on each
 * read, so changes a caller makes to one are not seen later.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Common.Autogenerate
{
    public sealed class Display_Combo : IDeviceInfo
    {
        /// <summary>
        /// Accepted serial numbers run from 14900000 to 14999999 inclusive, a block of 100000
        /// values; the View strings repeat these bounds as text and must be changed together with
        /// the integers.
        /// </summary>
        public int MinSerialNumber => 14900000;
        public string ViewMinSerialNumber => "14900000";
        public int MaxSerialNumber => 14999999;
        public string ViewMaxSerialNumber => "14999999";
        public bool HasChildrenDevice => true;
        public int MaxChildrenDevice => 3;
        public EDeviceMode Mode => EDeviceMode.None;
        public int MinCountNoAddressDevice => 0;
        public int MaxCountNoAddressDevice => 0;
        public string TypeString => null;
        public string SensorType => null;
        public string SvgSourse => "TabloSvg";
        /// <summary>
        /// Mask is written in regular-expression syntax and allows exactly eight characters: seven
        /// digits, then a digit or X, so both 14912345 and 1491234X fit it.
        /// </summary>
        public string Mask => "[0-9]{7}[0-9X]";
        public string NullMask => "149XXXXX";
        public bool EnabledState => true;
        public bool EditEntrySignal => false;
        public EEntryTypeSignal DefaultEntryTypeSignal => EEntryTypeSignal.Fire;
        public bool EditTypeEntry => false;
        public ETypeEntry DefaultTypeEntry => ETypeEntry.Firefighter;
        public bool EditExitSignal => true;
        public EExitTypeSignal DefaultExitTypeSignal => EExitTypeSignal.OnStart;
        public bool EditDeviceActive => true;
        public bool DefaultDeviceActive => false;
        public bool VisibleDeviceBreak => false;
        public bool VisibleDeviceShort => false;
        public bool EditDeviceAlarm => false;
        public EAlarm DefaultAlarm => EAlarm.None;
        public bool DefaultNoFailureIfOff => false;
        public bool VisibleNoFailureIfOn => false;
        public bool DefaultNoFailureIfOn => false;
        public bool DefaultEnableAlarmAfterBad => false;
        public bool IsNeedCheckDeviceInRayA => false;
        public bool DragDeviceInRayA => false;
        public bool IsNeedCheckDeviceInRayB => false;
        public bool DragDeviceInRayB => false;
        public bool IsNeedCheckDeviceInRayC => false;
        public bool DragDeviceInRayC => false;
        public bool DropDeviceInGeneralGroup => true;
        public bool EntryKeyboardDevice => false;
        public bool EntryAccessKeyDevice => false;
        public bool ExitKeyboardDevice => true;
        public bool ExitAccessKeyDevice => true;
        public bool PowerKeyboardDevice => false;
        public bool FailureKeyboardDevice => false;
        public List<EExitMode> ExitModes => new();
        public int MaxAddress => 0;
        public bool BlockedRay => true;
        /// <summary>
        /// Both lists name the plain and the Ex combo type, and ExDeviceType below points to the Ex
        /// one; Display_Combo_Ex also adds Display and Display_Ex to its UnknownDeviceTypes, which
        /// this class does not.
        /// </summary>
        public List<EDeviceType> DeviceTypes => new() { EDeviceType.Display_Combo, EDeviceType.Display_Combo_Ex };
        public List<EDeviceType> UnknownDeviceTypes => new() { EDeviceType.Display_Combo, EDeviceType.Display_Combo_Ex };
        public EDeviceType ExDeviceType => EDeviceType.Display_Combo_Ex;
        public bool IsNeedCheckNoAddressDevice => false;
        public int MinTempFire => 0;
        public int MaxTempFire => 0;
        public int TempFireDefault => 0;
        public bool EditNoBadNet => false;
        /// <summary>
        /// SubType is 1 here, while the sibling classes use 0, 2 and 3, so each display class in
        /// this folder has its own value.
        /// </summary>
        public byte SubType => 1;
        public bool IsChildrenPanel => false;
        public bool NeedsDeviceType => true;
        public bool IsSerialNumberEditable => false;
        public bool IsChildrenReadOnly => false;
        public decimal ConsumptionValue => 2.0M;
        public bool EditOnPowerOff => false;
        public bool EditPreDust => false;
        public bool NeedsPowerOnAndActiveModeValidation => false;
        public List<EAlarm> AlarmResponseModes => [EAlarm.None, EAlarm.Fire2, EAlarm.Bad];
    }
}
