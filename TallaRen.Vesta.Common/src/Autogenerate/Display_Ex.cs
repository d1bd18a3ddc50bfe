/*
 * Describes the extended plain display to the rest of the program as constants behind IDeviceInfo,
 * with no fields or state behind the getters. It uses the same serial range, masks, flags and
 * defaults as the two combo classes and differs only in its device-type lists, ExDeviceType and
 * SubType. Callers may read the properties in any order. A list property returns a newly built
 * list on each read.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Common.Autogenerate
{
    public sealed class Display_Ex : IDeviceInfo
    {
        /// <summary>
        /// The serial range 14900000 to 14999999 and both masks are identical to those of the combo
        /// classes, so these properties alone cannot tell the two display families apart.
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
        /// <summary>
        /// ExitModes returns a new empty list on each read, so an item a caller adds is gone the
        /// next time the property is read.
        /// </summary>
        public List<EExitMode> ExitModes => new();
        public int MaxAddress => 0;
        public bool BlockedRay => true;
        /// <summary>
        /// DeviceTypes and UnknownDeviceTypes both hold only Display and Display_Ex, and
        /// ExDeviceType picks Display_Ex from that pair.
        /// </summary>
        public List<EDeviceType> DeviceTypes => new() { EDeviceType.Display, EDeviceType.Display_Ex };
        public List<EDeviceType> UnknownDeviceTypes => new() { EDeviceType.Display, EDeviceType.Display_Ex };
        public EDeviceType ExDeviceType => EDeviceType.Display_Ex;
        public bool IsNeedCheckNoAddressDevice => false;
        public int MinTempFire => 0;
        public int MaxTempFire => 0;
        public int TempFireDefault => 0;
        public bool EditNoBadNet => false;
        /// <summary>
        /// SubType 2 sets this class apart from Display_Combo with 1, Display_Combo_Ex with 3 and
        /// Display_RGB with 0.
        /// </summary>
        public byte SubType => 2;
        public bool IsChildrenPanel => false;
        public bool NeedsDeviceType => true;
        public bool IsSerialNumberEditable => false;
        public bool IsChildrenReadOnly => false;
        /// <summary>
        /// The M suffix makes 2.0 a decimal literal to match the return type; all four display
        /// classes here report the same 2.0.
        /// </summary>
        public decimal ConsumptionValue => 2.0M;
        public bool EditOnPowerOff => false;
        public bool EditPreDust => false;
        public bool NeedsPowerOnAndActiveModeValidation => false;
        public List<EAlarm> AlarmResponseModes => [EAlarm.None, EAlarm.Fire2, EAlarm.Bad];
    }
}
