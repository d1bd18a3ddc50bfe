/*
 * Builds a PanelConfig, the XML model of one panel, from the configurator's database entities.
 * BuildPanelConfig fills the header fields and AuxDate and adds the root devices. It then adds the
 * panel's selected input and output devices and the ZKPS, APT and ONOFF zones. Last it wires local
 * tactics, access keys, global flag tactics and links into the entries already added. The helpers
 * share state only through the PanelConfig passed along, and later steps find devices and zones by
 * Id, the address as text, so the order of steps in BuildPanelConfig matters.
 */
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Builder;

internal static class BuilderPanelConfig
{
    /// <summary>
    /// Assembles the whole panel config. The rootDevices become XmlPanel entries, manager supplies
    /// the logical elements used to resolve device zones, and globalTactics holds Flag and Link
    /// tactics that are filtered per step by this panel's address.
    /// </summary>
    internal static PanelConfig BuildPanelConfig(Panel panel, uint format, List<Device> rootDevices, ObservableCollection<Tactic> globalTactics, IRepositoryManager manager)
    {
        var deviceInfo = DeviceTypeHelper.DeviceInfos[panel.Type];

        // The four digits of the configuration password are packed two per byte, high nibble
        // first, as ImportXML reads them back. Each character must be a digit, or
        // Convert.ToInt32 throws.
        var pass = new[] { 0, 0 };
        // Worked example for "1234": '1' at i=0 gives 1<<4=16 and '2' at i=1 adds 2, so pass[0]=18
        // (0x12). In the same way pass[1]=0x34. An empty or null password leaves both bytes 0.
        if (!string.IsNullOrEmpty(panel.Setting.PasswordConfig))
            panel.Setting.PasswordConfig.ForEach((x, i) => pass[i / 2] |= Convert.ToInt32($"{x}") << (i % 2 == 0 ? 4 : 0));

        // Flags are written as the strings "1" and "0". DataVersion is the number of whole days
        // from PanelConfig.StartDate to panel.DataVersion, and the int cast truncates toward zero,
        // so 10.9 days gives "10".
        var panelConfig = new PanelConfig
        {
            Format = format.ToString(),
            Serial = panel.SerialNumber,
            Type = deviceInfo.TypeString ?? string.Empty,
            PanelId = panel.Address.ToString(),
            CheckConnectRs1 = panel.CheckConnectRs1 ? "1" : "0",
            CheckConnectRs2 = panel.CheckConnectRs2 ? "1" : "0",
            CheckLoopRs = panel.CheckLoopRs ? "1" : "0",
            Password2 = EPasswordConverter.GetPasswordsString(panel.Password2),
            Password3 = EPasswordConverter.GetPasswordsString(panel.Password3), 
            DataVersion = ((int)(panel.DataVersion - PanelConfig.StartDate).TotalDays).ToString(),
            CheckPower = panel.CheckPower ? "1" : "0",
            CheckLoopDev = panel.CheckLoopDev ? "1" : "0",
            CheckLeakage = panel.CheckLeakage ? "1" : "0",
            KeepBadMsg = panel.KeepBadMsg == EKeepMsg.Yes ? "1" : "0",
            NoSound = panel.NoSound ? "1" : "0",
            KeepAttentionMsg = panel.KeepAttentionMsg == EKeepMsg.Yes ? "1" : "0"
        };
        

        // AuxDate slots 1020, 1022 and 1023 hold the panel subtype and the packed password.
        // Per-device subtypes go into the slots given by CalcAuxDataIndex.
        panelConfig.AuxDate[1020] = panel.DeviceType.SubType;
        panelConfig.AuxDate[1022] = (byte)pass[0];
        panelConfig.AuxDate[1023] = (byte)pass[1];

        // Each root device becomes an XmlPanel. ShowMsg is "1" when some device in
        // panel.ShowMsgDevices has the same address.
        rootDevices.ForEach(item =>
        {
            panelConfig.Panels.Add(new XmlPanel(item.Address, item.SerialNumber, item.DeviceType.Mode, item.TextForLoading)
            {
                ShowMsg = panel.ShowMsgDevices.Any(i => item.Address == i.Address) ? "1" : "0"
            });
        });

        // Starts from the panel and the devices that Expand reaches through Children, then keeps
        // only those that pass the checks below. The panel itself is kept only if its own parent
        // passes the parent test, because int.TryParse on a null serial returns false.
        var devices = new List<Device>
        {
            panel
        }
        .Expand(item => item.Children)
        .Where(item =>
        {
            // A serial that is not an integer drops the device. BuildDeviceEntry relies on this
            // when it calls int.Parse on detector serials.
            if (!int.TryParse(item.SerialNumber, out _))
                return false;

            // The parent must be a fake device type or have a numeric serial. A device with no
            // parent fails both tests and is dropped.
            if ((item.Parent != null && DeviceTypeHelper.IsFakeDevice(item.Parent.Type)) || int.TryParse(item.Parent?.SerialNumber, out _))
            {
                // Among qualifying devices, those with an address and marked Active are kept or
                // dropped by their State flag. All others are dropped.
                if (item.Address != null && item.Active)
                {
                    return item.State;
                }
            }
            return false;
        })
            .ToList();

        // Only logical elements tied to a ray, a group, or a group branch are used when
        // devices look up their zones.
        var zones = manager.AllLogicalElements.Where(item => item.Ray != null || item.Group != null || item.GroupDevice != EGroupDevice.None);
        
        // Entries are added before exits, and both before any zone is built, because BuildZKPS
        // appends ray addresses to exit entries it finds in Devices.
        devices.Where(item =>
        {
            // The input modes, those the XML import reads back as entries.
            var mode = item.DeviceType.Mode;
            if (mode == EDeviceMode.Detector
            || mode == EDeviceMode.Entry
            || mode == EDeviceMode.EntryExit
            || mode == EDeviceMode.PowerSupply)
            {
                return true;
            }
            return false;

        })
            .ForEach(item => panelConfig.Devices.Add(BuildDeviceEntry(item, zones, panelConfig)));

        // Only the Exit mode goes to DeviceExit. Devices in other modes that are not input modes
        // get no entry at all.
        devices.Where(item => item.DeviceType.Mode == EDeviceMode.Exit)
            .ForEach(item => panelConfig.Devices.Add(BuildDeviceExit(item, zones, panelConfig)));

        // ZKPS zones must be in Zones before BuildParition and the tactic steps run, since those
        // only update zones they find there by Id.
        panel.Rays.Where(item => item.ERayType == ERayType.Zone)                                                   
            .ForEach(item => panelConfig.Zones.Add(BuildZKPS(item, panelConfig)));

        // A partition adds no zone of its own. BuildParition rewrites the ZKPS entries of its
        // child rays.
        panel.Rays.Where(item => item.ERayType == ERayType.Partition)                                                   
            .ForEach(item => BuildParition(item, panelConfig));

        // General groups are not exported as zones. Non-general groups become APT or ONOFF zones
        // by their Type.
        panel.Groups.Where(item => item.IsGeneralGroup == false && item.Type == EZoneExitType.APT)
            .ForEach(item => panelConfig.Zones.Add(BuildAPT(item)));

        panel.Groups.Where(item => item.IsGeneralGroup == false && item.Type == EZoneExitType.ON_OFF)
            .ForEach(item => panelConfig.Zones.Add(BuildONOFF(item)));

        // Local tactics only edit zones added above: Firefighter tactics fill ZKPS.ZoneIfAlarm and
        // Technological ones fill ONOFF start and stop lists.
        panel.Tactics.ForEach(item => BuildTactic(item, panelConfig));

        // AddIButtons is an extension on LineRootConfig, applied here to panelConfig to add the
        // panel's access keys.
        panelConfig.AddIButtons(panel);

        // num is the tactic's index among the Flag tactics only, and AddFlg turns it into a bit.
        // The first Flag tactic sets bit value 1 and the third sets 4.
        globalTactics.Where(item => item.GlobalTactic == EGlobalTactic.Flag)
            .ForEach((item, num) => BuildGlobalTactic(item, num, panelConfig));

        // Link tactics add XmlLink records for outputs on this panel.
        globalTactics.Where(item => item.GlobalTactic == EGlobalTactic.Link)
            .ForEach(item => BuildLinks(item, panelConfig));

        return panelConfig;
    }
    
    /// <summary>
    /// Builds the XML entry for an input-mode device and records its subtype in AuxDate.
    /// logicalElements is the filtered zone set from BuildPanelConfig. A device logical element
    /// counts only if its ParentGuid matches an element of that set.
    /// </summary>
    private static DeviceEntry BuildDeviceEntry(Device device, IEnumerable<LogicalElement>? logicalElements, PanelConfig panelConfig)
    {
        var deviceInfo = DeviceTypeHelper.DeviceInfos[device.Type];
        // Zone is a space-separated list of ray addresses, plus addresses of groups whose entry
        // branch holds the device. Union drops duplicates, so a zone that is reached twice
        // is listed once. General groups are left out: the import puts a device with no zone into
        // its general group.
        var zone = string.Join(" ", device.LogicalElements.Where(item => logicalElements?.FirstOrDefault(it => item.ParentGuid == it.ElementGuid)?.Ray != null)
                                                                            .Select(item => item.Parent.Ray?.Address)
                                   .Union(device.LogicalElements.Where(item =>
                                    {
                                        var logicalElement = logicalElements?.FirstOrDefault(it => item.ParentGuid == it.ElementGuid);

                                        return logicalElement is not null &&
                                                   logicalElement.GroupDevice == EGroupDevice.Entry &&
                                                   logicalElement.Parent?.Group?.IsGeneralGroup != true;
                                    })
                                           .Select(item => item.Parent.Parent.Group?.Address)));

        // For a device under a drag-type parent, the zone list is replaced by the parent's own ray
        // and entry-group addresses. These are read from the parent's logical elements directly,
        // not through logicalElements.
        if(DeviceTypeHelper.IsDragDeviceAndChildren(device.Parent.Type))
        {
            var zoneParent = device.Parent.LogicalElements.Where(item => item.Parent.Ray != null)
                                                             .Select(item => item.Parent.Ray?.Address)
                                                             .ToList();

            var zoneParentGroup = device.Parent.LogicalElements.Where(item => item.Parent.GroupDevice == EGroupDevice.Entry && item.Parent.Parent.Group?.IsGeneralGroup != true)
                                                               .Select(item => item.Parent.Parent.Group?.Address)
                                                               .ToList();

            zone = string.Join(" ", zoneParent.Union(zoneParentGroup));
        }
        
        // Values read from EntryDevice fall back to "0" or false when the device is not an
        // EntryDevice. A detector's Serial is the sum of its own and its parent's serials: 12 and
        // 3000 give "3012". TermFire is "0" when null or 0, else (TermFire+70)/2 with integer
        // division: 54 gives "62". SmokeDay and SmokeNight are both taken from SmokeDay.
        var deviceEntry = new DeviceEntry
        {
            Id = device.Address.ToString(),
            Serial = device.Type != EDeviceType.Detector
                ? device.SerialNumber
                : (int.Parse(device.SerialNumber) + int.Parse(device.Parent.SerialNumber)).ToString(),
            DeviceType = device.Type,
            Type = deviceInfo.TypeString,
            Signal = EEntryTypeSignalConverter.GetSignalString((device as EntryDevice)?.TypeSignal),
            TextForLoading = device.TextForLoading,
            Zone = zone,

            AlarmDelay = (device as EntryDevice)?.AlarmDelay.ToString() ?? "0",
            AlarmOffDelay = (device as EntryDevice)?.AlarmOffDelay.ToString() ?? "0",
            FailureDelay = (device as EntryDevice)?.FailureDelay.ToString() ?? "0",
            FailureOffDelay = (device as EntryDevice)?.FailureOffDelay.ToString() ?? "0",
            NoAnswerDelay = (device as EntryDevice)?.NoAnswerDelay.ToString() ?? "0",

            EnableAlarmAfterBad = (device as EntryDevice)?.EnableAlarmAfterBad ?? false ? "1" : "0",
            EnableAutoRearm = (device as EntryDevice)?.EnableAutoRearm ?? false ? "1" : "0",

            BreakIsOk = (device as EntryDevice)?.EBreak == EBreak.Ok ? "1" : "0",
            BreakIsAlarm = (device as EntryDevice)?.EBreak == EBreak.Alarm ? "1" : "0",
            ShortIsOk = (device as EntryDevice)?.EShort == EShort.Ok ? "1" : "0",
            ShortIsAlarm = (device as EntryDevice)?.EShort == EShort.Alarm ? "1" : "0",
            AlarmIsBad = (device as EntryDevice)?.EAlarm == EAlarm.Bad ? "1" : "0",
            Fire2IfAlarm = (device as EntryDevice)?.EAlarm == EAlarm.Fire2 ? "1" : "0",
            InvertAlarm = (device as EntryDevice)?.InvertAlarm ?? false ? "1" : "0",

            AttenIsAlarm = "0",
            AttenIsBad = "0",
            AttenIsOk = "0",

            EnableResetShl = (device as EntryDevice)?.EnableResetShl ?? false ? "1" : "0",
            NoBadIfZoneAlarm = (device as EntryDevice)?.NoBadIfZoneAlarm ?? false ? "1" : "0",
            NoBadToZone = (device as EntryDevice)?.NoBadToZone ?? false ? "1" : "0",

            LeoType = deviceInfo.SensorType,
            TermFire = (device as IPTDevice)?.TermFire is null or 0 ? "0" : $"{(((IPTDevice)device).TermFire + 70) / 2}",
            RiseFire = (device as IPTDevice)?.RiseFire == ERiseFire.On ? "5" : "0",
            Mode = ((device is IPFDevice ipf) ? EntryHelper.CalcMode(ipf) : "0"),
            CountNoAddressDevice = device.CountNoAddressDevice,
            SmokeDay = ESmokeDayConverter.GetStateString((device as IPDDevice)?.SmokeDay), 
            SmokeNight = ESmokeDayConverter.GetStateString((device as IPDDevice)?.SmokeDay),
            PreDust = EPreDustConverter.GetStateString((device as IPDDevice)?.PreDust),
            PreSmokeDay = "40",
            PreSmokeNight = "40",
            NoBadNet = (device as NitaDetector)?.NoBadNet == ENoBadNet.Yes ? "0" : "1",
            Sensitivity = (device as IPDLDevice)?.Sensitivity == ESensitivity.Max ? "3" : "0",
            SlowComp = (device as IPDLDevice)?.SlowComp == ESlowComp.Slow ? "1" : "0"
        };
        // Devices with no address or address 0 write nothing to AuxDate. Otherwise the slot from
        // CalcAuxDataIndex gets the parent's subtype when the parent has no address or address 0,
        // and the device's own subtype when it does.
        if (device.Address != null && device.Address != 0)
        {
            panelConfig.AuxDate[DeviceHelper.CalcAuxDataIndex(device.Address.Value)] = device.Parent.Address == null || device.Parent.Address == 0
                ? device.Parent.DeviceType.SubType
                : device.DeviceType.SubType;
        }

        return deviceEntry;
    }

    /// <summary>
    /// Builds the XML entry for an exit device. Zone joins the device's own ExitsRays addresses
    /// with the addresses of non-general groups whose Exit branch holds the device. Union lists a
    /// repeated address once.
    /// </summary>
    private static DeviceExit BuildDeviceExit(Device device, IEnumerable<LogicalElement>? logicalElements, PanelConfig panelConfig)
    {
        var deviceInfo = DeviceTypeHelper.DeviceInfos[device.Type];
        var zone = string.Join(
            " ",
            device.ExitsRays.Select(item => item.Address).Union(
                    device.LogicalElements.Where(item =>
                    {
                        var logicalElement = logicalElements?.FirstOrDefault(it => item.ParentGuid == it.ElementGuid);

                        return logicalElement is not null &&
                                   logicalElement.GroupDevice == EGroupDevice.Exit &&
                                   logicalElement.Parent?.Group?.IsGeneralGroup != true;
                    })
                                           .Select(item => item.Parent.Parent.Group?.Address)));

        // Unlike entries, fields read from ExitDevice have no fallback and stay null for other
        // devices, while the flag fields give "0". NetCheckMode packs the AMKDevice bool list into
        // a bitmask with index i worth 2^i: [true,false,true] gives "5". Non-AMK devices give "0".
        var deviceExit = new DeviceExit
        {
            Id = device.Address.ToString(),
            Serial = device.SerialNumber,
            DeviceType = device.Type,
            Type = deviceInfo.TypeString,
            Signal = EExitTypeSignalConverter.GetSignalString((device as ExitDevice)?.Signal),
            TextForLoading = device.TextForLoading,
            Zone = zone,

            ActiveTime = (device as ExitDevice)?.ActiveTime.ToString(),
            StartStage = (device as ExitDevice)?.StartStage.ToString(),
            NoAnswerDelay = (device as ExitDevice)?.NoAnswerDelay.ToString(),
            FailureDelay = (device as ExitDevice)?.FailureDelay.ToString(),
            FailureOffDelay = (device as ExitDevice)?.FailureOffDelay.ToString(),
            NoFailureIfOff = (device as ExitDevice)?.NoFailureIfOff == true ? "1" : "0",
            NoFailureIfOn = (device as ExitDevice)?.NoFailureIfOn == true ? "1" : "0",
            NoFailureIfZoneAlarm = (device as ExitDevice)?.NoFailureIfZoneAlarm == true ? "1" : "0",
            NoBadToZone = (device as ExitDevice)?.NoBadToZone ?? false ? "1" : "0",
            AutoOffIfBad = (device as ExitDevice)?.AutoOffIfBad ?? false ? "1" : "0",
            Passive = EExitModeConverter.GetSignalString((device as ExitDevice)?.PassiveMode),
            Active = EExitModeConverter.GetSignalString((device as ExitDevice)?.ActiveMode),
            OnPowerOn = EPowerConverter.GetPowerString((device as ExitDevice)?.PowerOn),
            OnPowerOff = EPowerConverter.GetPowerString((device as ExitDevice)?.PowerOff),

            NetCheckMode = Enumerable.Range(0, (device as AMKDevice)?.NetCheckMode.Count ?? 0).Sum(item => ((AMKDevice)device).NetCheckMode[item] ? (int)Math.Pow(2, item) : 0).ToString(),
            OnMode = ((device is SirenDevice sd) ? ExitHelper.CalcMode(sd) : "0"),
            CountNoAddressDevice = device.CountNoAddressDevice
        };

        // An exit with no address or address 0 is returned without touching AuxDate. The rule for
        // the slot value is the same as in BuildDeviceEntry.
        if (device.Address is null or 0)
            return deviceExit;

        panelConfig.AuxDate[DeviceHelper.CalcAuxDataIndex(device.Address.Value)] = device.Parent.Address == null || device.Parent.Address == 0
                ? device.Parent.DeviceType.SubType
                : device.DeviceType.SubType;

        return deviceExit;
    }

    private static ZKPS BuildZKPS(Ray ray, PanelConfig panelConfig)
    {
        // Appends this ray's address to the Zone of every exit device linked to it, unless the
        // exit already lists it from its own rays. Devices are matched by Id, which is the address
        // as text. A device that is not in Devices is skipped.
        ray.ExitsDevices.ForEach(item =>
        {
            var exitDevice = panelConfig.Devices.FirstOrDefault(it => it.Id == item.Address.ToString());

            if (exitDevice != null && exitDevice.Zone?.Split(' ').Contains(ray.Address.ToString()) != true)
            {
                exitDevice.Zone = !string.IsNullOrEmpty(exitDevice.Zone) ? $"{exitDevice.Zone} {ray.Address}" : ray.Address.ToString();
            }
        });

        // NextZoneInRoom "0" and both flag masks 0 are starting values. BuildParition may set the
        // next zone, and BuildGlobalTacticInput ORs in flag bits by adding powers of two.
        return new ZKPS
        {
            Id = ray.Address.ToString(),
            Name = ray.Name,
            Blocked = ray.Blocked == EStateBlocked.On ? "1" : "0",
            Tactic = EAlgorithmConverter.GetStateString(ray.Algorithm),
            StateWhileReask = EStateWhileReaskConverter.GetStateString(ray.Reask),
            ReaskTime = ray.ReaskTime.ToString(),
            NextZoneInRoom = "0",
            FlgIfAlarm = 0,
            FlgIfAtten = 0
        };
    }

    /// <summary>
    /// ZoneIfStart and ReserveZone keep at most the first four group addresses: additional groups 1
    /// to 5 give "1 2 3 4". ResumeStartOnDoor is "1" for any ResumeStartRestart other than None,
    /// and ResumeStartRestart is "1" only for ResetCounting. The three flag fields start at 0 for
    /// BuildGlobalTactic to fill.
    /// </summary>
    private static APT BuildAPT(Group group)
        => new APT
        {
            Id = group.Address.ToString(),
            Name = group.Name,
            Blocked = group.Blocked == EStateBlocked.On ? "1" : "0",
            StartFromFlg = 0,
            FlgIfStart = 0,
            BlockStartFlg = 0,
            StartStepTime = group.StartStepTime.ToString(),
            StartDelay = group.StartDelay.ToString(),
            StartDelay2 = group.StartDelay2.ToString(),
            StartDelay3 = group.StartDelay3.ToString(),
            StartStepCount = group.StartStepCount.ToString(),
            StartSuccessTime = group.StartSuccessTime.ToString(),
            AutoOnInit = group.AutoOnInit == EAutoOnInit.On ? "1" : "0",
            IsSoundZone = group.GroupType == EGroupType.Sound ? "1" : "0",
            IsSmokeZone = "0",
            SkipStartMsg = group.SkipStartMsg ? "1" : "0",
            StopIfStartReserve = group.StopIfStartReserve ? "1" : "0",
            StartReserveIfSuccessOff = group.StartReserveIfSuccessOff ? "1" : "0",
            RestoreAutoOnDoor = group.RestoreAutoOnDoor ? "1" : "0",
            FailureIfReserveFailure = group.FailureIfReserveFailure ? "1" : "0",
            FailureIfAuxFailure = group.FailureIfAuxFailure ? "1" : "0",
            ZoneIfStart = string.Join(" ", group.AdditionalGroups.Select(item => item.Address).Take(4)),
            ReserveZone = string.Join(" ", group.ReservGroups.Select(item => item.Address).Take(4)),
            ResumeStartOnDoor = group.ResumeStartRestart == EResumeStartRestart.None ? "0" : "1",
            ResumeStartRestart = group.ResumeStartRestart == EResumeStartRestart.ResetCounting ? "1" : "0"
        };

    /// <summary>
    /// IgnoreReset is written as "1" when group.IgnoreReset is false and "0" when it is true.
    /// StopIfNoStart is "1" only for EStopIfNoStart.No. StartFromZone and StopFromZone are not set
    /// here; BuildTactic fills them later.
    /// </summary>
    private static ONOFF BuildONOFF(Group group)
        => new ONOFF
        {
            Id = group.Address.ToString(),
            Name = group.Name,
            Blocked = group.Blocked == EStateBlocked.On ? "1" : "0",
            StartFromFlg = 0,
            StopFromFlg = 0,
            FlgIfStart = 0,
            StartDelay = group.StartDelay.ToString(),
            StopDelay = group.StopDelay.ToString(),
            InitOn = group.InitOn == EInitOn.On ? "1" : "0",
            StopIfNoStart = group.StopIfNoStart == EStopIfNoStart.No ? "1" : "0",
            IgnoreReset = group.IgnoreReset ? "0" : "1"
        };

    /// <summary>
    /// Tactic types other than Firefighter and Technological add nothing to the config.
    /// </summary>
    private static void BuildTactic(Tactic tactic, PanelConfig panelConfig)
    {
        switch (tactic.Type)
        {
            // For fire-fighting tactics, each input zone gets the addresses of the tactic's output
            // groups. A partition input expands to each of its child rays.
            case ETacticType.Firefighter:
                tactic.TacticElements.Where(item => item.Type == ETypeTacticElement.LineIf)
                    .ForEach(input =>
                    {
                        if (input.LogicalElement.Ray.ERayType == ERayType.Partition)
                        {
                            input.LogicalElement.Children.Where(item => item.Ray != null).ToList()
                                .ForEach(item => BuildTacticInput(tactic, item, panelConfig));
                        }
                        else
                            BuildTacticInput(tactic, input.LogicalElement, panelConfig);
                    });
                break;
            // For technological tactics, every output ONOFF zone is started by the tactic's input
            // zones and stopped by its stop-line zones. A group address is used first, then the ray
            // address as a fallback. Outputs that are not ONOFF zones are ignored.
            case ETacticType.Technological:
                tactic.TacticElements.Where(item => item.Type == ETypeTacticElement.LineThen)
                    .ForEach(output =>
                    {
                        // The output is matched by its group's address. The as cast yields null
                        // when no zone has that Id or when the zone is an APT or ZKPS, and the
                        // output is then skipped.
                        var zone = panelConfig.Zones.Find(it => it.Id == output.LogicalElement.Group.Address.ToString()) as ONOFF;

                        if (zone == null)
                            return;

                        // StartFromZone and StopFromZone are assigned, not appended. A later
                        // Technological tactic with the same output zone replaces these lists.
                        // Inputs whose LogicalElement is null are skipped.
                        zone.StartFromZone = string.Join(" ",
                                    tactic.TacticElements
                                    .Where(item => item.Type == ETypeTacticElement.LineIf)
                                    .Where(item => item.LogicalElement != null)
                                    .Select(item => item.LogicalElement.Group?.Address ?? item.LogicalElement.Ray.Address));

                        zone.StopFromZone = string.Join(" ", tactic.TacticElements
                            .Where(item => item.Type == ETypeTacticElement.LineStop)
                            .Where(item => item.LogicalElement != null)
                            .Select(item => item.LogicalElement.Group?.Address ?? item.LogicalElement.Ray.Address));
                    });
                break;
        }
    }

    /// <summary>
    /// Sets ZoneIfAlarm of the ray's ZKPS zone to the group addresses of the tactic's LineThen
    /// outputs. Nothing happens if no ZKPS has the ray's address. The list is assigned, so a later
    /// tactic on the same ray replaces it.
    /// </summary>
    private static void BuildTacticInput(Tactic tactic, LogicalElement logicalElement, PanelConfig panelConfig)
    {
        if(panelConfig.Zones.Find(it => it.Id == logicalElement.Ray.Address.ToString()) is ZKPS zone)
        {
            zone.ZoneIfAlarm = string.Join(" ",
                    tactic.TacticElements
                        .Where(item => item.Type == ETypeTacticElement.LineThen)
                        .Where(item => item.LogicalElement != null)
                        .Select(item => item.LogicalElement.Group.Address));
        }
    }

    /// <summary>
    /// Links the partition's child rays into a ring sorted by address and copies the partition's
    /// settings onto each. For rays 3, 5 and 8, zone 3 points to 5, zone 5 to 8, and zone 8 back to
    /// 3. A single child ray points to itself.
    /// </summary>
    private static void BuildParition(Ray ray, PanelConfig panelConfig)
    {
        var rays = ray.LogicalElement.Children.Where(i => i.Ray != null)
            .OrderBy(i => i.Ray.Address)
            .ToList();

        rays.ForEach((element, num) =>
        {
            // Child rays with no ZKPS in Zones are skipped. They still count as positions in the
            // ring, so a neighbour may point to an address that has no zone.
            var zone = panelConfig.Zones.FirstOrDefault(i => i.Id == element.Ray.Address.ToString()) as ZKPS;

            if (zone == null)
                return;

            // The last ray in sorted order wraps to rays[0], which closes the ring.
            zone.NextZoneInRoom = num == rays.Count - 1
            ? rays[0].Ray.Address.ToString()
            : rays[num + 1].Ray.Address.ToString();

            // These overwrite the values that BuildZKPS took from the child ray, so a ray inside a
            // partition follows the partition's blocking, algorithm and re-ask settings.
            zone.Blocked = ray.Blocked == EStateBlocked.On ? "1" : "0";
            zone.Tactic = EAlgorithmConverter.GetStateString(ray.Algorithm);
            zone.StateWhileReask = EStateWhileReaskConverter.GetStateString(ray.Reask);
            zone.ReaskTime = ray.ReaskTime.ToString();
        });
    }
    /// <summary>
    /// Sets bit 2^num in the zones that a global Flag tactic touches on this panel. Ray inputs set
    /// ZKPS.FlgIfAlarm. Group inputs set FlgIfStart. Outputs set StartFromFlg. Stop elements set
    /// APT.BlockStartFlg or ONOFF.StopFromFlg. Elements on other panels are skipped.
    /// </summary>
    private static void BuildGlobalTactic(Tactic tactic, int num, PanelConfig panelConfig)
    {
        tactic.TacticElements.Where(item => item.Type == ETypeTacticElement.LineIf)
            .ForEach(input =>
            {
                // Ray inputs go through BuildGlobalTacticInput, which checks the panel itself. A
                // partition input is expanded to its child rays.
                if (input.LogicalElement.Ray != null)
                {
                    if (input.LogicalElement.Ray.ERayType == ERayType.Partition)
                    {
                        input.LogicalElement.Children.Where(i => i.Ray != null).ToList()
                            .ForEach(i => BuildGlobalTacticInput(num, i, panelConfig));
                    }
                    else
                        BuildGlobalTacticInput(num, input.LogicalElement, panelConfig);

                }
                else if (input.LogicalElement.Group != null)
                {
                    // PanelId holds the panel address as text from BuildPanelConfig, so int.Parse
                    // turns it back into a number for the comparison.
                    if (input.LogicalElement.Group.ParentPanel.Address != int.Parse(panelConfig.PanelId))
                        return;

                    var zone = panelConfig.Zones.FirstOrDefault(item => item.Id == input.LogicalElement.Group.Address.ToString());

                    // An input group raises its start flag bit. Zones that are neither APT nor
                    // ONOFF, or that are missing, are left alone.
                    if (zone is APT apt)
                        apt.FlgIfStart += AddFlg(num);

                    else if (zone is ONOFF onoff)
                        onoff.FlgIfStart += AddFlg(num);
                }
            });

        // Outputs of a global Flag tactic mark their APT or ONOFF zone as started by this tactic's
        // flag bit.
        tactic.TacticElements.Where(item => item.Type == ETypeTacticElement.LineThen)
            .ForEach(output =>
            {
                if (output.LogicalElement.Group.ParentPanel.Address != int.Parse(panelConfig.PanelId))
                    return;

                var zone = panelConfig.Zones.FirstOrDefault(item => item.Id == output.LogicalElement.Group.Address.ToString());

                if (zone is APT apt)
                    apt.StartFromFlg += AddFlg(num);

                else if (zone is ONOFF onoff)
                    onoff.StartFromFlg += AddFlg(num);
            });

        // Stop elements map to different fields by zone kind: BlockStartFlg for APT and
        // StopFromFlg for ONOFF.
        tactic.TacticElements.Where(item => item.Type == ETypeTacticElement.LineStop)
            .ForEach(block =>
            {
                if (block.LogicalElement.Group.ParentPanel.Address != int.Parse(panelConfig.PanelId))
                    return;

                var zone = panelConfig.Zones.FirstOrDefault(item => item.Id == block.LogicalElement.Group.Address.ToString());

                if (zone is APT apt)
                    apt.BlockStartFlg += AddFlg(num);

                else if (zone is ONOFF onoff)
                    onoff.StopFromFlg += AddFlg(num);
            });
    }

    /// <summary>
    /// Creates an XmlLink for every pair of a LineIf input and a LineThen output whose address
    /// begins with this panel's Id. The output AddressString is split on '.': the first part must
    /// equal PanelId and the last part becomes LocalZone. For example, "2.15" on panel "2" gives
    /// LocalZone "15".
    /// </summary>
    private static void BuildLinks(Tactic tactic, PanelConfig panelConfig)
    {
        tactic.TacticElements.Where(item => item.Type == ETypeTacticElement.LineThen &&
                                            item.LogicalElement.AddressString.Split('.').First() == panelConfig.PanelId)
                                .ForEach(element =>
                                {
                                    var localZone = element.LogicalElement.AddressString.Split('.').Last();

                                    tactic.TacticElements.Where(item => item.Type == ETypeTacticElement.LineIf).ForEach(it =>
                                    {
                                        // A partition input is linked through each of its child
                                        // rays.
                                        if(it.LogicalElement.Ray?.ERayType == ERayType.Partition)
                                        {
                                            it.LogicalElement.Children.Where(i => i.Ray != null).ToList()
                                                .ForEach(i => AddLink(i, localZone, panelConfig));
                                        }
                                        else
                                            AddLink(it.LogicalElement, localZone, panelConfig);
                                    });
                                });
    }

    /// <summary>
    /// ExtZone is the input's full AddressString, which keeps its panel part, while LocalZone holds
    /// only the zone part of the output.
    /// </summary>
    private static void AddLink(IAddress element, string localZone, PanelConfig panelConfig)
    {
        panelConfig.Links.Add(new XmlLink
        {
            ExtZone = element.AddressString,
            LocalZone = localZone
        });
    }

    /// <summary>
    /// Sets the tactic's bit in FlgIfAlarm of the ray's ZKPS zone. It does nothing when the ray
    /// belongs to another panel or no ZKPS has its address.
    /// </summary>
    private static void BuildGlobalTacticInput(int num, LogicalElement logicalElement, PanelConfig panelConfig)
    {
        if (logicalElement.Ray.ParentPanel.Address != int.Parse(panelConfig.PanelId))
            return;

        if(panelConfig.Zones.Find(it => it.Id == logicalElement.Ray.Address.ToString()) is ZKPS zone)
        {
            zone.FlgIfAlarm += AddFlg(num);
        }
    }

    /// <summary>
    /// Adds one button per access key, with the key's Code and action string. Elements lists the
    /// AddressString of the device or zone logical elements, chosen by ESwitchElement. Any other
    /// choice gives an empty array.
    /// </summary>
    private static void AddIButtons(this LineRootConfig keyboardConfig,
                                    Panel panel)
    {
        panel.AccessKeys
            .ForEach(item => keyboardConfig.Buttons.Add(new()
            {
                Code = item.Code,
                Action = EAccessKeyActionConverter.GetActionString(item.Action),
                Elements = item.ESwitchElement switch
                {
                    ESwitchElement.Devices => item.DeviceLogicalElements.Select(i => i.AddressString).ToArray(),
                    ESwitchElement.Zones => item.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                    _ => new List<string>().ToArray()
                }
            }));
    }

    /// <summary>
    /// Turns a flag index into its bit value through Math.Pow, then casts to int: 0 gives 1, 3
    /// gives 8.
    /// </summary>
    private static int AddFlg(int flg)
        => (int)Math.Pow(2, flg);
}
