/*
 * Converts parsed XML configuration records into panel database entities: extinguishing and on/off
 * zones (Group), fire zones (Ray), and entry and exit devices. CreateModule sends an XmlDevice to
 * CreateExit or CreateEntry. Each builds a device through DeviceTypeHelper, sets the address,
 * serial, text and active flags, then calls UpdateExit or UpdateEntry to copy the settings for its
 * type. UpdateModule reuses those same update methods to refresh an existing Device in place.
 * Optional numeric text defaults to 0 when null, while flags are true only when the text is
 * exactly "1".
 */
using System;
using Converter = TallaRen.Vesta.Common.Enums.Converter;
using System.Linq;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.BuilderXML.Model;
using TallaRen.Vesta.Configurator.Helpers;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;

namespace TallaRen.Vesta.Configurator.BuilderXML
{
    static class CreateElements
    {
        /// <summary>
        /// Builds an entry device parented to panel and owned by parentPanel. The serial is a
        /// separate argument because CreateDetector passes a shortened one instead of the XML
        /// value. Address comes from int.Parse(Id), which throws on a null or non-numeric Id.
        /// </summary>
        private static Device CreateEntry(
            DeviceEntry deviceEntry,
            EDeviceType deviceType,
            Device panel,
            Panel parentPanel,
            string serial)
        {
            // The concrete class returned here decides which type-specific branch in UpdateEntry
            // applies.
            var deviceModule = DeviceTypeHelper.CreateDevice(deviceType);

            deviceModule.Parent = panel;
            deviceModule.ParentPanel = parentPanel;
            deviceModule.Address = int.Parse(deviceEntry.Id);
            deviceModule.SerialNumber = serial;
            deviceModule.Type = deviceType;
            deviceModule.CountNoAddressDevice = deviceEntry.CountNoAddressDevice;
            deviceModule.Active = true;
            deviceModule.State = true;

            deviceModule.IsUniqTextForLoading = true;
            deviceModule.TextForLoading = deviceEntry.TextForLoading;

            UpdateEntry(deviceEntry, deviceModule);
            return deviceModule;
        }

        /// <summary>
        /// Returns without changes when the module is not an EntryDevice, so callers may pass any
        /// Device. Mode settings are computed up front, but only the IPF branch uses them.
        /// </summary>
        private static void UpdateEntry(DeviceEntry deviceEntry, Device module)
        {
            if (module is not EntryDevice entry)
                return;

            var (thresholdLevel, isHeating, fireDetectorType, performanceMode) =
                EntryHelper.GetModeSettings(deviceEntry.Mode);

            // Known signal names fall into four categories. Any other or null signal takes the
            // default for the device type. DeviceInfos is indexed directly, so it must hold an
            // entry for module.Type.
            entry.TypeEntry = deviceEntry.Signal switch
            {
                "fire" or "fireIpr" => ETypeEntry.Firefighter,
                "start_delay" or "start_now" => ETypeEntry.Starting,
                "auto_on" or "pause_start" or "door_open" or "auto_off" or "auto_off_stop" or "success_start" => ETypeEntry.Technological,
                "failure" or "failure_stop" or "failure_germ" => ETypeEntry.Defect,
                _ => DeviceInfoHelper.DeviceInfos[module.Type].DefaultTypeEntry
            };

            entry.TypeSignal =
                Converter.EEntryTypeSignalConverter.GetSignalEnum(deviceEntry.Signal, DeviceInfoHelper.DeviceInfos[module.Type].DefaultEntryTypeSignal);

            // A null delay becomes 0, but an empty or non-numeric string still makes int.Parse
            // throw.
            entry.AlarmDelay = int.Parse(deviceEntry.AlarmDelay ?? "0");
            entry.AlarmOffDelay = int.Parse(deviceEntry.AlarmOffDelay ?? "0");
            entry.FailureDelay = int.Parse(deviceEntry.FailureDelay ?? "0");
            entry.FailureOffDelay = int.Parse(deviceEntry.FailureOffDelay ?? "0");
            entry.NoAnswerDelay = int.Parse(deviceEntry.NoAnswerDelay ?? "0");
            entry.EnableAlarmAfterBad = deviceEntry.EnableAlarmAfterBad == "1";
            entry.EnableAutoRearm = deviceEntry.EnableAutoRearm == "1";

            // If both flags are "1", Ok takes priority over Alarm. Short wiring follows the same
            // order below.
            entry.EBreak = deviceEntry.BreakIsOk == "1" ? EBreak.Ok :
                           deviceEntry.BreakIsAlarm == "1" ? EBreak.Alarm : EBreak.None;

            entry.EShort = deviceEntry.ShortIsOk == "1" ? EShort.Ok :
                           deviceEntry.ShortIsAlarm == "1" ? EShort.Alarm : EShort.None;

            // AlarmIsBad takes priority over Fire2IfAlarm when both are set.
            entry.EAlarm = deviceEntry.AlarmIsBad == "1" ? EAlarm.Bad :
                           deviceEntry.Fire2IfAlarm == "1" ? EAlarm.Fire2 : EAlarm.None;
            entry.InvertAlarm = deviceEntry.InvertAlarm == "1";
            entry.EnableResetShl = deviceEntry.EnableResetShl == "1";

            entry.NoBadIfZoneAlarm = deviceEntry.NoBadIfZoneAlarm == "1";
            entry.NoBadToZone = deviceEntry.NoBadToZone == "1";

            switch (entry)
            {
                case IPTDevice ipt:
                    // Null or empty text gives 0. Otherwise the value is doubled and lowered by
                    // 70, so "60" gives 50 and "35" gives 0.
                    ipt.TermFire = string.IsNullOrEmpty(deviceEntry.TermFire)
                        ? 0
                        : int.Parse(deviceEntry.TermFire ?? "0") * 2 - 70;

                    // Both "0" and "255" switch the rise alarm off; any other value, including
                    // null, switches it on.
                    ipt.RiseFire = deviceEntry.RiseFire is "0" or "255"
                        ? ERiseFire.Off
                        : ERiseFire.On;
                    // The mapping is inverted: "1" gives No, and anything else, including null,
                    // gives Yes.
                    ipt.NoBadNet = deviceEntry.NoBadNet == "1" ? ENoBadNet.No : ENoBadNet.Yes;
                    break;
                case IPFDevice ipf:
                    ipf.ThresholdLevel = thresholdLevel;
                    ipf.IsHeating = isHeating;
                    ipf.FireDetectorType = fireDetectorType;
                    ipf.PerformanceMode = performanceMode;
                    break;
                case IPDDevice ipd:
                    ipd.SmokeDay = Converter.ESmokeDayConverter.GetStateEnum(deviceEntry.SmokeDay);
                    ipd.PreDust = Converter.EPreDustConverter.GetStateEnum(deviceEntry.PreDust);
                    ipd.NoBadNet = deviceEntry.NoBadNet == "1" ? ENoBadNet.No : ENoBadNet.Yes;
                    break;
                case IPDLDevice ipdl:
                    ipdl.Sensitivity = Converter.ESensitivityConverter.GetStateEnum(deviceEntry.Sensitivity);
                    ipdl.PreDust = Converter.EPreDustConverter.GetStateEnum(deviceEntry.PreDust);
                    // Only "1" selects slow compensation; null or any other text selects Fast.
                    ipdl.SlowComp = deviceEntry.SlowComp == "1" ? ESlowComp.Slow : ESlowComp.Fast;
                    break;
            }
        }

        /// <summary>
        /// Builds an exit device the same way as CreateEntry, except that the serial always comes
        /// straight from the XML record. UpdateExit then fills in the output-specific settings.
        /// </summary>
        [NotNull]
        private static Device CreateExit(
            [NotNull] DeviceExit deviceExit,
            EDeviceType deviceType,
            Device parent,
            Panel panel)
        {
            var deviceModule = DeviceTypeHelper.CreateDevice(deviceType);

            deviceModule.Parent = parent;
            deviceModule.ParentPanel = panel;
            deviceModule.Address = int.Parse(deviceExit.Id);
            deviceModule.SerialNumber = deviceExit.Serial;
            deviceModule.Type = deviceType;
            deviceModule.CountNoAddressDevice = deviceExit.CountNoAddressDevice;

            deviceModule.Active = true;
            deviceModule.State = true;

            deviceModule.IsUniqTextForLoading = true;
            deviceModule.TextForLoading = deviceExit.TextForLoading;

            UpdateExit(deviceExit, deviceModule);
            return deviceModule;
        }

        /// <summary>
        /// Returns without changes for modules that are not an ExitDevice. NetCheckMode is decoded
        /// first because the failure flags and the AMK fields depend on it.
        /// </summary>
        private static void UpdateExit(DeviceExit deviceExit, Device module)
        {
            if (module is not ExitDevice exit)
                return;

            // Holds NetCheckMode as an 8-bit mask, with bit i stored at index i.
            var failureMode = new bool[8];

            // Non-numeric text throws a FormatException; null counts as 0.
            var currentConvert = Convert.ToInt32(deviceExit.NetCheckMode ?? "0");
            var degree = failureMode.Length - 1;
            // Tests powers of two from 128 down to 1, subtracting each one that fits. For example,
            // "5" skips 128 through 8, sets index 2 (leaving 1), skips 2, then sets index 0.
            while (currentConvert != 0)
            {
                var value = (int) Math.Pow(2, degree);
                if (currentConvert >= value)
                {
                    currentConvert -= value;
                    failureMode[degree] = true;
                }

                // Ends the loop after bit 0 even if a remainder is left, such as for a negative
                // input that no power can reduce. This guarantees the loop finishes.
                if (degree == 0)
                    break;
                degree--;
            }

            // The OnMode settings are used only by the siren branch below.
            var mode = ExitHelper.GetModeSettings(deviceExit.OnMode);
            // The signal depends on both the Signal and Zone text, with a fallback default for
            // each device type.
            exit.Signal = Converter.EExitTypeSignalConverter.GetSignalEnum(deviceExit.Signal, deviceExit.Zone,
                DeviceInfoHelper.DeviceInfos[module.Type].DefaultExitTypeSignal);

            exit.ActiveTime = int.Parse(deviceExit.ActiveTime ?? "0");

            exit.StartStage = int.Parse(deviceExit.StartStage ?? "0");

            exit.NoAnswerDelay = int.Parse(deviceExit.NoAnswerDelay ?? "0");
            exit.FailureDelay = int.Parse(deviceExit.FailureDelay ?? "0");
            exit.FailureOffDelay = int.Parse(deviceExit.FailureOffDelay ?? "0");

            // These three fields are tri-state. "1" gives true; otherwise they are false only when
            // no NetCheckMode bit is set, and null when any bit is set. For example, with
            // NetCheckMode "0" and the flag absent the result is false, but with NetCheckMode "2"
            // it is null.
            exit.NoFailureIfOff =
                deviceExit.NoFailureIfOff == "1" ? true : failureMode.All(_ => !_) ? false : null;
            exit.NoFailureIfOn =
                deviceExit.NoFailureIfOn == "1" ? true : failureMode.All(_ => !_) ? false : null;
            exit.NoFailureIfZoneAlarm =
                deviceExit.NoFailureIfZoneAlarm == "1" ? true : failureMode.All(_ => !_) ? false : null;


            exit.NoBadToZone = deviceExit.NoBadToZone == "1";
            exit.AutoOffIfBad = deviceExit.AutoOffIfBad == "1";
            exit.PassiveMode = Converter.EExitModeConverter.GetSignalEnum(deviceExit.Passive);
            exit.ActiveMode = Converter.EExitModeConverter.GetSignalEnum(deviceExit.Active);

            exit.PowerOn = Converter.EPowerConverter.GetPowerEnum(deviceExit.OnPowerOn);
            exit.PowerOff = Converter.EPowerConverter.GetPowerEnum(deviceExit.OnPowerOff);


            // For AMK, bits 0 to 3 map in order. The upper bits map in swapped pairs: bit 5 to
            // Mode1Off, bit 4 to Mode2Off, bit 7 to Mode1On and bit 6 to Mode2On.
            switch (exit)
            {
                case AMKDevice amk:
                    amk.NetCheckModeOff = failureMode[0];
                    amk.NetCheckModeOn = failureMode[1];
                    amk.NetCheckModeButtonOff = failureMode[2];
                    amk.NetCheckModeButtonOn = failureMode[3];
                    amk.NetCheckMode1Off = failureMode[5];
                    amk.NetCheckMode2Off = failureMode[4];
                    amk.NetCheckMode1On = failureMode[7];
                    amk.NetCheckMode2On = failureMode[6];
                    break;
                case SirenDevice siren:
                    siren.Tonality = mode.Tonality;
                    siren.LightMode = mode.LightMode;
                    break;
            }
        }

        /// <summary>
        /// Maps an APT record to a Group. ResumeStartOnDoor "0" forces None whatever
        /// ResumeStartRestart holds. Otherwise, including when it is null, "1" resets counting and
        /// any other value continues counting.
        /// </summary>
        [NotNull]
        internal static Group CreateGroup(
            [NotNull] APT apt,
            Panel rootDevice)
        {
            // Type codes: 0 maps to a start zone, 1 to a trimmed start zone, and any other value to
            // a notification zone.
            var zone = new Group
            {
                Address = int.Parse(apt.Id),
                Name = apt.Name,
                Type = apt.Type switch
                {
                    0 => EZoneExitType.APT,
                    1 => EZoneExitType.Trimmed,
                    _ => EZoneExitType.Notification
                },
                ParentPanel = rootDevice,
                Blocked = apt.Blocked == "1" ? EStateBlocked.On : EStateBlocked.Off,
                IsSoundZone = apt.IsSoundZone == "1",
                StartDelay = int.Parse(apt.StartDelay ?? "0"),
                StartDelay2 = int.Parse(apt.StartDelay2 ?? "0"),
                StartDelay3 = int.Parse(apt.StartDelay3 ?? "0"),
                StartStepTime = int.Parse(apt.StartStepTime ?? "0"),
                StartStepCount = int.Parse(apt.StartStepCount ?? "0"),
                StartSuccessTime = int.Parse(apt.StartSuccessTime ?? "0"),
                AutoOnInit = apt.AutoOnInit == "1" ? EAutoOnInit.On : EAutoOnInit.Off,
                SkipStartMsg = apt.SkipStartMsg == "1",
                StopIfStartReserve = apt.StopIfStartReserve == "1",
                StartReserveIfSuccessOff = apt.StartReserveIfSuccessOff == "1",
                RestoreAutoOnDoor = apt.RestoreAutoOnDoor == "1",
                FailureIfReserveFailure = apt.FailureIfReserveFailure == "1",
                FailureIfAuxFailure = apt.FailureIfAuxFailure == "1",
                ResumeStartRestart = apt.ResumeStartOnDoor == "0"
                    ? EResumeStartRestart.None
                    : apt.ResumeStartRestart == "1"
                        ? EResumeStartRestart.ResetCounting
                        : EResumeStartRestart.ContinueCounting,
            };

            return zone;
        }

        /// <summary>
        /// Address comes from int.Parse(Id), which throws on a null or non-numeric Id. Tactic and
        /// StateWhileReask are mapped through their converters.
        /// </summary>
        [NotNull]
        internal static Ray CreateRay(ZKPS zkps, Panel rootDevice)
        {
            // Every ray built from ZKPS is a fire zone; a missing ReaskTime counts as 0.
            var ray = new Ray
            {
                Address = int.Parse(zkps.Id),
                ERayType = ERayType.Zone,
                ParentPanel = rootDevice,
                Name = zkps.Name,
                Blocked = zkps.Blocked == "1" ? EStateBlocked.On : EStateBlocked.Off,
                ReaskTime = int.Parse(zkps.ReaskTime ?? "0"),
                Algorithm = Converter.EAlgorithmConverter.GetStateEnum(zkps.Tactic),
                Reask = Converter.EStateWhileReaskConverter.GetStateEnum(zkps.StateWhileReask)
            };
            return ray;
        }

        /// <summary>
        /// StopIfNoStart has no XML field of its own: InitOn "1" gives No, and anything else gives
        /// Yes. IgnoreReset is true only for the exact text "0", so a missing value gives false.
        /// </summary>
        [NotNull]
        internal static Group CreateZoneOff(
            [NotNull] ONOFF onoff,
            Panel rootDevice)
        {
            // On/off zones share the Group entity with extinguishing zones and are told apart by
            // Type = ON_OFF.
            var zone = new Group
            {
                Address = int.Parse(onoff.Id),
                Name = onoff.Name,
                Type = EZoneExitType.ON_OFF,
                ParentPanel = rootDevice,
                Blocked = onoff.Blocked == "1" ? EStateBlocked.On : EStateBlocked.Off,
                StartDelay = int.Parse(onoff.StartDelay ?? "0"),
                StopDelay = int.Parse(onoff.StopDelay ?? "0"),
                InitOn = onoff.InitOn == "1" ? EInitOn.On : EInitOn.Off,
                StopIfNoStart = onoff.InitOn == "1" ? EStopIfNoStart.No : EStopIfNoStart.Yes,
                IgnoreReset = onoff.IgnoreReset == "0"
            };
            return zone;
        }

        /// <summary>
        /// Passes panel as both the parent and the owning panel, so these modules sit directly
        /// under the panel. The entry serial is used unchanged. Any XmlDevice that is neither an
        /// exit nor an entry throws ArgumentOutOfRangeException.
        /// </summary>
        [NotNull]
        internal static Device CreateModule(XmlDevice device, Panel panel, EDeviceType deviceType)
        {
            return device switch
            {
                DeviceExit exit => CreateExit(exit, deviceType, panel, panel),
                DeviceEntry entry => CreateEntry(entry, deviceType, panel, panel, entry.Serial),
                _ => throw new ArgumentOutOfRangeException(nameof(device), device, null)
            };
        }

        /// <summary>
        /// Refreshes an existing module: it reactivates the module, resets the address and text,
        /// then reapplies the type-specific settings. Serial, Type, parents and
        /// CountNoAddressDevice stay unchanged. An XmlDevice of another kind only gets these common
        /// fields.
        /// </summary>
        internal static void UpdateModule([NotNull] Device module, [NotNull] XmlDevice device)
        {
            module.Active = true;
            module.State = true;
            module.Address = int.Parse(device.Id);
            module.TextForLoading = device.TextForLoading;

            switch (device)
            {
                case DeviceExit exit:
                    UpdateExit(exit, module);
                    break;
                case DeviceEntry entry:
                    UpdateEntry(entry, module);
                    break;
            }
        }

        /// <summary>
        /// The detector is parented to module, while ParentPanel stays the panel. Its serial keeps
        /// only the last two decimal digits of the XML serial, so "12345" becomes "45" and "7"
        /// stays "7" with no leading zero.
        /// </summary>
        [NotNull]
        internal static Device CreateDetector(
            DeviceEntry device,
            Panel panel,
            Device module,
            EDeviceType deviceType)
        {
            return CreateEntry(
                device,
                deviceType,
                module,
                panel,
                $"{int.Parse(device.Serial) % 100}"
            );
        }
    }
}
