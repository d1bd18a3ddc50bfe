/*
 * Describes the RGB display to the rest of the program as constants behind IDeviceInfo, with no
 * fields or state behind the getters. It follows the same pattern as the other display classes
 * here, with its own serial range, null mask, child limit, device types and SubType. Callers may
 * read the properties in any order. A list property returns a newly built list on each read.
 */
using System.Collections.Generic;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Common.Autogenerate
{
    public sealed class Display_RGB : IDeviceInfo
    {
        /// <summary>
        /// Accepted serial numbers run from 15500000 to 15599999 inclusive, a block of 100000
        /// values that does not overlap the 149 range of the other display classes; the View
        /// strings must follow any change to the integers.
        /// </summary>
        public int MinSerialNumber => 15500000;
        public string ViewMinSerialNumber => "15500000";
        public int MaxSerialNumber => 15599999;
        public string ViewMaxSerialNumber => "15599999";
        public bool HasChildrenDevice => true;
        /// <summary>
        /// MaxChildrenDevice is 10 here, against 3 in the other display classes.
        /// </summary>
        public int MaxChildrenDevice => 10;
        public EDeviceMode Mode => EDeviceMode.None;
        public int MinCountNoAddressDevice => 0;
        public int MaxCountNoAddressDevice => 0;
        public string TypeString => null;
        public string SensorType => null;
        public string SvgSourse => "TabloSvg";
        public string Mask => "[0-9]{7}[0-9X]";
        /// <summary>
        /// NullMask keeps the 155 prefix of this serial range and puts X in place of the remaining
        /// five digits.
        /// </summary>
        public string NullMask => "155XXXXX";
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
        /// Both lists hold only the RGB type and its Ex counterpart, and ExDeviceType points to
        /// Display_RGB_Ex.
        /// </summary>
        public List<EDeviceType> DeviceTypes => new() { EDeviceType.Display_RGB, EDeviceType.Display_RGB_Ex };
        public List<EDeviceType> UnknownDeviceTypes => new() { EDeviceType.Display_RGB, EDeviceType.Display_RGB_Ex };
        public EDeviceType ExDeviceType => EDeviceType.Display_RGB_Ex;
        public bool IsNeedCheckNoAddressDevice => false;
        public int MinTempFire => 0;
        public int MaxTempFire => 0;
        public int TempFireDefault => 0;
        public bool EditNoBadNet => false;
        /// <summary>
        /// SubType 0 is the only value among the four display classes that the others do not use.
        /// </summary>
        public byte SubType => 0;
        public bool IsChildrenPanel => false;
        public bool NeedsDeviceType => true;
        public bool IsSerialNumberEditable => false;
        public bool IsChildrenReadOnly => false;
        public decimal ConsumptionValue => 2.0M;
        public bool EditOnPowerOff => false;
        public bool EditPreDust => false;
        public bool NeedsPowerOnAndActiveModeValidation => false;
        /// <summary>
        /// AlarmResponseModes lists None, Fire2 and Bad, and the collection expression builds a new
        /// List each time it is read.
        /// </summary>
        public List<EAlarm> AlarmResponseModes => [EAlarm.None, EAlarm.Fire2, EAlarm.Bad];
    }
}
