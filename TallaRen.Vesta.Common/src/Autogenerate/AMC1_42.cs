/*
 * Describes one fixed device kind through IDeviceInfo, with no state: every member is an
 * expression-bodied property that returns a constant, so any instance answers the same. The values
 * describe a parent module that can hold up to six child devices, within the serial range 15900000
 * to 15999999. They also give its entry, exit and alarm defaults, which settings may be edited,
 * and which rays it may be dragged into.
 */
namespace TallaRen.Vesta.Common.Autogenerate
{
    using System.Collections.Generic;
    using TallaRen.Vesta.Common.Enums;
    using TallaRen.Vesta.Common.Interfaces;

    public sealed class AMC1_42 : IDeviceInfo
    {
        /// <summary>
        /// Each numeric bound has a View string beside it with the same digits, so a change to one
        /// must be made to the other as well.
        /// </summary>
        public int MinSerialNumber => 15900000;
        
        public string ViewMinSerialNumber => "15900000";
        
        public int MaxSerialNumber => 15999999;
        
        public string ViewMaxSerialNumber => "15999999";
        
        public bool HasChildrenDevice => true;
        
        /// <summary>
        /// The cap of six child devices goes with HasChildrenDevice above being true.
        /// </summary>
        public int MaxChildrenDevice => 6;
        
        public EDeviceMode Mode => EDeviceMode.None;
        
        public int MinCountNoAddressDevice => 0;
        
        public int MaxCountNoAddressDevice => 0;
        
        public string TypeString => null;
        
        public string SensorType => null;
        
        public string SvgSourse => "ModuleSvg";
        
        /// <summary>
        /// The regex matches eight characters: seven digits, then a digit or the letter X. It has
        /// no anchors, so a longer input could still contain a match.
        /// </summary>
        public string Mask => "[0-9]{7}[0-9X]";
        
        /// <summary>
        /// Uses the same 159 prefix as the serial range, followed by five X places.
        /// </summary>
        public string NullMask => "159XXXXX";
 
        public bool EnabledState => true;
        
        public bool EditEntrySignal => true;
         
        public EEntryTypeSignal DefaultEntryTypeSignal => EEntryTypeSignal.AutoOffStop;
        
        public bool EditTypeEntry => true;
        
        public ETypeEntry DefaultTypeEntry => ETypeEntry.Technological;
        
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
        
        /// <summary>
        /// Ray A is the only ray that allows dragging, and none of the three rays asks for a check.
        /// </summary>
        public bool IsNeedCheckDeviceInRayA => false;

        public bool DragDeviceInRayA => true;
        
        public bool IsNeedCheckDeviceInRayB => false;

        public bool DragDeviceInRayB => false;

        public bool IsNeedCheckDeviceInRayC => false;

        public bool DragDeviceInRayC => false;
        
        public bool DropDeviceInGeneralGroup => true;
        
        public bool EntryKeyboardDevice => true;
        
        public bool EntryAccessKeyDevice => true;
        
        public bool ExitKeyboardDevice => true;

        public bool ExitAccessKeyDevice => true;
        
        public bool PowerKeyboardDevice => false;
        
        public bool FailureKeyboardDevice => true;
        
        /// <summary>
        /// Each read builds a new empty list, so a caller may change the result without affecting
        /// later reads.
        /// </summary>
        public List<EExitMode> ExitModes => new List<EExitMode>();
        
        /// <summary>
        /// Zero here, where both entry kinds report 255.
        /// </summary>
        public int MaxAddress => 0;
        
        public bool BlockedRay => true;
        
        /// <summary>
        /// Both type lists hold only AMC1_42 and are built again on every read, like ExitModes.
        /// </summary>
        public List<EDeviceType> DeviceTypes => new List<EDeviceType>() {EDeviceType.AMC1_42};
        
        public List<EDeviceType> UnknownDeviceTypes => new List<EDeviceType>() {EDeviceType.AMC1_42};

        public EDeviceType ExDeviceType => EDeviceType.AMC1_42;
        
        public bool IsNeedCheckNoAddressDevice => false;
        
        public int MinTempFire => 0;
        
        public int MaxTempFire => 0;
        
        public int TempFireDefault => 0;
        
        public bool EditNoBadNet => false;
        
        public byte SubType => 0;
        
        public bool IsChildrenPanel => false;
        
        public bool NeedsDeviceType => true;
        
        public bool IsSerialNumberEditable => false;
        
        public bool IsChildrenReadOnly => false;
        
        /// <summary>
        /// The decimal(lo, mid, hi, negative, scale) constructor gives 70 divided by 10^1, so the
        /// value is 7.0.
        /// </summary>
        public decimal ConsumptionValue => new decimal(70, 0, 0, false, 1);
        
        public bool EditOnPowerOff => true;
        
        public bool EditPreDust => false;
        
        public bool NeedsPowerOnAndActiveModeValidation => false;

        /// <summary>
        /// The offered alarm modes are None, Fire2 and Bad. The entry kinds leave out Fire2.
        /// </summary>
        public List<EAlarm> AlarmResponseModes => new List<EAlarm>()
        {
            EAlarm.None,
            EAlarm.Fire2,
            EAlarm.Bad
        };
    }
}
