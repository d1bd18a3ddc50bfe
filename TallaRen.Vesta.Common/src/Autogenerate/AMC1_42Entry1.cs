/*
 * Describes an Entry-mode device kind that shares the 159 serial prefix with AMC1_42. It has no
 * state: every property returns a constant, and each list property builds a new list on every
 * read. It has no children, one to ten non-addressed devices, addresses up to 255 and zero
 * consumption. Its entry signal, entry type, active state and alarm can be edited, while its exit
 * signal cannot.
 */
namespace TallaRen.Vesta.Common.Autogenerate
{
    using System.Collections.Generic;
    using TallaRen.Vesta.Common.Enums;
    using TallaRen.Vesta.Common.Interfaces;

    public sealed class AMC1_42Entry1 : IDeviceInfo
    {
        /// <summary>
        /// Both numeric bounds are 0, yet the View strings still show 15900000. The 0 matches the
        /// last character of NullMask, and AMC1_42Entry2 uses 1 in both places instead.
        /// </summary>
        public int MinSerialNumber => 0;
        
        public string ViewMinSerialNumber => "15900000";
        
        public int MaxSerialNumber => 0;
        
        public string ViewMaxSerialNumber => "15900000";
        
        public bool HasChildrenDevice => false;
        
        public int MaxChildrenDevice => 0;
        
        public EDeviceMode Mode => EDeviceMode.Entry;
        
        /// <summary>
        /// Allows between one and ten non-addressed devices, where the parent module allows zero.
        /// </summary>
        public int MinCountNoAddressDevice => 1;
        
        public int MaxCountNoAddressDevice => 10;
        
        public string TypeString => "am42in";
        
        public string SensorType => null;
        
        public string SvgSourse => "ModuleEntrySvg";
        
        /// <summary>
        /// Eight plain digits. Unlike AMC1_42, the last character cannot be X.
        /// </summary>
        public string Mask => "[0-9]{8}";
        
        /// <summary>
        /// Keeps the 159 prefix with four X places and a fixed trailing 0, which sets this kind
        /// apart from Entry2's trailing 1.
        /// </summary>
        public string NullMask => "159XXXX0";
 
        public bool EnabledState => true;
        
        public bool EditEntrySignal => true;
         
        public EEntryTypeSignal DefaultEntryTypeSignal => EEntryTypeSignal.AutoOffStop;
        
        public bool EditTypeEntry => true;
        
        public ETypeEntry DefaultTypeEntry => ETypeEntry.Technological;
        
        /// <summary>
        /// The exit signal cannot be edited, and the exit keyboard and exit access-key flags below
        /// are both false.
        /// </summary>
        public bool EditExitSignal => false;
        
        public EExitTypeSignal DefaultExitTypeSignal => EExitTypeSignal.OnStart;
        
        public bool EditDeviceActive => true;
        
        public bool DefaultDeviceActive => false;
        
        /// <summary>
        /// Break and short states are shown for this kind but hidden for the parent module.
        /// </summary>
        public bool VisibleDeviceBreak => true;
        
        public bool VisibleDeviceShort => true;
        
        public bool EditDeviceAlarm => true;
        
        public EAlarm DefaultAlarm => EAlarm.None;
        
        public bool DefaultNoFailureIfOff => false;

        public bool VisibleNoFailureIfOn => false;
        
        public bool DefaultNoFailureIfOn => false;
        
        public bool DefaultEnableAlarmAfterBad => false;
        
        /// <summary>
        /// All three rays ask for a check. Dragging is allowed into A and C but not into B.
        /// </summary>
        public bool IsNeedCheckDeviceInRayA => true;

        public bool DragDeviceInRayA => true;
        
        public bool IsNeedCheckDeviceInRayB => true;

        public bool DragDeviceInRayB => false;

        public bool IsNeedCheckDeviceInRayC => true;

        public bool DragDeviceInRayC => true;
        
        public bool DropDeviceInGeneralGroup => true;
        
        public bool EntryKeyboardDevice => true;
        
        public bool EntryAccessKeyDevice => true;
        
        public bool ExitKeyboardDevice => false;
        
        public bool ExitAccessKeyDevice => false;
        
        public bool PowerKeyboardDevice => false;
        
        public bool FailureKeyboardDevice => true;
        
        public List<EExitMode> ExitModes => new List<EExitMode>();
        
        public int MaxAddress => 255;
        
        public bool BlockedRay => true;
        
        /// <summary>
        /// Each list holds only AMC1_42Entry1 and is built again on every read.
        /// </summary>
        public List<EDeviceType> DeviceTypes => new List<EDeviceType>() { EDeviceType.AMC1_42Entry1 };
        
        public List<EDeviceType> UnknownDeviceTypes => new List<EDeviceType>() { EDeviceType.AMC1_42Entry1 };

        public EDeviceType ExDeviceType => EDeviceType.AMC1_42Entry1;
        
        public bool IsNeedCheckNoAddressDevice => false;
        
        public int MinTempFire => 0;
        
        public int MaxTempFire => 0;
        
        public int TempFireDefault => 0;
        
        public bool EditNoBadNet => false;
        
        public byte SubType => 0;
        
        public bool IsChildrenPanel => false;
        
        /// <summary>
        /// False here, where AMC1_42 reports true.
        /// </summary>
        public bool NeedsDeviceType => false;
        
        public bool IsSerialNumberEditable => false;
        
        public bool IsChildrenReadOnly => false;
        
        /// <summary>
        /// Zero with scale 1, which is 0.0.
        /// </summary>
        public decimal ConsumptionValue => new decimal(0, 0, 0, false, 1);
        
        public bool EditOnPowerOff => false;
        
        public bool EditPreDust => false;
        
        public bool NeedsPowerOnAndActiveModeValidation => false;

        /// <summary>
        /// Leaves out Fire2, so only None and Bad are offered.
        /// </summary>
        public List<EAlarm> AlarmResponseModes => new List<EAlarm>
        {
            EAlarm.None,
            EAlarm.Bad
        };
    }
}
