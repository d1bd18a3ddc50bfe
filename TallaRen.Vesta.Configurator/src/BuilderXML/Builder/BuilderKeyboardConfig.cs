/*
 * Turns a keyboard's database entity into the KeyboardConfig object used for its XML
 * configuration. BuildKeyboardConfig fills the header fields and packs the password into the
 * auxiliary bytes. It adds one panel entry per root device, then calls the private extension
 * methods in a fixed order: public LEDs, LEDs, keys, sections and iButtons. Keys and iButtons both
 * write to Buttons. AddKeys merges entries by code, while AddIButtons, running last, appends after
 * them without merging.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Vesta.Configurator.BuilderXML.Builder
{
    internal static class BuilderKeyboardConfig
    {
        /// <summary>
        /// The format number is written as its decimal string, and each entry of rootDevices
        /// becomes one panel, in list order. The manager is passed on only to AddPublicLeds, which
        /// uses it to look up devices by address.
        /// </summary>
        internal static KeyboardConfig BuildKeyboardConfig(Keyboard keyboard, uint format, List<TallaRen.Vesta.Vesta.DB.Entities.Devices.Device> rootDevices, IRepositoryManager manager)
        {
            KeyboardConfig keyboardConfig;
            var deviceInfo = DeviceInfoHelper.DeviceInfos[keyboard.Device.Type];
            // One int per packed password byte, so the password string can hold at most four
            // characters; a fifth would index past the end of this array.
            int[] pass = new int[2];
            if (!string.IsNullOrEmpty(keyboard.Device.Setting.PasswordConfig))
            {
                // Each character is read as a decimal digit; the four digits are packed two per
                // byte, high nibble first (e.g. "1234" gives 0x12 0x34), as ImportXML reads them.
                keyboard.Device.Setting.PasswordConfig.ForEach((s, i) => { pass[i / 2] |= (s - '0') << (i % 2 == 0 ? 4 : 0); });
            }

            keyboardConfig = new KeyboardConfig
            {
                Format = format.ToString(),
                Serial = keyboard.Device.SerialNumber,
                Type = deviceInfo.TypeString ?? string.Empty,
                PanelId = keyboard.Device.Address.ToString(),
                CheckConnectRs1 = keyboard.CheckConnectRs1 ? "1" : "0",
                CheckConnectRs2 = keyboard.CheckConnectRs2 ? "1" : "0",
                CheckLoopRs = keyboard.CheckLoopRs ? "1" : "0", 
                DeviceType = keyboard.Device.Type,
            };

            // The packed password goes into the last two auxiliary bytes. An empty or missing
            // password leaves both at zero.
            keyboardConfig.AuxDate[62] = (byte)pass[0];
            keyboardConfig.AuxDate[63] = (byte)pass[1];
            // Single requires exactly one public LED of each of these three types and throws if
            // one is absent or repeated.
            var powerLed = keyboard.PublicLeds.Single(item => item.Type == ELedType.Power);
            var issueLed = keyboard.PublicLeds.Single(item => item.Type == ELedType.Issue);
            var alarmLed = keyboard.PublicLeds.Single(item => item.Type == ELedType.Alarm);
            // A LED counts as local ("1") only when its fail type is ControlPanel; any other fail
            // type gives "0".
            keyboardConfig.LedBadIsLocal = issueLed.FailType == EFailType.ControlPanel ? "1" : "0";
            keyboardConfig.LedFireIsLocal = alarmLed.FailType == EFailType.ControlPanel ? "1" : "0";
            rootDevices.ForEach(item =>
            {
                // A panel shows messages when the power LED lists a device whose Address string
                // equals this root device's address as text. For example, root address 3 matches
                // an LED device address "3".
                keyboardConfig.Panels.Add(new XmlPanel(item.Address, item.SerialNumber,  item.DeviceType.Mode, item.TextForLoading) { ShowMsg = powerLed.Devices.Any(i => item.Address.ToString() == i.Address) ? "1" : "0" });
            });
            keyboardConfig.AddPublicLeds(keyboard, manager);
            keyboardConfig.AddLeds(keyboard);
            keyboardConfig.AddKeys(keyboard);
            keyboardConfig.AddSections(keyboard);
            keyboardConfig.AddIButtons(keyboard);
            return keyboardConfig;
        }
        /// <summary>
        /// Adds one XmlPublicLed per public LED, in the keyboard's order. The Device field holds
        /// space-separated address strings, or is empty when the LED has no devices.
        /// </summary>
        private static void AddPublicLeds(this KeyboardConfig keyboardConfig, [NotNull] Keyboard keyboard, IRepositoryManager manager)
        {
            keyboard.PublicLeds.ForEach(item =>
            {
                var stringJoin = string.Empty;
                if (item.Devices.Any())
                {
                    if (item.Type == ELedType.Power)
                    {
                        // For the power LED, root devices are skipped. Each other device is looked
                        // up in manager.AllDevices by address string, and only its enabled
                        // children of the two RS485 line types are listed. A device not found
                        // contributes nothing. Example: device "2" with an enabled line "2.1" and
                        // a disabled line "2.2" yields "2.1".
                        stringJoin = string.Join(" ", item.Devices.Where(e => !e.Device.DeviceType.IsRootDevice)
                            .SelectMany(dev =>
                            {
                                var device = manager.AllDevices.FirstOrDefault(it => it.AddressString == dev.AddressString);
                                return device?.Children.Where(it => it.State && (it.Type == EDeviceType.KeyboardRs485LineRs 
                                                                                 || it.Type == EDeviceType.KeyboardRs485LineRs_FB)).Select(it => it.AddressString)
                                       ?? Enumerable.Empty<string>();
                            }));
                    }
                    else
                    {
                        // Every other LED type lists its own devices' addresses as given, e.g. "1
                        // 4".
                        stringJoin = string.Join(" ", item.Devices.Select(dev => dev.AddressString));
                    }
                }
                // For the Issue LED, Use comes from FailType rather than the Use flag, so FailType
                // None gives "0" whatever Use holds.
                if (item.Type != ELedType.Issue)
                {
                    keyboardConfig.PublicLeds.Add(new XmlPublicLed
                    {
                        Type = item.Type,
                        Sound = item.Sound ? "1" : "0",
                        Use = item.Use ? "1" : "0",
                        Device = stringJoin,
                    });
                }
                else
                {
                    keyboardConfig.PublicLeds.Add(new XmlPublicLed
                    {
                        Type = item.Type,
                        Sound = item.Sound ? "1" : "0",
                        Use = item.FailType != EFailType.None ? "1" : "0",
                        Device = stringJoin,
                    });
                }
            });
        }

        /// <summary>
        /// Adds one XmlLed per keyboard LED. In Device mode only enabled devices are listed; in
        /// Zone mode every zone is listed; any other mode leaves Elements empty.
        /// </summary>
        private static void AddLeds(this KeyboardConfig keyboardConfig, Keyboard keyboard)
        {
            keyboard.Leds.ForEach(item =>
            {
                var xmlLed = new XmlLed
                {
                    Id = item.Address,
                    Mode = item.Mode.GetModeString(),
                    Sound = item.Sound ? "1" : "0",
                };
                xmlLed.Elements = item.ESwitchElement switch
                {
                    ESwitchElement.Device => item.DeviceLogicalElements.Where(i => i.Device.State).Select(i => i.AddressString).ToArray(),
                    ESwitchElement.Zone => item.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                    _ => new List<string>().ToArray()
                };
                keyboardConfig.Leds.Add(xmlLed);
            });
        }
        /// <summary>
        /// Adds one XmlKey per key, chosen and filtered the same way as the LEDs. The key's access
        /// keys are folded into Buttons by code.
        /// </summary>
        private static void AddKeys(this KeyboardConfig keyboardConfig, Keyboard keyboard)
        {
            keyboard.Keys.ForEach(item =>
            {
                var xmlKey = new XmlKey
                {
                    Id = item.Address,
                    Type = item.Type,
                    Access = item.Access.GetActionString(),
                    Action = item.Action.GetActionString(),
                };
                xmlKey.Elements = item.ESwitchElement switch
                {
                    ESwitchElement.Device => item.DeviceLogicalElements.Where(i => i.Device.State).Select(i => i.AddressString).ToArray(),
                    ESwitchElement.Zone => item.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                    _ => new List<string>().ToArray()
                };
                keyboardConfig.Keys.Add(xmlKey);

                item.AccessKeys.ForEach(it =>
                {
                    // Buttons are matched by code across all keys, so a code shared by several
                    // keys becomes a single button.
                    var xmlButton = keyboardConfig.Buttons.FirstOrDefault(i => i.Code == it.Code);
                    if (xmlButton == null)
                    {
                        // The first key to use a code sets the button's action and elements from
                        // its own access key.
                        var button = new XmlButton
                        {
                            Code = it.Code,
                            Action = it.Action.GetActionString(),
                        };
                        button.Elements = it.ESwitchElement switch
                        {
                            ESwitchElement.Device => it.DeviceLogicalElements.Where(i => i.Device.State).Select(i => i.AddressString).ToArray(),
                            ESwitchElement.Zone => it.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                            _ => new List<string>().ToArray()
                        };
                        // Enable starts with this key's type string, built from its type, address
                        // and the keyboard's device type.
                        button.Enable = [item.Type.GetTypeString(item.Address, keyboard.Device.Type)];
                        keyboardConfig.Buttons.Add(button);
                    }
                    else
                    {
                        // Later keys with the same code only add their type string to Enable;
                        // their action and elements are ignored. Example: code "A1" under keys 1
                        // and 2 gives one button whose Enable holds both keys' strings, with key
                        // 1's action.
                        xmlButton.Enable.Add(item.Type.GetTypeString(item.Address, keyboard.Device.Type));
                    }
                });
            });
        }
        /// <summary>
        /// Adds one XmlSection per section. Zone is empty when the section has none. Fire zones are
        /// listed unfiltered, while leakage, door and done-ok devices are listed only when enabled.
        /// </summary>
        private static void AddSections(this KeyboardConfig keyboardConfig, Keyboard keyboard)
        {
            keyboard.Sections.ForEach(item =>
            {
                keyboardConfig.Sections.Add(new XmlSection
                {
                    Id = item.Address.ToString(),
                    Zone = item.Zone?.AddressString ?? string.Empty,
                    FireZone = item.FireZones.Select(i => i.AddressString).ToList(),
                    LeakageDevice = item.LeakageDevices.Where(i => i.State).Select(i => i.AddressString).ToList(),
                    DoorDevice = item.DoorDevices.Where(i => i.State).Select(i => i.AddressString).ToList(),
                    DoneOkDevice= item.DoneOkDevices.Where(i => i.State).Select(i => i.AddressString).ToList(),
                    LeakageSound = item.LeakageSound ? "1" : "0"
                });
            });
        }

        /// <summary>
        /// Takes the base LineRootConfig and appends each keyboard-level access key as a new button
        /// without looking for an existing code. A code already added by AddKeys therefore appears
        /// twice. Unlike the other builders, Device mode here lists devices whatever their State.
        /// </summary>
        private static void AddIButtons(this LineRootConfig keyboardConfig, Keyboard keyboard)
        {
            keyboard.AccessKeys.ForEach(item =>
            {
                var xmlButton = new XmlButton
                {
                    Code = item.Code,
                    Action = item.Action.GetActionString(),
                };
                xmlButton.Elements = item.ESwitchElement switch
                {
                    ESwitchElement.Device => item.DeviceLogicalElements.Select(i => i.AddressString).ToArray(),
                    ESwitchElement.Zone => item.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                    _ => new List<string>().ToArray()
                };
                keyboardConfig.Buttons.Add(xmlButton);
            });
        }
    }
}
