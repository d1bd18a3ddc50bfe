/*
 * Turns a device configuration XML tree into config objects. GetTypeConfig classifies the root's
 * type attribute, and GetPanelConfig, GetKeyboardConfig and GetModbusConfig build a PanelConfig,
 * KeyboardConfig or ModbusConfig from the root's attributes and child elements. Most attribute
 * values are copied as raw strings; only device serials, flag numbers and a few counts are parsed
 * as numbers. The panel path reads the hex auxData block first, because device subtypes, APT zone
 * types, the flag table and the cover-id test string are all read by offset from that byte array.
 * Device kinds are matched against DeviceInfoHelper.DeviceInfos, and the matched entry's mode
 * decides whether an entry-side or an exit-side device record is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Common.Interfaces;

namespace TallaRen.Vesta.Common.BuilderXML
{
	/// <summary>
	/// Holds no state of its own and only reads DeviceInfoHelper.DeviceInfos; each public call
	/// builds a new config object from the element passed in.
	/// </summary>
	public static class ImportXML
	{
		/// <summary>
		/// Returns null when the type attribute is missing or holds a value not listed, so callers
		/// must handle an unknown mode. A numeric code and a text code can give the same mode, e.g.
		/// "17" and "DC64" both give Keyboard.
		/// </summary>
		public static EDeviceMode? GetTypeConfig(XElement rootElement)
		{
			return GetAttributeValue(rootElement, "type") switch
			{
				"16" or
				"FP" => EDeviceMode.Panel,
				"17" or
				"18" or
				"19" or
				"20" or
				"DC64" or
				"DCWF" or
				"DC3232" or
				"DCF" => EDeviceMode.Keyboard,
				"21" or
				"IC" => EDeviceMode.IC,
				_ => null
			};
		}

		/// <summary>
		/// Returns null, not an empty string, when the attribute is absent; most builders below
		/// pass that null straight into the model.
		/// </summary>
		private static string GetAttributeValue(this XElement element, string attribute) => element.Attribute(attribute)?.Value;

		/// <summary>
		/// Parses the serial as a number and zero-pads it to eight digits, so "1234" becomes
		/// "00001234" and a missing serial becomes "00000000"; text that is not a decimal number
		/// throws FormatException.
		/// </summary>
		private static string GetSerialValue(this XElement element) => GetAttributeIntValue(element, "serial").ToString("00000000");

		/// <summary>
		/// Convert.ToInt64 turns a null string into 0 instead of throwing, so an absent numeric
		/// attribute reads as 0; text that is not a decimal integer throws FormatException.
		/// </summary>
		private static long GetAttributeIntValue(this XElement element, string attribute) => Convert.ToInt64(GetAttributeValue(element, attribute));

		/// <summary>
		/// Splits the auxData text on spaces, parses each token as hex and stores it in AuxDate at
		/// the position ForEachM passes; without an auxData element nothing is written and AuxDate
		/// keeps what it held. Each token is parsed as a 32-bit value and then cast to byte, so
		/// "1F" stores 31 and only the low eight bits of a larger value are kept.
		/// </summary>
		private static void ReadAuxData(XContainer rootElement, PanelConfig rootConfig)
		{
			rootElement.Element("auxData")?.Value.Split(" ").Select(item => Convert.ToInt32(item, 16)).ForEachM((item, num) => rootConfig.AuxDate[num] = (byte)item);
		}		

		/// <summary>
		/// Same parsing as the PanelConfig overload, writing into the keyboard's AuxDate instead.
		/// </summary>
		private static void ReadAuxData(XContainer rootElement, KeyboardConfig rootConfig)
		{
			rootElement.Element("auxData")?.Value.Split(" ").Select(item => Convert.ToInt32(item, 16)).ForEachM((item, num) => rootConfig.AuxDate[num] = (byte)item);
		}

		/// <summary>
		/// Returns (null, null) for a null root; otherwise the second item is the cover-id test
		/// string, which stays empty unless both cover bytes qualify.
		/// </summary>
		public static (PanelConfig? config, string? test) GetPanelConfig(XElement? rootElement)
		{
			if (rootElement == null)
			{
				return (null, null);
			}
			PanelConfig panelConfig = CreatePanelConfig(rootElement);
			// AuxDate must be filled before devices and zones are built, because CreateDevice
			// reads each device's subtype and CreateAPT each zone's type from it by id.
			ReadAuxData(rootElement, panelConfig);
			rootElement.Elements("panel").ForEachM(item => panelConfig.Panels.Add(CreatePanel(item)));
			rootElement.Elements("device").ForEachM(item =>
			{
				XmlDevice newDevice = CreateDevice(item, panelConfig);
				// A device is skipped when one already added has the same Id or the same Serial,
				// so the first occurrence in document order wins. Serials are compared after
				// eight-digit padding, so "1234" and "00001234" count as duplicates.
				if (!panelConfig.Devices.Any(deviceElement => deviceElement.Id == newDevice.Id || deviceElement.Serial == newDevice.Serial))
				{
					panelConfig.Devices.Add(newDevice);
				}
			});
			// CreateZone returns null for unknown zone types, and that null is added to Zones as
			// is.
			rootElement.Elements("zone").ForEachM(item => panelConfig.Zones.Add(CreateZone(item, panelConfig)));
			rootElement.Elements("extStart").ForEachM(item => panelConfig.Links.Add(CreateLink(item)));
			rootElement.Elements("commonRoom").ForEachM(item => panelConfig.CommonRooms.Add(CreateCommonRoom(item)));
			// Each child element of script is written back as XML text and the pieces are joined
			// with newlines; text placed directly inside script, outside any child element, is not
			// kept.
			XElement? scriptElement = rootElement.Element("script");
			if (scriptElement != null)
			{
				var elementString = new List<string>();
				scriptElement.Elements().ForEachM(item => elementString.Add(item.ToString()));
				panelConfig.Script = string.Join("\n", elementString);
			}
			// iButton entries go into Buttons through the LineRootConfig path that the keyboard
			// import also uses.
			AddIButtons(rootElement, panelConfig);
			string coverIdTest = string.Empty;
			// Bytes 1022 and 1023 count as unset when either one is 0 or 255; the test string then
			// stays empty.
			if (panelConfig.AuxDate[1022] != 0 && panelConfig.AuxDate[1022] != 255 && panelConfig.AuxDate[1023] != 0 && panelConfig.AuxDate[1023] != 255)
			{
				// Each byte is printed as its high nibble and then its low nibble in decimal, so
				// 0x12 and 0x34 give "1234"; a nibble above 9 prints as two digits, e.g. 0xAB
				// gives "1011".
				coverIdTest = $"{panelConfig.AuxDate[1022] >> 4}{panelConfig.AuxDate[1022] & 0xF}{panelConfig.AuxDate[1023] >> 4}{panelConfig.AuxDate[1023] & 0xF}";
			}
			// Unpacks bytes 1012 to 1019 into Flags[0] to Flags[31], four two-bit values per byte,
			// highest pair first. For example, byte 0xE4 (binary 11100100) at 1012 gives
			// Flags[0..3] = 3, 2, 1, 0.
			Enumerable.Range(0, 8).ForEachM(item =>
			{
				panelConfig.Flags[4 * item] = (panelConfig.AuxDate[1012 + item] & 192) >> 6;
				panelConfig.Flags[4 * item + 1] = (panelConfig.AuxDate[1012 + item] & 48) >> 4;
				panelConfig.Flags[4 * item + 2] = (panelConfig.AuxDate[1012 + item] & 12) >> 2;
				panelConfig.Flags[4 * item + 3] = panelConfig.AuxDate[1012 + item] & 3;
			});
			return (panelConfig, coverIdTest);
		}

		/// <summary>
		/// DeviceType is set to FP_01D whatever the type attribute says; every other field is a
		/// root attribute copied as a raw string, null where absent.
		/// </summary>
		private static PanelConfig CreatePanelConfig(XElement rootElement)
		{
			return new PanelConfig
			{
				DeviceType = EDeviceType.FP_01D,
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

		/// <summary>
		/// TextForLoading takes the element's whole text content.
		/// </summary>
		private static XmlPanel CreatePanel(XElement element)
		{
			return new XmlPanel
			{
				Id = GetAttributeValue(element, "id"),
				Serial = GetAttributeValue(element, "serial"),
				Type = GetAttributeValue(element, "type"),
				ShowMsg = GetAttributeValue(element, "showMsg"),
				TextForLoading = element.Value
			};
		}

		/// <summary>
		/// Picks a DeviceInfos entry for the element and then builds an entry-side or an exit-side
		/// record according to that entry's mode.
		/// </summary>
		private static XmlDevice CreateDevice(XElement element, PanelConfig rootConfig)
		{
			string type = GetAttributeValue(element, "type");
			string leoType = GetAttributeValue(element, "leoType");
			long id = GetAttributeIntValue(element, "id");
			var pair = new KeyValuePair<EDeviceType, IDeviceInfo>();
			// Each device id has two AuxDate bytes, and the first of them holds the subtype: id 1
			// reads index 0 and id 3 reads index 4.
			byte subType = rootConfig.AuxDate[2 * (id - 1)];
			switch (type)
			{
				case "aso":
					// The serial is read only for aso devices, so that display variants can be
					// told apart by serial range and last digit.
					long serial = GetAttributeIntValue(element, "serial");
					// Within the display serial range, the last decimal digit picks the variant: 1
					// section, 2 sound, 3 light. Any other last digit gives the plain display
					// entry and still leaves the switch.
					if (DeviceInfoHelper.DeviceInfos[EDeviceType.Display].MinSerialNumber <= serial && serial <= DeviceInfoHelper.DeviceInfos[EDeviceType.Display].MaxSerialNumber)
					{
						switch (serial % 10)
						{
							case 2:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplaySound); //Sound
								break;
							case 3:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayLight); //Light
								break;
							case 1:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplaySection); //Section
								break;
							default:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.Display);
								break;
						}
						// This break leaves the outer switch, so a serial in the display range
						// never reaches the type and subtype lookup below.
						break;
					}

					// In the RGB display range the last decimal digit 0 to 9 picks DisplayScript1
					// to DisplayScript10; for example, a serial ending in 7 gives DisplayScript8.
					if (DeviceInfoHelper.DeviceInfos[EDeviceType.Display_RGB].MinSerialNumber <= serial && serial <= DeviceInfoHelper.DeviceInfos[EDeviceType.Display_RGB].MaxSerialNumber)
					{
						switch (serial % 10)
						{
							case 0:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript1);
								break;
							case 1:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript2);
								break;
							case 2:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript3);
								break;
							case 3:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript4);
								break;
							case 4:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript5);
								break;
							case 5:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript6);
								break;
							case 6:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript7);
								break;
							case 7:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript8);
								break;
							case 8:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript9);
								break;
							case 9:
								pair = DeviceInfoHelper.DeviceInfos.Single(item => item.Key is EDeviceType.DisplayScript10);
								break;
							default:
								break;
						}

						break;
					}

					// An aso serial outside both display ranges is matched like any other type:
					// first by type string and subtype, then by type string alone when no entry
					// has that subtype.
					pair = DeviceInfoHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type && item.Value.SubType == subType);
					if (pair.Value == null)
					{
						pair = DeviceInfoHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type);
					}
					break;
				case "mc2_leo":
					// The sensor kind comes from the leoType attribute, not from AuxDate; when no
					// entry matches both values, pair stays default and its Value is null.
					pair = DeviceInfoHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type && item.Value.SensorType == leoType);
					break;
				case "bpr_akb":
				case "bpr_out":
				case "bpr_all":
				case "bpr_power":
				case "bpr_vzlom":
					// These types ignore the AuxDate subtype and take the first entry with the
					// same type string.
					pair = DeviceInfoHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type);
					break;

				default:
					// When neither lookup matches, FirstOrDefault leaves pair at its default, with
					// a null Value.
					pair = DeviceInfoHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type && item.Value.SubType == subType);
					if (pair.Value == null)
					{
						pair = DeviceInfoHelper.DeviceInfos.FirstOrDefault(item => item.Value.TypeString == type);
					}
					break;
			}
			// Entry, Detector, PowerSupply and EntryExit modes build a DeviceEntry; any other mode
			// builds a DeviceExit. Reading Mode needs pair.Value to have been set by one of the
			// lookups above; a null Value throws NullReferenceException here.
			switch (pair.Value.Mode)
			{
				case EDeviceMode.Entry:
				case EDeviceMode.Detector:
				case EDeviceMode.PowerSupply:
				case EDeviceMode.EntryExit:
					return CreaDeviceEntry(element, pair.Key);
				default:
					return CreateDeviceExit(element, pair.Key);
			}
		}

		/// <summary>
		/// Picks the zone model from the type attribute; any other type, or a missing one, returns
		/// null.
		/// </summary>
		private static XmlZone? CreateZone(XElement element, PanelConfig rootConfig)
		{
			return GetAttributeValue(element, "type") switch
			{
				"zkps" => CreateZKPS(element),
				"apt" => CreateAPT(element, rootConfig),
				"on_off" => CreateONOFF(element),
				_ => null
			};
		}

		/// <summary>
		/// Serial is padded to eight digits by GetSerialValue while the other text fields stay raw
		/// strings, and CountNoAddressDevice reads 0 when absent. DeviceType holds the entry chosen
		/// in CreateDevice, kept apart from the raw type text.
		/// </summary>
		private static DeviceEntry CreaDeviceEntry(XElement element, EDeviceType type)
		{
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

		/// <summary>
		/// Built for every mode that CreateDevice does not send to CreaDeviceEntry. It fills the
		/// same identity fields and pads the serial the same way, but reads output-side attributes
		/// such as activeTime and onMode.
		/// </summary>
		private static DeviceExit CreateDeviceExit(XElement element, EDeviceType type)
		{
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

		/// <summary>
		/// The zone name is the element text; the two flag attributes are parsed as numbers, 0 when
		/// missing, and the rest stay raw strings.
		/// </summary>
		private static ZKPS CreateZKPS(XElement element)
		{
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

		/// <summary>
		/// Needs AuxDate filled already: the APT type for zone id N is the byte at 510 + (N - 1),
		/// so id 1 reads 510 and id 4 reads 513. A missing id reads as 0 and points at 509.
		/// </summary>
		private static APT CreateAPT(XElement element, PanelConfig rootConfig)
		{
			long id = GetAttributeIntValue(element, "id");
			byte aptType = rootConfig.AuxDate[510 + (id - 1)];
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
				ResumeStartRestart = GetAttributeValue(element, "resumeStartRestart"),
				Type = aptType
			};
		}

		/// <summary>
		/// The three flag attributes are parsed as numbers, 0 when missing; zone references and
		/// delays stay raw strings.
		/// </summary>
		private static ONOFF CreateONOFF(XElement element)
		{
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

		/// <summary>
		/// Pairs an external zone with a local zone, both kept as raw strings.
		/// </summary>
		private static XmlLink CreateLink(XElement element)
		{
			return new XmlLink
			{
				ExtZone = GetAttributeValue(element, "extZone"),
				LocalZone = GetAttributeValue(element, "localZone")
			};
		}

		/// <summary>
		/// Both values are parsed as long and cast to int, with 0 for a missing attribute.
		/// </summary>
		private static XmlCommonRoom CreateCommonRoom(XElement element)
		{
			return new XmlCommonRoom
			{
				FlagNum = (int)GetAttributeIntValue(element, "flagNum"),
				LocalZone = (int)GetAttributeIntValue(element, "localZone")
			};
		}

		/// <summary>
		/// Unlike the panel path, AuxDate is read last here, since no keyboard builder reads from
		/// it before the cover-id check. Keys are appended in a fixed order: key_reset, key_test,
		/// the numbered keys, then the section keys.
		/// </summary>
		public static (KeyboardConfig? config, string? test) GetKeyboardConfig(XElement rootElement)
		{
			if (rootElement == null)
			{
				return (null, null);
			}

			var keyboardConfig = CreateKeyboardConfig(rootElement);

			rootElement.Elements("panel").ForEachM(item => keyboardConfig.Panels.Add(CreatePanel(item)));

			XElement? keyReset = rootElement.Element("key_reset");
			if (keyReset != null)
			{
				keyboardConfig.Keys.Add(new XmlKey
				{
					Type = EKeyType.Reset,
					Access = GetAttributeValue(keyReset, "access")
				});
			}

			XElement? keyTest = rootElement.Element("key_test");
			if (keyTest != null)
			{
				keyboardConfig.Keys.Add(new XmlKey
				{
					Type = EKeyType.Test,
					Access = GetAttributeValue(keyTest, "access")

				});
			}

			// Looks for key_1 to key_64 and led_1 to led_64 in turn; numbers without an element
			// are skipped, so gaps are allowed and numbers above 64 are never read.
			Enumerable.Range(1, 64).ForEachM(item =>
			{
				AddKey(rootElement, keyboardConfig, item);
				AddLed(rootElement, keyboardConfig, item);
			});

			AddPublicLeds(rootElement, keyboardConfig);
			AddSections(rootElement, keyboardConfig);
			AddIButtons(rootElement, keyboardConfig);

			ReadAuxData(rootElement, keyboardConfig);

			string coverIdTest = string.Empty;
			// Same cover-id rule as the panel, taken from bytes 62 and 63 instead: neither byte
			// may be 0 or 255, and each nibble prints as a decimal number.
			if (keyboardConfig.AuxDate[62] != 0 && keyboardConfig.AuxDate[62] != 255 && keyboardConfig.AuxDate[63] != 0 && keyboardConfig.AuxDate[63] != 255)
			{
				coverIdTest = $"{keyboardConfig.AuxDate[62] >> 4}{keyboardConfig.AuxDate[62] & 0xF}{keyboardConfig.AuxDate[63] >> 4}{keyboardConfig.AuxDate[63] & 0xF}";
			}

			return (keyboardConfig, coverIdTest);
		}

		/// <summary>
		/// The action attribute is split on single spaces: the first word becomes Action and the
		/// rest become Elements, so "on 3 5" gives Action "on" and Elements ["3", "5"]. A missing
		/// element or a missing action attribute adds no key.
		/// </summary>
		private static void AddKey(XContainer rootElement, KeyboardConfig keyboardConfig, int num)
		{
			List<string>? actionsString = rootElement.Element($"key_{num}")?.GetAttributeValue("action")?.Split(' ').ToList();
			if (actionsString == null)
			{
				return;
			}
			string actionString = actionsString.First();
			actionsString.RemoveAt(0);
			string[] elements = actionsString.ToArray();
			keyboardConfig.Keys.Add(new XmlKey
			{
				Id = num,
				Access = GetAttributeValue(rootElement.Element($"key_{num}"), "access"),
				Action = actionString,
				Elements = elements
			});
		}

		/// <summary>
		/// Same split as AddKey, but on the mode attribute; a LED element without a mode attribute
		/// is skipped even if it has a sound attribute.
		/// </summary>
		private static void AddLed(XContainer rootElement, KeyboardConfig keyboardConfig, int num)
		{
			List<string>? actionsString = rootElement.Element($"led_{num}")?.GetAttributeValue("mode")?.Split(' ').ToList();
			if (actionsString == null)
			{
				return;
			}
			string actionString = actionsString.First();
			actionsString.RemoveAt(0);
			string[] elements = actionsString.ToArray();
			keyboardConfig.Leds.Add(new XmlLed
			{
				Id = num,
				Mode = actionString,
				Sound = GetAttributeValue(rootElement.Element($"led_{num}"), "sound"),
				Elements = elements
			});
		}

		private static void AddPublicLeds(XContainer rootElement, KeyboardConfig keyboardConfig)
		{
			// Walks the integers from 0 up to the number of ELedType members and casts each to the
			// enum, so the element looked up is "led" followed by that value's ToString; only
			// values with a matching element add an entry.
			Enumerable.Range(0, Enum.GetValues<ELedType>().Length).ForEachM(item =>
			{
				XElement? led = rootElement.Element($"led{(ELedType)item}");
				if (led != null)
				{
					keyboardConfig.PublicLeds.Add(new XmlPublicLed
					{
						Type = (ELedType)item,
						Use = GetAttributeValue(led, "use"),
						Sound = GetAttributeValue(led, "sound"),
						Device = GetAttributeValue(led, "device")
					});

				}
			});
		}

		private static void AddSections(XContainer rootElement, KeyboardConfig keyboardConfig)
		{
			// List attributes are split on single spaces and become empty lists when absent. Each
			// section's buttons are added to Keys before the section itself is stored.
			rootElement.Elements("section").ForEachM(item =>
			{
				var section = new XmlSection()
				{
					Id = GetAttributeValue(item, "id"),
					Zone = GetAttributeValue(item, "zone"),
					FireZone = GetAttributeValue(item, "fireZone")?.Split(" ").ToList() ?? new List<string>(),
					LeakageDevice = GetAttributeValue(item, "leakageDevice")?.Split(" ").ToList() ?? new List<string>(),
					DoorDevice = GetAttributeValue(item, "doorDevice")?.Split(" ").ToList() ?? new List<string>(),
					DoneOkDevice = GetAttributeValue(item, "doneOkDevice")?.Split(" ").ToList() ?? new List<string>()
				};
				AddSectionButtons(rootElement, keyboardConfig, section);
				keyboardConfig.Sections.Add(section);
			});

			// A single apt element also becomes a section, with Id fixed to "1" and the extra
			// LeakageSound field. It is added after any section elements and apart from them, even
			// when one of those also has id 1.
			XElement? apt = rootElement.Element("apt");
			if (apt == null)
			{
				return;
			}
			var section0 = new XmlSection()
			{
				Id = "1",
				Zone = GetAttributeValue(apt, "zone"),
				FireZone = GetAttributeValue(apt, "fireZone")?.Split(" ").ToList() ?? new List<string>(),
				LeakageDevice = GetAttributeValue(apt, "leakageDevice")?.Split(" ").ToList() ?? new List<string>(),
				DoorDevice = GetAttributeValue(apt, "doorDevice")?.Split(" ").ToList() ?? new List<string>(),
				DoneOkDevice = GetAttributeValue(apt, "doneOkDevice")?.Split(" ").ToList() ?? new List<string>(),
				LeakageSound = GetAttributeValue(apt, "leakageSound")
			};
			AddSectionButtons(rootElement, keyboardConfig, section0);
			keyboardConfig.Sections.Add(section0);
		}

		/// <summary>
		/// Looks for per-section elements named by a prefix plus the section Id, e.g. start2 for
		/// section 2. Start, stop, autoOff and autoOn fall back to the shared key_start, key_stop,
		/// key_auto_off and key_auto_on, so with several sections one shared element gives one key
		/// per section; reset has no fallback. When a key is built, Convert.ToInt32 reads a null Id
		/// as 0.
		/// </summary>
		private static void AddSectionButtons(XContainer rootElement, KeyboardConfig keyboardConfig, XmlSection section)
		{
			XElement? keyReset = rootElement.Element("reset" + section.Id);
			if (keyReset != null)
			{
				keyboardConfig.Keys.Add(new XmlKey
				{
					Id = Convert.ToInt32(section.Id),
					Type = EKeyType.ResetSection,
					Access = GetAttributeValue(keyReset, "access")
				});
			}

			XElement? keyStart = rootElement.Element("start" + section.Id) ?? rootElement.Element("key_start");
			if (keyStart != null)
			{
				keyboardConfig.Keys.Add(new XmlKey
				{
					Id = Convert.ToInt32(section.Id),
					Type = EKeyType.StartSection,
					Access = GetAttributeValue(keyStart, "access")
				});
			}

			XElement? keyStop = rootElement.Element("stop" + section.Id) ?? rootElement.Element("key_stop");
			if (keyStop != null)
			{
				keyboardConfig.Keys.Add(new XmlKey
				{
					Id = Convert.ToInt32(section.Id),
					Type = EKeyType.StopSection,
					Access = GetAttributeValue(keyStop, "access")
				});
			}

			XElement? keyAutoOff = rootElement.Element("autoOff" + section.Id) ?? rootElement.Element("key_auto_off");
			if (keyAutoOff != null)
			{
				keyboardConfig.Keys.Add(new XmlKey
				{
					Id = Convert.ToInt32(section.Id),
					Type = EKeyType.AutoOffSection,
					Access = GetAttributeValue(keyAutoOff, "access")
				});
			}

			XElement? keyAutoOn = rootElement.Element("autoOn" + section.Id) ?? rootElement.Element("key_auto_on");
			if (keyAutoOn != null)
			{
				keyboardConfig.Keys.Add(new XmlKey
				{
					Id = Convert.ToInt32(section.Id),
					Type = EKeyType.AutoOnSection,
					Access = GetAttributeValue(keyAutoOn, "access")
				});
			}
		}

		/// <summary>
		/// Used by both the panel and the keyboard import through LineRootConfig. Unlike AddKey, a
		/// button without an action is still added, with an empty Action and no Elements; Enable is
		/// split on spaces and is empty when absent.
		/// </summary>
		private static void AddIButtons(XContainer rootElement, LineRootConfig keyboardConfig)
		{
			rootElement.Elements("iButton").ForEachM(button =>
			{
				List<string>? actionsString = button.GetAttributeValue("action")?.Split(' ').ToList();
				var actionString = string.Empty;
				string[] elements = new string[] { };
				if (actionsString != null)
				{
					actionString = actionsString.First();
					actionsString.RemoveAt(0);
					elements = actionsString.ToArray();
				}
				keyboardConfig.Buttons.Add(new XmlButton
				{
					Code = GetAttributeValue(button, "code"),
					Enable = GetAttributeValue(button, "enable")?.Split(" ").ToList() ?? new List<string>(),
					Action = actionString,
					Elements = elements
				});
			});
		}

		/// <summary>
		/// DeviceType comes from the first DeviceInfos entry whose TypeString equals the root type
		/// attribute; First throws InvalidOperationException when no entry matches, so an unknown
		/// keyboard type stops the whole import.
		/// </summary>
		private static KeyboardConfig CreateKeyboardConfig(XElement rootElement)
		{
			return new KeyboardConfig
			{
				DeviceType = DeviceInfoHelper.DeviceInfos.First(item => item.Value.TypeString == GetAttributeValue(rootElement, "type")).Key,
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
		/// Unlike the panel and keyboard paths, this does not check for a null root. The returned
		/// test string is always empty.
		/// </summary>
		public static (ModbusConfig config, string? test) GetModbusConfig(XElement rootElement)
		{
			var modbusConfig = CreateModbusConfig(rootElement);

			rootElement.Elements("tag").ForEachM(item => modbusConfig.Tags.Add(AddTag(item)));
			return (modbusConfig, string.Empty);
		}

		private static ModbusConfig CreateModbusConfig(XElement rootElement)
		{
			return new ModbusConfig
			{
				Serial = GetAttributeValue(rootElement, "serial"),
				Type = GetAttributeValue(rootElement, "type"),
				PanelId = GetAttributeValue(rootElement, "panelId"),
				ModbusBaud = GetAttributeValue(rootElement, "modbus_baud"),
				ModbusParity = GetAttributeValue(rootElement, "modbus_parity"),
				CheckConnectRs1 = GetAttributeValue(rootElement, "checkConnectRs1"),
				CheckConnectRs2 = GetAttributeValue(rootElement, "checkConnectRs2")
			};
		}

		/// <summary>
		/// All three fields stay raw strings; GetModbusConfig adds the result to Tags.
		/// </summary>
		private static Tag AddTag(XElement element)
		{
			return new Tag
			{
				Type = GetAttributeValue(element, "type"),
				Panel = GetAttributeValue(element, "panel"),
				Address = GetAttributeValue(element, "address")
			};
		}
	}
}
