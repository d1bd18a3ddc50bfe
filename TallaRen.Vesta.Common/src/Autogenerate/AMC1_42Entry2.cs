/*
 * Describes the second Entry-mode device kind with the 159 prefix as a stateless set of
 * IDeviceInfo constants. It matches AMC1_42Entry1 in every setting except three: the serial value
 * is 1, NullMask ends in 1, and the device type is AMC1_42Entry2. Like that kind it has no
 * children, one to ten non-addressed devices, addresses up to 255 and zero consumption, and its
 * exit signal is locked.
 */
namespace TallaRen.Vesta.Common.Autogenerate
{
    using System.Collections.Generic;
    using TallaRen.Vesta.Common.Enums;
    using TallaRen.Vesta.Common.Interfaces;

    public sealed class AMC1_42Entry2 : IDeviceInfo
    {
        /// <summary>
        /// Both numeric bounds are 1, matching the trailing 1 of NullMask, while the View strings
        /// keep 15900000.
        /// </summary>
        public int MinSerialNumber => 1;
        
        public string ViewMinSerialNumber => "15900000";
        
        public int MaxSerialNumber => 1;
        
        public string ViewMaxSerialNumber => "15900000";
        
        public bool HasChildrenDevice => false;
        
        public int MaxChildrenDevice => 0;
        
        public EDeviceMode Mode => EDeviceMode.Entry;
        
        /// <summary>
        /// Allows between one and ten non-addressed devices, the same as Entry1.
        /// </summary>
        public int MinCountNoAddressDevice => 1;
        
        public int MaxCountNoAddressDevice => 10;
        
        public string TypeString => "am42in";
        
        public string SensorType => null;
        
        public string SvgSourse => "ModuleEntrySvg";
        
        /// <summary>
        /// Eight plain digits with no X allowed.
        /// </summary>
        public string Mask => "[0-9]{8}";
        
        /// <summary>
        /// The trailing 1 is what sets this pattern apart from Entry1's trailing 0.
        /// </summary>
        public string NullMask => "159XXXX1";
 
        public bool EnabledState => true;
        
        public bool EditEntrySignal => true;
         
        public EEntryTypeSignal DefaultEntryTypeSignal => EEntryTypeSignal.AutoOffStop;
        
        public bool EditTypeEntry => true;
        
        public ETypeEntry DefaultTypeEntry => ETypeEntry.Technological;
        
        /// <summary>
        /// The exit signal is fixed, and the exit keyboard and exit access-key flags below are both
        /// false.
        /// </summary>
        public bool EditExitSignal => false;
        
        public EExitTypeSignal DefaultExitTypeSignal => EExitTypeSignal.OnStart;
        
        public bool EditDeviceActive => true;
        
        public bool DefaultDeviceActive => false;
        
        /// <summary>
        /// Break and short states are shown, as for Entry1.
        /// </summary>
        public bool VisibleDeviceBreak  => true;
        
        public bool VisibleDeviceShort  => true;
        
        public bool EditDeviceAlarm => true;
        
        public EAlarm DefaultAlarm => EAlarm.None;
        
        public bool DefaultNoFailureIfOff => false;

        public bool VisibleNoFailureIfOn => false;
        
        public bool DefaultNoFailureIfOn => false;
        
        public bool DefaultEnableAlarmAfterBad => false;
        
        /// <summary>
        /// Every ray asks for a check. Dragging is allowed into A and C, not into B.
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
        
        /// <summary>
        /// Addresses range up to 255.
        /// </summary>
        public int MaxAddress => 255;
        
        public bool BlockedRay => true;
 
        /// <summary>
        /// Each list holds only AMC1_42Entry2 and is built again on every read.
        /// </summary>
        public List<EDeviceType> DeviceTypes => new List<EDeviceType>() { EDeviceType.AMC1_42Entry2 };

        public List<EDeviceType> UnknownDeviceTypes => new List<EDeviceType>() { EDeviceType.AMC1_42Entry2 };

        public EDeviceType ExDeviceType => EDeviceType.AMC1_42Entry2;
        
        public bool IsNeedCheckNoAddressDevice => false;
        
        public int MinTempFire => 0;
        
        public int MaxTempFire => 0;
        
        public int TempFireDefault => 0;
        
        public bool EditNoBadNet => false;
        
        public byte SubType => 0;
        
        public bool IsChildrenPanel => false;
        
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
        /// Only None and Bad are offered, without Fire2.
        /// </summary>
        public List<EAlarm> AlarmResponseModes => new List<EAlarm>
        {
            EAlarm.None,
            EAlarm.Bad
        };
    }
}
