/*
 * Describes the extended combo display to the rest of the program as constants behind IDeviceInfo,
 * with no fields or state behind the getters. Apart from UnknownDeviceTypes and SubType, every
 * property returns the same value as in Display_Combo, so a change to shared behaviour has to be
 * made in both classes. Callers may read the properties in any order. A list property returns a
 * newly built list on each read.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Common.Autogenerate
{
    public sealed class Display_Combo_Ex : IDeviceInfo
    {
        public int MinSerialNumber => 14900000;
        public string ViewMinSerialNumber => "14900000";
        public int MaxSerialNumber => 14999999;
        public string ViewMaxSerialNumber => "14999999";
        public bool HasChildrenDevice => true;
        /// <summary>
        /// HasChildrenDevice is true with a cap of 3 children; Display_RGB raises this cap to 10.
        /// </summary>
        public int MaxChildrenDevice => 3;
        public EDeviceMode Mode => EDeviceMode.None;
        public int MinCountNoAddressDevice => 0;
        public int MaxCountNoAddressDevice => 0;
        public string TypeString => null;
        public string SensorType => null;
        public string SvgSourse => "TabloSvg";
        /// <summary>
        /// NullMask keeps the 149 prefix that every serial in the range shares and puts X in place
        /// of the remaining five digits.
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
        public List<EDeviceType> DeviceTypes => new() { EDeviceType.Display_Combo, EDeviceType.Display_Combo_Ex };
        /// <summary>
        /// This list holds four types, the two combo types plus Display_Ex and Display, whereas
        /// Display_Combo lists only the two combo types.
        /// </summary>
        public List<EDeviceType> UnknownDeviceTypes => new() { EDeviceType.Display_Combo, EDeviceType.Display_Combo_Ex, EDeviceType.Display_Ex, EDeviceType.Display };
        /// <summary>
        /// ExDeviceType names this class's own type, so the Ex class maps to itself, and
        /// Display_Combo maps to it as well.
        /// </summary>
        public EDeviceType ExDeviceType => EDeviceType.Display_Combo_Ex;
        public bool IsNeedCheckNoAddressDevice => false;
        public int MinTempFire => 0;
        public int MaxTempFire => 0;
        public int TempFireDefault => 0;
        public bool EditNoBadNet => false;
        public byte SubType => 3;
        public bool IsChildrenPanel => false;
        public bool NeedsDeviceType => true;
        public bool IsSerialNumberEditable => false;
        public bool IsChildrenReadOnly => false;
        public decimal ConsumptionValue => 2.0M;
        public bool EditOnPowerOff => false;
        public bool EditPreDust => false;
        public bool NeedsPowerOnAndActiveModeValidation => false;
        /// <summary>
        /// The collection expression also builds a fresh List on each read; it holds None, Fire2
        /// and Bad, and DefaultAlarm None is among them.
        /// </summary>
        public List<EAlarm> AlarmResponseModes => [EAlarm.None, EAlarm.Fire2, EAlarm.Bad];
    }
}
