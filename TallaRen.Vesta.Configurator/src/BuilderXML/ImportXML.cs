/*
 * Reads a configuration XML root into one of three models, for a panel, a keyboard or a Modbus
 * unit. GetTypeConfig turns the root type attribute into a device mode, and that mode lines up
 * with the three public readers. Each reader first copies root attributes into the config, then
 * appends child models built from child elements, each kind in document order. The panel and
 * keyboard readers also decode a programming filter from two aux bytes. Most values stay raw
 * strings (null when absent); serials, flags and counts go through Convert.ToInt64, where a
 * missing attribute reads as 0. For panels, aux data must be loaded before devices, because the
 * device type lookup indexes aux bytes by device id.
 */
using System.Xml.Linq;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.BuilderXML.Model;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.EntitiesHelper;
using EnumerableEx = System.Linq.EnumerableEx;

namespace TallaRen.Vesta.Configurator.BuilderXML;

/// <summary>
/// All members are static and keep no state between calls, so each reader builds a new model from
/// the element it is given.
/// </summary>
internal static class ImportXML
{
    /// <summary>
    /// Maps the root type attribute, numeric or text code, to a device mode. Unknown or missing
    /// types give null.
    /// </summary>
    public static EDeviceMode? GetTypeConfig([NotNull] XElement rootElement)
    {
        // A missing type attribute gives null, which matches no case and falls to default.
        // Matching is exact and case-sensitive, so "fp" or " 16" also give null. Example:
        // type="DC3232" returns Keyboard and type="21" returns Modbus.
        switch (GetAttributeValue(rootElement, "type"))
        {
            case "16":
            case "FP":
                return EDeviceMode.Panel;
            case "17":
            case "18":
            case "19":
            case "20":
            case "DC64":
            case "DCWF":
            case "DC3232":
            case "DCF":
                return EDeviceMode.Keyboard;
            case "21":
            case "IC":
                return EDeviceMode.Modbus;
            default:
                // With a nullable return type, default is null rather than the enum's zero member.
                return default;
        }
    }

    [CanBeNull]
    private static string GetAttributeValue([NotNull] this XElement element, [NotNull] string attribute)
    {
        // Gives null, not an empty string, when the attribute is absent; a present but empty
        // attribute gives an empty string. Most model fields are filled through this, so absent
        // attributes become null properties.
        return element.Attribute(attribute)?.Value;
    }

    /// <summary>
    /// Only device serials go through this padding. The root and panel serials are copied as raw
    /// text through GetAttributeValue.
    /// </summary>
    private static string GetSerialValue(this XElement element)
    {
        // The serial is padded to eight digits with leading zeros, so 1234 becomes "00001234". A
        // missing attribute parses as 0 and gives "00000000".
        return GetAttributeIntValue(element, "serial").ToString("00000000");
    }

    private static long GetAttributeIntValue([NotNull] this XElement element, [NotNull] string attribute)
    {
        // Convert.ToInt64 returns 0 for a null string, so an absent attribute reads as 0. An empty
        // string or text that is not a base-10 integer, such as "0x10", throws FormatException.
        return Convert.ToInt64(GetAttributeValue(element, attribute));
    }

    private static void ReadAuxData(XContainer rootElement, PanelConfig rootConfig)
    {
        // Only the first auxData child is read. A root without one leaves AuxDate as it is, and
        // the filter check then sees those existing bytes.
        XElement auxData = rootElement.Element("auxData");
        if (auxData == null)
        {
            return;
        }

        // Each space-separated token is parsed as hex and stored at its position, so "0A FF" sets
        // bytes 0 and 1 to 10 and 255. Two spaces in a row yield an empty token, and that parses
        // to 0. The (byte) cast keeps only the low 8 bits, so "1FF" stores 255. A token count past
        // the array length throws.
        auxData.Value.Split(" ").Select(item => Convert.ToInt32(item, 16)).ForEach((item, num) => { rootConfig.AuxDate[num] = (byte)item; });
    }

    private static void ReadAuxData(XContainer rootElement, KeyboardConfig rootConfig)
    {
        // As in the panel overload, a keyboard root without auxData leaves AuxDate as it is.
        XElement auxData = rootElement.Element("auxData");
        if (auxData == null)
        {
            return;
        }

        // Same parsing as the panel overload: one hex token per byte, in order from index 0.
        auxData.Value.Split(" ").Select(item => Convert.ToInt32(item, 16)).ForEach((item, num) => { rootConfig.AuxDate[num] = (byte)item; });
    }

    [CanBeNull]
    public static (PanelConfig config, string? progFilterForDevices) GetPanelConfig([CanBeNull] XElement rootElement)
    {
        // A null root gives a pair of nulls. A root with no child elements still gives a config,
        // with empty lists.
        if (rootElement is null)
        {
            return (null, null);
        }

        // The panel's DeviceType is fixed to Panel inside CreatePanelConfig. Keyboards instead
        // look it up from the type attribute.
        var panelConfig = CreatePanelConfig(rootElement);
        // Aux data must be read before devices are created, because CreateDevice takes each
        // device's subtype from these bytes.
        ReadAuxData(rootElement, panelConfig);

        // Each kind of child is appended in document order. All panels are added before any
        // device, zone or link, however these are interleaved in the file. Devices get panelConfig
        // for its aux bytes; the other builders read only their own element.
        rootElement.Elements("panel").ForEach(item => panelConfig.Panels.Add(CreatePanel(item)));
        rootElement.Elements("device").ForEach(item => panelConfig.Devices.Add(CreateDevice(item, panelConfig)));
        rootElement.Elements("zone").ForEach(item => panelConfig.Zones.Add(CreateZone(item)));
        rootElement.Elements("extStart").ForEach(item => panelConfig.Links.Add(CreateLink(item)));
        // iButton elements go through the same LineRootConfig helper the keyboard reader uses.
        AddIButtons(rootElement, panelConfig);
        // Example: bytes 0x00 and 0x34 fail the check on byte 1022, so the filter stays empty even
        // though byte 1023 would pass.
        var progFilterForDevices = string.Empty;
        // The filter is built only when both bytes are neither 0x00 nor 0xFF; otherwise the caller
        // gets an empty string, never null.
        if (panelConfig.AuxDate[1022] != 0x00 && panelConfig.AuxDate[1022] != 0xFF &&
            panelConfig.AuxDate[1023] != 0x00 && panelConfig.AuxDate[1023] != 0xFF)
        {
            // Two nibbles from each of the two bytes are printed in decimal and joined, so 0x12
            // 0x34 gives "1234". A nibble above 9 prints as two digits, so 0x1A 0x05 gives
            // "11005".
            progFilterForDevices = $"{panelConfig.AuxDate[1022] >> 4}" +
                                   $"{panelConfig.AuxDate[1022] & 0x0F}" +
                                   $"{panelConfig.AuxDate[1023] >> 4}" +
                                   $"{panelConfig.AuxDate[1023] & 0x0F}";
        }

        return (panelConfig, progFilterForDevices);
    }

    [NotNull]
    private static PanelConfig CreatePanelConfig([NotNull] XElement rootElement)
    {
        // Nothing here is parsed, so a malformed value passes through unchanged. The attribute
        // names are the XML's own; for example, keepAttenMsg fills KeepAttentionMsg.
        return new PanelConfig
        {
            DeviceType = EDeviceType.Panel,
            Format = GetAttributeValue(rootElement, "format"),
            Serial = GetAttributeValue(rootElement, "serial"),
            Type = GetAttributeValue(rootElement, "type"),
            PanelId = GetAttributeValue(rootElement, "panelId"),
            Password2 = GetAttributeValue(rootElement, "password2"),
            Password3 = GetAttributeValue(rootElement, "password3"),
            DataVersion = GetAttributeValue(rootElement, "dataVersion"),
            CheckPower = GetAttributeValue(rootElement, "checkPower"),
            CheckLoopDev = GetAttributeValue(rootElement, "checkLoopDev"),
            CheckConnectRs1 = GetAttributeValue(rootElement, "checkConnectRs1"),
            CheckConnectRs2 = GetAttributeValue(rootElement, "checkConnectRs2"),
            CheckLoopRs = GetAttributeValue(rootElement, "checkLoopRs"),
            CheckLeakage = GetAttributeValue(rootElement, "checkLeakage"),
            KeepBadMsg = GetAttributeValue(rootElement, "keepBadMsg"),
            KeepAttentionMsg = GetAttributeValue(rootElement, "keepAttenMsg"),
            NoSound = GetAttributeValue(rootElement, "noSound")
        };
    }

    [NotNull]
    private static XmlPanel CreatePanel([NotNull] XElement element)
    {
        // XElement.Value joins the text of all descendant text nodes, so text inside nested
        // elements also ends up in TextForLoading.
        return new XmlPanel
        {
            Id = GetAttributeValue(element, "id"),
            Serial = GetAttributeValue(element, "serial"),
            Type = GetAttributeValue(element, "type"),
            ShowMsg = GetAttributeValue(element, "showMsg"),
            TextForLoading = element.Value
        };
    }

    [CanBeNull]
    private static XmlDevice? CreateDevice([NotNull] XElement element, PanelConfig rootConfig)
    {
        // leoType is only consulted in the mc2_leo case, but it is read for every device.
        var type = GetAttributeValue(element, "type");
        var leoType = GetAttributeValue(element, "leoType");
        // The id is parsed here only to index the aux bytes; the model keeps the raw id text.
        var id = GetAttributeIntValue(element, "id");
        // Starts as a default pair with a null Value. A case that finds no entry leaves Value null
        // when the Mode switch reads it.
        KeyValuePair<EDeviceType, IDeviceInfo> pair = new();
        // The subtype is read from the even aux byte for this id: id 1 reads byte 0 and id 5 reads
        // byte 8. This relies on ReadAuxData having run first; id 0 gives index -2 and throws.
        var subType = rootConfig.AuxDate[(int)(2 * (id - 1))];
        switch (type)
        {
            // For aso devices whose serial falls in one of the two ranges, the serial rather than
            // the aux subtype picks the variant. The subtype is used only when the serial is
            // outside both ranges.
            case "aso":
                // Parsed as a number so it can be range-checked and split by its last digit; a
                // missing serial reads as 0.
                var serial = GetAttributeIntValue(element, "serial");
                // Both bounds are inclusive. The UoAso range is tested before the UoAsoOut range.
                if (DeviceTypeHelper.DeviceInfos[EDeviceType.UoAso].MinSerialNumber <= serial &&
                    serial <= DeviceTypeHelper.DeviceInfos[EDeviceType.UoAso].MaxSerialNumber)
                {
                    // Within the serial range of this type, the last decimal digit of the serial
                    // chooses the variant, so serial ...2 maps to UoRasoEvakEntry. Any other last
                    // digit gives the plain UoAso entry.
                    switch (serial % 10)
                    {
                        case 1:
                            // Single throws InvalidOperationException unless exactly one entry has
                            // this key.
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoExit);
                            break;
                        case 2:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakEntry);
                            break;
                        case 3:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoDor);
                            break;
                        default:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoAso);
                            break;
                    }

                    // This break leaves the outer switch, so an in-range serial never reaches the
                    // TypeString lookup below.
                    break;
                }

                // Reached only when the serial lies outside the UoAso range.
                if (DeviceTypeHelper.DeviceInfos[EDeviceType.UoAsoOut].MinSerialNumber <= serial &&
                    serial <= DeviceTypeHelper.DeviceInfos[EDeviceType.UoAsoOut].MaxSerialNumber)
                {
                    // For the second range, the last digit 0 to 9 maps to one variant each, so
                    // 12345673 maps to UoRasoEvakExit_3.
                    switch (serial % 10)
                    {
                        case 0:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoVihod);
                            break;
                        case 1:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_1);
                            break;
                        case 2:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_2);
                            break;
                        case 3:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_3);
                            break;
                        case 4:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_4);
                            break;
                        case 5:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_5);
                            break;
                        case 6:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_6);
                            break;
                        case 7:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_7);
                            break;
                        case 8:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_8);
                            break;
                        case 9:
                            pair = DeviceTypeHelper.DeviceInfos.Single(item =>
                                item.Key == EDeviceType.UoRasoEvakExit_9);
                            break;
                    }

                    break;
                }

                // A serial outside both ranges falls back to the usual lookup: first match on type
                // and subtype, then on type alone.
                pair = DeviceTypeHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type &&
                    item.Value.SubType == subType);
                // A null Value means FirstOrDefault found nothing, since a default KeyValuePair
                // carries a null Value.
                if (pair.Value == null)
                {
                    pair = DeviceTypeHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type);
                }

                break;
            // This case has no type-only fallback, so a leoType that matches no entry leaves Value
            // null.
            case "mc2_leo":
                // Leo devices are told apart by their leoType sensor attribute, not by the aux
                // subtype.
                pair = DeviceTypeHelper.DeviceInfos.FirstOrDefault(item =>
                    item.Value.TypeString == type && item.Value.SensorType == leoType);
                break;
            // These types match on the type string alone. The first entry with that string is
            // chosen, whatever the subtype byte holds.
            case "bpr_akb":
            case "bpr_out":
            case "bpr_all":
            case "bpr_power":
            case "bpr_vzlom":
                pair = DeviceTypeHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type);
                break;
            default:
                // subType is the byte taken from AuxDate above, compared with each entry's
                // SubType.
                pair = DeviceTypeHelper.DeviceInfos.FirstOrDefault(item =>
                    item.Value.TypeString == type && item.Value.SubType == subType);
                // If no entry matches the subtype, the first entry with this type string is taken.
                // If the type is unknown, Value stays null and the Mode switch below throws.
                if (pair.Value == null)
                {
                    pair = DeviceTypeHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type);
                }

                break;
        }

        // The chosen mode decides the model class: these four modes become input devices and every
        // other mode becomes an output device.
        switch (pair.Value.Mode)
        {
            // The EDeviceType key of the chosen entry becomes the model's DeviceType. Entries and
            // exits read different attribute sets.
            case EDeviceMode.OptRecoder:
            case EDeviceMode.VoiceRecoder:
            case EDeviceMode.Relay:
            case EDeviceMode.LineControl:
                return CreaDeviceEntry(element, pair.Key);
            default:
                return CreateDeviceExit(element, pair.Key);
        }
    }

    [CanBeNull]
    private static XmlZone? CreateZone([NotNull] XElement element)
    {
        var type = GetAttributeValue(element, "type");
        // Only three zone types are recognised. Any other type, or a missing one, gives null, and
        // GetPanelConfig adds that null to Zones as it is.
        switch (type)
        {
            case "zkps":
                return CreateZkps(element);
            case "apt":
                return CreateApt(element);
            case "on_off":
                return CreateOnOff(element);
            default:
                return null;
        }
    }

    [NotNull]
    private static DeviceEntry CreaDeviceEntry([NotNull] XElement element, EDeviceType type)
    {
        // Serial is zero-padded through GetSerialValue, while Id and Zone stay raw.
        // CountNoAddressDevice reads 0 when absent and is narrowed from long by an unchecked (int)
        // cast.
        return new DeviceEntry
        {
            Id = GetAttributeValue(element, "id"),
            Serial = GetSerialValue(element),
            Type = GetAttributeValue(element, "type"),
            Zone = GetAttributeValue(element, "zone"),
            Signal = GetAttributeValue(element, "signal"),
            TextForLoading = element.Value,
            DeviceType = type,
            CountNoAddressDevice = (int)GetAttributeIntValue(element, "countNoAddressDevice"),
            AlarmDelay = GetAttributeValue(element, "alarmDelay"),
            AlarmOffDelay = GetAttributeValue(element, "alarmOffDelay"),
            FailureDelay = GetAttributeValue(element, "failureDelay"),
            FailureOffDelay = GetAttributeValue(element, "failureOffDelay"),
            NoAnswerDelay = GetAttributeValue(element, "noAnswerDelay"),
            EnableAlarmAfterBad = GetAttributeValue(element, "enableAlarmAfterBad"),
            EnableAutoRearm = GetAttributeValue(element, "enableAutoRearm"),
            BreakIsOk = GetAttributeValue(element, "breakIsOk"),
            BreakIsAlarm = GetAttributeValue(element, "breakIsAlarm"),
            ShortIsOk = GetAttributeValue(element, "shortIsOk"),
            ShortIsAlarm = GetAttributeValue(element, "shortIsAlarm"),
            AlarmIsBad = GetAttributeValue(element, "alarmIsBad"),
            InvertAlarm = GetAttributeValue(element, "invertAlarm"),
            Fire2IfAlarm = GetAttributeValue(element, "fire2IfAlarm"),
            AttenIsAlarm = GetAttributeValue(element, "attenIsAlarm"),
            AttenIsBad = GetAttributeValue(element, "attenIsBad"),
            AttenIsOk = GetAttributeValue(element, "attenIsOk"),
            EnableResetShl = GetAttributeValue(element, "enableResetShl"),
            NoBadIfZoneAlarm = GetAttributeValue(element, "noBadIfZoneAlarm"),
            NoBadToZone = GetAttributeValue(element, "noBadToZone"),
            LeoType = GetAttributeValue(element, "leoType"),
            TermFire = GetAttributeValue(element, "termFire"),
            RiseFire = GetAttributeValue(element, "riseFire"),
            Mode = GetAttributeValue(element, "mode"),
            PreSmokeDay = GetAttributeValue(element, "preSmokeDay"),
            SmokeDay = GetAttributeValue(element, "smokeDay"),
            PreSmokeNight = GetAttributeValue(element, "preSmokeNight"),
            SmokeNight = GetAttributeValue(element, "smokeNight"),
            PreDust = GetAttributeValue(element, "preDust"),
            NoBadNet = GetAttributeValue(element, "noBadNet"),
            Sensitivity = GetAttributeValue(element, "sensitivity"),
            SlowComp = GetAttributeValue(element, "slowComp")
        };
    }

    [NotNull]
    private static DeviceExit CreateDeviceExit([NotNull] XElement element, EDeviceType type)
    {
        // Fills the same identity fields as CreaDeviceEntry, then output settings such as
        // activeTime and onMode instead of sensor thresholds.
        return new DeviceExit
        {
            Id = GetAttributeValue(element, "id"),
            Serial = GetSerialValue(element),
            Type = GetAttributeValue(element, "type"),
            Zone = GetAttributeValue(element, "zone"),
            Signal = GetAttributeValue(element, "signal"),
            TextForLoading = element.Value,
            DeviceType = type,
            CountNoAddressDevice = (int)GetAttributeIntValue(element, "countNoAddressDevice"),
            ActiveTime = GetAttributeValue(element, "activeTime"),
            StartStage = GetAttributeValue(element, "startStage"),
            NoAnswerDelay = GetAttributeValue(element, "noAnswerDelay"),
            FailureDelay = GetAttributeValue(element, "failureDelay"),
            FailureOffDelay = GetAttributeValue(element, "failureOffDelay"),
            NoFailureIfOff = GetAttributeValue(element, "noFailureIfOff"),
            NoFailureIfOn = GetAttributeValue(element, "noFailureIfOn"),
            NoFailureIfZoneAlarm = GetAttributeValue(element, "noFailureIfZoneAlarm"),
            NoBadToZone = GetAttributeValue(element, "noBadToZone"),
            AutoOffIfBad = GetAttributeValue(element, "autoOffIfBad"),
            Passive = GetAttributeValue(element, "passive"),
            Active = GetAttributeValue(element, "active"),
            OnPowerOn = GetAttributeValue(element, "onPowerOn"),
            OnPowerOff = GetAttributeValue(element, "onPowerOff"),
            NetCheckMode = GetAttributeValue(element, "netCheckMode"),
            OnMode = GetAttributeValue(element, "onMode")
        };
    }

    [NotNull]
    private static ZKPS CreateZkps([NotNull] XElement element)
    {
        // The zone's name is the element's text. The two flag attributes are parsed to long and
        // read 0 when missing, while zoneIfAlarm and zoneIfAtten stay strings.
        return new ZKPS
        {
            Id = GetAttributeValue(element, "id"),
            Name = element.Value,
            Tactic = GetAttributeValue(element, "tactic"),
            StateWhileReask = GetAttributeValue(element, "stateWhileReask"),
            Blocked = GetAttributeValue(element, "blocked"),
            ReaskTime = GetAttributeValue(element, "reaskTime"),
            NextZoneInRoom = GetAttributeValue(element, "nextZoneInRoom"),
            FlgIfAlarm = GetAttributeIntValue(element, "flgIfAlarm"),
            FlgIfAtten = GetAttributeIntValue(element, "flgIfAtten"),
            ZoneIfAlarm = GetAttributeValue(element, "zoneIfAlarm"),
            ZoneIfAtten = GetAttributeValue(element, "zoneIfAtten")
        };
    }

    [NotNull]
    private static APT CreateApt([NotNull] XElement element)
    {
        // The three flag attributes are numeric and default to 0. Delays, step counts and switches
        // are kept as raw strings.
        return new APT
        {
            Id = GetAttributeValue(element, "id"),
            Name = element.Value,
            Blocked = GetAttributeValue(element, "blocked"),
            StartFromFlg = GetAttributeIntValue(element, "startFromFlg"),
            FlgIfStart = GetAttributeIntValue(element, "flgIfStart"),
            BlockStartFlg = GetAttributeIntValue(element, "blockStartFlg"),
            StartDelay = GetAttributeValue(element, "startDelay"),
            StartDelay2 = GetAttributeValue(element, "startDelay2"),
            StartDelay3 = GetAttributeValue(element, "startDelay3"),
            StartStepTime = GetAttributeValue(element, "startStepTime"),
            StartStepCount = GetAttributeValue(element, "startStepCount"),
            StartSuccessTime = GetAttributeValue(element, "startSuccessTime"),
            AutoOnInit = GetAttributeValue(element, "autoOnInit"),
            IsSoundZone = GetAttributeValue(element, "isSoundZone"),
            IsSmokeZone = GetAttributeValue(element, "isSmokeZone"),
            SkipStartMsg = GetAttributeValue(element, "skipStartMsg"),
            StopIfStartReserve = GetAttributeValue(element, "stopIfStartReserve"),
            StartReserveIfSuccessOff = GetAttributeValue(element, "startReserveIfSuccessOff"),
            RestoreAutoOnDoor = GetAttributeValue(element, "restoreAutoOnDoor"),
            FailureIfReserveFailure = GetAttributeValue(element, "failureIfReserveFailure"),
            FailureIfAuxFailure = GetAttributeValue(element, "failureIfAuxFailure"),
            ZoneIfStart = GetAttributeValue(element, "zoneIfStart"),
            ReserveZone = GetAttributeValue(element, "reserveZone"),
            ResumeStartOnDoor = GetAttributeValue(element, "resumeStartOnDoor"),
            ResumeStartRestart = GetAttributeValue(element, "resumeStartRestart")
        };
    }

    [NotNull]
    private static ONOFF CreateOnOff([NotNull] XElement element)
    {
        // Start and stop can each come from a flag number or a zone string; only the flags are
        // parsed.
        return new ONOFF
        {
            Id = GetAttributeValue(element, "id"),
            Name = element.Value,
            Blocked = GetAttributeValue(element, "blocked"),
            StartFromFlg = GetAttributeIntValue(element, "startFromFlg"),
            StartFromZone = GetAttributeValue(element, "startFromZone"),
            StopFromFlg = GetAttributeIntValue(element, "stopFromFlg"),
            StopFromZone = GetAttributeValue(element, "stopFromZone"),
            FlgIfStart = GetAttributeIntValue(element, "flgIfStart"),
            StartDelay = GetAttributeValue(element, "startDelay"),
            StopDelay = GetAttributeValue(element, "stopDelay"),
            InitOn = GetAttributeValue(element, "initOn"),
            StopIfNoStart = GetAttributeValue(element, "stopIfNoStart"),
            IgnoreReset = GetAttributeValue(element, "ignoreReset")
        };
    }

    private static XmlLink CreateLink(XElement element)
    {
        // Each extStart element pairs an external zone with a local zone. Both values are raw and
        // may be null.
        return new XmlLink
        {
            ExtZone = GetAttributeValue(element, "extZone"),
            LocalZone = GetAttributeValue(element, "localZone")
        };
    }

    [CanBeNull]
    public static (KeyboardConfig config, string progFilterForDevices) GetKeyboardConfig([CanBeNull] XElement rootElement)
    {
        if (rootElement is null)
        {
            // A null root returns (null, null), so callers must check the config before using it.
            return (null, null);
        }

        var keyboardConfig = CreateKeyboardConfig(rootElement);

        // Keyboard roots carry panels but no devices, zones or links.
        rootElement.Elements("panel").ForEach(item => keyboardConfig.Panels.Add(CreatePanel(item)));

        // Reset and test keys have a Type and an access level but no Id. They are added before the
        // numbered keys, so they come first in Keys.
        var keyReset = rootElement.Element("key_reset");
        if (keyReset != null)
        {
            keyboardConfig.Keys.Add(new XmlKey
            {
                Type = EKeyType.Reset,
                Access = GetAttributeValue(keyReset, "access")
            });
        }

        var keyTest = rootElement.Element("key_test");
        if (keyTest != null)
        {
            keyboardConfig.Keys.Add(new XmlKey
            {
                Type = EKeyType.Test,
                Access = GetAttributeValue(keyTest, "access")
            });
        }

        // Numbered keys and LEDs are only looked for from 1 to 64; elements numbered above 64 are
        // ignored.
        Enumerable.Range(1, 64).ForEach(item =>
        {
            // For each number the key goes in before the LED, into separate lists, so both lists
            // end up in ascending number order.
            AddKey(rootElement, keyboardConfig, item);
            AddLed(rootElement, keyboardConfig, item);
        });

        // Keys order continues here: section buttons added by AddSections follow the numbered
        // keys.
        AddPublicLeds(rootElement, keyboardConfig);
        AddSections(rootElement, keyboardConfig);
        AddIButtons(rootElement, keyboardConfig);
        // Aux data is read last because only the filter check below depends on it.
        ReadAuxData(rootElement, keyboardConfig);

        // Example: bytes 0xFF and 0x21 fail the check on byte 62, so the filter stays empty.
        var progFilterForDevices = string.Empty;
        // The keyboard filter lives in bytes 62 and 63, not 1022 and 1023 as on the panel. Either
        // byte being 0x00 or 0xFF leaves the filter empty.
        if (keyboardConfig.AuxDate[62] != 0x00 && keyboardConfig.AuxDate[62] != 0xFF &&
            keyboardConfig.AuxDate[63] != 0x00 && keyboardConfig.AuxDate[63] != 0xFF)
        {
            // Same nibble rule as the panel filter: 0x21 0x07 gives "2107", and a nibble of 10 to
            // 15 adds two digits.
            progFilterForDevices = $"{keyboardConfig.AuxDate[62] >> 4}" +
                                   $"{keyboardConfig.AuxDate[62] & 0x0F}" +
                                   $"{keyboardConfig.AuxDate[63] >> 4}" +
                                   $"{keyboardConfig.AuxDate[63] & 0x0F}";
        }

        return (keyboardConfig, progFilterForDevices);
    }

    private static void AddKey([NotNull] XContainer rootElement, KeyboardConfig keyboardConfig, int num)
    {
        // The first word of the action attribute is the action, and the rest are its arguments. A
        // key with no action attribute is skipped, even if it has an access attribute.
        var action = rootElement.Element($"key_{num}")?.GetAttributeValue("action")?.Split(' ').ToList();
        // Splitting an action that is present but empty gives one empty token. Such a key is kept,
        // with an empty Action and no arguments.
        if (action == null)
        {
            return;
        }

        var insideAction = action.First();
        // Removing the first word leaves only the arguments, so action "x 3 5" gives Action "x"
        // and Elements ["3", "5"].
        action.RemoveAt(0);

        var variables = action.ToArray();

        // Access is looked up again on the same key element and is null when absent.
        keyboardConfig.Keys.Add(new XmlKey
        {
            Id = num,
            Access = rootElement.Element($"key_{num}")?.GetAttributeValue("access"),
            Action = insideAction,
            Elements = variables
        });
    }

    private static void AddLed([NotNull] XContainer rootElement, KeyboardConfig keyboardConfig, int num)
    {
        // The first word of mode is the LED mode and the rest are arguments. An LED with no mode
        // attribute is skipped.
        var mode = rootElement.Element($"led_{num}")?.GetAttributeValue("mode")?.Split(' ').ToList();

        if (mode == null)
        {
            return;
        }

        // Example: mode "m 1 2" gives Mode "m" and Elements ["1", "2"]; sound stays a raw string
        // or null.
        var insideMode = mode.First();
        mode.RemoveAt(0);
        var variables = mode.ToArray();

        keyboardConfig.Leds.Add(new XmlLed
        {
            Id = num,
            Mode = insideMode,
            Sound = rootElement.Element($"led_{num}")?.GetAttributeValue("sound"),
            Elements = variables
        });
    }

    private static void AddPublicLeds(XContainer rootElement, KeyboardConfig keyboardConfig)
    {
        // Element names come from the enum member names, so this assumes ELedType values run
        // 0..n-1 with no gaps; a renamed member stops matching its element.
        Enumerable.Range(0, Enum.GetValues<ELedType>().Length).ForEach(item =>
        {
            // Interpolating the enum value prints its member name, so the element sought is "led"
            // plus that name. A value with no member would print as its number.
            var publicLed = rootElement.Element($"led{(ELedType)item}");

            if (publicLed != null)
            {
                keyboardConfig.PublicLeds.Add(new XmlPublicLed
                {
                    Type = (ELedType)item,
                    Use = GetAttributeValue(publicLed, "use"),
                    Sound = GetAttributeValue(publicLed, "sound"),
                    Device = GetAttributeValue(publicLed, "device")
                });
            }
        });
    }

    private static void AddSections([NotNull] XContainer rootElement, KeyboardConfig keyboardConfig)
    {
        rootElement.Elements("section").ForEach(item =>
        {
            // Each list attribute is split on single spaces, and an absent attribute gives an
            // empty list, so these lists are never null.
            var section = new XmlSection
            {
                Id = GetAttributeValue(item, "id"),
                Zone = GetAttributeValue(item, "zone"),
                FireZone = GetAttributeValue(item, "fireZone")?.Split(" ").ToList() ?? new List<string>(),
                LeakageDevice = GetAttributeValue(item, "leakageDevice")?.Split(" ").ToList() ?? new List<string>(),
                DoorDevice = GetAttributeValue(item, "doorDevice")?.Split(" ").ToList() ?? new List<string>(),
                DoneOkDevice = GetAttributeValue(item, "doneOkDevice")?.Split(" ").ToList() ?? new List<string>()
            };

            // A section's buttons are added to Keys before the section itself is added to
            // Sections.
            AddSectionButtons(rootElement, keyboardConfig, section);

            keyboardConfig.Sections.Add(section);
        });

        // Only the first apt element is used. It is handled after all section elements, so its
        // section is appended last.
        var apt = rootElement.Element("apt");
        if (apt == null)
        {
            return;
        }

        // The single apt element becomes section "1", so a "section" element that also has id 1
        // gives two sections with the same id.
        var aptSection = new XmlSection
        {
            Id = "1",
            Zone = GetAttributeValue(apt, "zone"),
            FireZone = GetAttributeValue(apt, "fireZone")?.Split(" ").ToList() ?? new List<string>(),
            LeakageDevice = GetAttributeValue(apt, "leakageDevice")?.Split(" ").ToList() ?? new List<string>(),
            DoorDevice = GetAttributeValue(apt, "doorDevice")?.Split(" ").ToList() ?? new List<string>(),
            DoneOkDevice = GetAttributeValue(apt, "doneOkDevice")?.Split(" ").ToList() ?? new List<string>(),
            LeakageSound = GetAttributeValue(apt, "leakageSound")
        };

        // Only this apt section sets LeakageSound; sections built from section elements leave it
        // unset.
        AddSectionButtons(rootElement, keyboardConfig, aptSection);

        keyboardConfig.Sections.Add(aptSection);
    }

    private static void AddSectionButtons([NotNull] XContainer rootElement, KeyboardConfig keyboardConfig,
        [NotNull] XmlSection section)
    {
        // Start, stop and auto buttons use the per-section element first and fall back to the
        // shared key_* element. Reset has no shared fallback.
        var reset = rootElement.Element("reset" + section.Id);
        // Convert.ToInt32 gives 0 for a null section id and throws FormatException for non-numeric
        // text, but only when one of these button elements exists.
        if (reset != null)
        {
            keyboardConfig.Keys.Add(new XmlKey
            {
                Id = Convert.ToInt32(section.Id),
                Type = EKeyType.SectionReset,
                Access = GetAttributeValue(reset, "access")
            });
        }

        // A shared key_start covers every section that lacks its own start element. With sections
        // 1 and 2 and only key_start present, two Start keys with ids 1 and 2 come from the same
        // element.
        var start = rootElement.Element("start" + section.Id) ?? rootElement.Element("key_start");
        if (start != null)
        {
            keyboardConfig.Keys.Add(new XmlKey
            {
                Id = Convert.ToInt32(section.Id),
                Type = EKeyType.Start,
                Access = GetAttributeValue(start, "access")
            });
        }

        var stop = rootElement.Element("stop" + section.Id) ?? rootElement.Element("key_stop");
        if (stop != null)
        {
            keyboardConfig.Keys.Add(new XmlKey
            {
                Id = Convert.ToInt32(section.Id),
                Type = EKeyType.Stop,
                Access = GetAttributeValue(stop, "access")
            });
        }

        // Auto-off and auto-on follow the same rule: the per-section element first, then the
        // shared one.
        var autoOff = rootElement.Element("autoOff" + section.Id) ?? rootElement.Element("key_auto_off");
        if (autoOff != null)
        {
            keyboardConfig.Keys.Add(new XmlKey
            {
                Id = Convert.ToInt32(section.Id),
                Type = EKeyType.AutoOff,
                Access = GetAttributeValue(autoOff, "access")
            });
        }

        var autoOn = rootElement.Element("autoOn" + section.Id) ?? rootElement.Element("key_auto_on");
        if (autoOn != null)
        {
            keyboardConfig.Keys.Add(new XmlKey
            {
                Id = Convert.ToInt32(section.Id),
                Type = EKeyType.AutoOn,
                Access = GetAttributeValue(autoOn, "access")
            });
        }
    }

    private static void AddIButtons([NotNull] XContainer rootElement, LineRootConfig keyboardConfig)
    {
        // Called with both panel and keyboard configs, which share the Buttons list through
        // LineRootConfig.
        rootElement.Elements("iButton").ForEach(button =>
        {
            // Unlike AddKey, a button without an action is still added, with an empty Action and
            // no arguments.
            var action = GetAttributeValue(button, "action")?.Split(' ').ToList();
            string insideAction = string.Empty;
            string[] variables = new string[0];
            if (action != null)
            {
                insideAction = action.First();
                action.RemoveAt(0);
                variables = action.ToArray();
            }

            // Enable is split into a list, empty when absent; code stays a raw string.
            keyboardConfig.Buttons.Add(new XmlButton
            {
                Code = GetAttributeValue(button, "code"),
                Enable = GetAttributeValue(button, "enable")?.Split(" ").ToList() ?? new List<string>(),
                Action = insideAction,
                Elements = variables
            });
        });
    }

    [NotNull]
    private static KeyboardConfig CreateKeyboardConfig([NotNull] XElement rootElement)
    {
        // DeviceType is the key of the first entry whose TypeString equals the root type
        // attribute. First throws InvalidOperationException when none matches, so an unknown
        // keyboard type ends the import.
        return new KeyboardConfig
        {
            DeviceType = DeviceTypeHelper.DeviceInfos.First(item => item.Value.TypeString == GetAttributeValue(rootElement, "type")).Key,
            Format = GetAttributeValue(rootElement, "format"),
            Serial = GetAttributeValue(rootElement, "serial"),
            Type = GetAttributeValue(rootElement, "type"),
            PanelId = GetAttributeValue(rootElement, "panelId"),
            CheckConnectRs1 = GetAttributeValue(rootElement, "checkConnectRs1"),
            CheckConnectRs2 = GetAttributeValue(rootElement, "checkConnectRs2"),
            CheckLoopRs = GetAttributeValue(rootElement, "checkLoopRs"),
            LedBadIsLocal = GetAttributeValue(rootElement, "ledBadIsLocal"),
            LedFireIsLocal = GetAttributeValue(rootElement, "ledFireIsLocal")
        };
    }

    /// <summary>
    /// Modbus configs store no programming filter, so an empty string is always returned. A null
    /// root throws here, unlike the panel and keyboard readers.
    /// </summary>
    public static (ModbusConfig? config, string progFilterForDevices) GetModbusConfig(XElement rootElement)
    {
        var modbusConfig = CreateModbusConfig(rootElement);

        // One Tag is appended per tag element, in document order.
        rootElement.Elements("tag").ForEach(item => modbusConfig.Tags.Add(AddTag(item)));

        return (modbusConfig, string.Empty);
    }

    private static ModbusConfig CreateModbusConfig(XElement rootElement)
    {
        // Unlike the panel and keyboard roots, no DeviceType or Format is set. Baud and parity
        // stay raw strings.
        return new ModbusConfig
        {
            Serial = GetAttributeValue(rootElement, "serial"),
            Type = GetAttributeValue(rootElement, "type"),
            PanelId = GetAttributeValue(rootElement, "panelId"),
            ModbusBaud = GetAttributeValue(rootElement, "modbus_baud"),
            ModbusParity = GetAttributeValue(rootElement, "modbus_parity"),
            CheckConnectRs1 = GetAttributeValue(rootElement, "checkConnectRs1"),
            CheckConnectRs2 = GetAttributeValue(rootElement, "checkConnectRs2"),
        };
    }

    private static Tag AddTag(XElement element)
    {
        // A tag keeps its type, panel and address as raw attribute strings, each null when absent.
        return new Tag
        {
            Type = GetAttributeValue(element, "type"),
            Panel = GetAttributeValue(element, "panel"),
            Address = GetAttributeValue(element, "address")
        };
    }
}
