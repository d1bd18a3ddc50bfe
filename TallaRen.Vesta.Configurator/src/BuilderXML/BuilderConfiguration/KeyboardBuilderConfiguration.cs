/*
 * Builds a keyboard device from a parsed keyboard configuration and links its LEDs, keys, sections
 * and access keys to logical elements the repository manager already holds. Build or a direct
 * GetCompareKeyboard call creates the device and adds it to the builder's Devices. It then matches
 * address strings from the config against two lists taken from the manager: elements of active
 * devices that have a parent device, and zone elements that carry a ray or a group. Access keys
 * are shared across keyboards by code: an existing key is reused and new ones are queued in
 * AccessKeys. Save hands devices, logical elements and access keys to the manager in that order
 * and then calls its Save.
 */
namespace TallaRen.Vesta.Configurator.BuilderXML.BuilderConfiguration;

using System;
using System.Collections.Generic;
using System.Linq;
using Common.BuilderXML.Model;
using Common.BuilderXML.Model.Base;
using Common.Enums;
using Common.Enums.Converter;
using Common.Extensions;
using Vesta.DB;
using Vesta.DB.Entities;
using Vesta.DB.Entities.Devices;
using Vesta.DB.EntitiesHelper;

/// <summary>
/// The inherited Devices and AccessKeys lists collect what building creates, and Save passes them,
/// with LogicalElements, to the manager.
/// </summary>
internal sealed class KeyboardBuilderConfiguration : DefaultBuilderElement
{
    #region Constructors

    public KeyboardBuilderConfiguration(IRepositoryManager manager)
        : base(manager)
    {
    }

    #endregion

    #region Methods: Public

    /// <summary>
    /// Stores the display unit with its keyboard, its logical element and the new access keys;
    /// then writes the file.
    /// </summary>
    public override void Save()
    {
        Manager.AddNewDevices(Devices);
        Manager.AddLogicalElements(LogicalElements, true);
        // Only keys created outside compare mode are queued here; keys reused from the manager's
        // stored set are never queued again.
        AccessKeys.ForEach(Manager.AddAccessKey);
        Manager.Save();
    }

    /// <summary>
    /// With IsCompare true, the manager's stored access keys are not searched and new keys are not
    /// queued, but the device is still added to Devices and its logical element is still
    /// registered.
    /// </summary>
    public Device GetCompareKeyboard(KeyboardConfig keyboardConfig, bool IsCompare = false)
    {
        var device = DeviceTypeHelper.CreateDevice(keyboardConfig.DeviceType);
        // PanelId must be decimal integer text; int.Parse throws FormatException otherwise, and
        // "12" gives address 12.
        device.Address = int.Parse(keyboardConfig.PanelId);
        device.ChangeAddressString();
        device.SerialNumber = keyboardConfig.Serial;
        device.Type = keyboardConfig.DeviceType;
        device.Active = true;
        device.State = true;
        device.IsUniqTextForLoading = true;
        // The loading text comes from the Panels entry whose serial equals the keyboard's own
        // serial; with no such entry it is the empty string.
        device.TextForLoading = keyboardConfig.Panels.FirstOrDefault(item => item.Serial == keyboardConfig.Serial)?.TextForLoading ?? string.Empty;

        var keyboard = KeyboardHelper.AddKeyboard(device);
        this.BuildRootDevices(keyboardConfig, device, IsCompare);
        // Only the exact string "1" turns a flag on; "0", "true" or any other text gives false.
        keyboard.CheckConnectRs1 = keyboardConfig.CheckConnectRs1 == "1";
        keyboard.CheckConnectRs2 = keyboardConfig.CheckConnectRs2 == "1";
        keyboard.CheckLoopRs = keyboardConfig.CheckLoopRs == "1";

        // Convert.ToUInt32 throws when the value is not a non-negative number within the uint
        // range.
        keyboard.Format = Convert.ToUInt32(keyboardConfig.Format);
        device.Keyboard = keyboard;

        // The device is added before the panel lookup below, so a panel entry carrying the
        // keyboard's own serial resolves to this device.
        this.Devices.Add(device);

        this.AddLogicalDevice(device);

        // Single throws unless the new keyboard has exactly one KeyboardConnect public LED; that
        // LED collects the first logical element of each panel flagged with ShowMsg "1".
        var powerLed = keyboard.PublicLeds.Single(item => item.Type == ELedType.KeyboardConnect);
        keyboardConfig.Panels.ForEach(item =>
        {
            if (item.ShowMsg != "1")
            {
                return;
            }

            // Devices built in this session take precedence over stored panels with the same
            // serial; a serial found in neither place is skipped without error.
            var keyboardPanel = this.Devices.FirstOrDefault(it => item.Serial == it.SerialNumber) ?? this.Manager.Panels.FirstOrDefault(it => it.SerialNumber == item.Serial);
            if (keyboardPanel != null)
            {
                powerLed.Devices.Add(keyboardPanel.LogicalElements.First());
            }
        });

        // Both lists are built once and shared by all the Update calls below; each address string
        // in the config is looked up in one of them by exact AddressString equality, and strings
        // with no match are dropped.
        var devices = this.Manager.AllLogicalElements.Where(i => i.Device?.Active == true && i.Parent?.Device != null).ToList();
        var zones = this.Manager.AllLogicalElements.Where(i => i.Ray != null || i.Group != null).ToList();
        UpdateLeds(keyboardConfig, keyboard, devices, zones);
        UpdateKeys(keyboardConfig, keyboard, devices, zones);
        UpdatePublicLeds(keyboardConfig, keyboard, devices);
        // The arguments go zones first, then devices, matching UpdateSection's parameter order.
        UpdateSection(keyboardConfig, keyboard, zones, devices);
        this.UpdateButton(keyboardConfig, keyboard, devices, zones, IsCompare);

        return device;
    }

    #endregion

    #region Methods: Protected virtual

    /// <summary>
    /// The cast throws InvalidCastException for any other RootConfig. After the build, every panel
    /// that shows messages from rootDevice is also made to show messages from the new keyboard.
    /// </summary>
    public override void Build(RootConfig config, Device rootDevice)
    {
        var device = this.GetCompareKeyboard((KeyboardConfig)config);
        this.Manager.AllDevices.Where(item => item is Panel panel && panel.ShowMsgDevices.Contains(rootDevice)).ForEach(item =>
        {
            if (item is Panel panel)
            {
                panel.ShowMsgDevices.Add(device);
            }
          });
    }

    #endregion

    #region Methods: Private

    /// <summary>
    /// Each LED entry is applied to the keyboard LED with the same address, and First throws if the
    /// id matches none. The LED's own ESwitchElement decides whether the entry's elements are read
    /// as device or zone addresses; any other value leaves the LED unlinked.
    /// </summary>
    private static void UpdateLeds(KeyboardConfig keyboardConfig, Keyboard keyboard, IEnumerable<LogicalElement> devices, IEnumerable<LogicalElement> zones)
    {
        keyboardConfig.Leds.ForEach(item =>
        {
            var led = keyboard.Leds.First(i => i.Address == item.Id);
            led.Sound = item.Sound == "1";
            led.Mode = item.Mode.GetModeEnum();
            switch (led.ESwitchElement)
            {
                case ESwitchElement.Devices:
                    item.Elements.ForEach(i =>
                    {
                        // The first element with an equal AddressString is used; repeated
                        // addresses in the entry are added again.
                        var logicalElement = devices.FirstOrDefault(it => i == it.AddressString);
                        if (logicalElement == null)
                        {
                            return;
                        }

                        led.DeviceLogicalElements.Add(logicalElement);
                        // "alarmDevice" is written for the power-input mode too: a LED bound to a
                        // device that powers keyboards switches to it; later elements keep that mode.
                        if (led.Mode == ELedMode.AlarmDevice && logicalElement.Device.DeviceType.PowerKeyboardDevice)
                        {
                            led.Mode = ELedMode.PowerDevice;
                        }
                    });
                    break;
                case ESwitchElement.Zones:
                    item.Elements.ForEach(i =>
                    {
                        var logicalElement = zones.FirstOrDefault(it => i == it.AddressString);
                        if (logicalElement != null)
                        {
                            led.ZoneLogicalElements.Add(logicalElement);
                        }
                    });
                    break;
            }
        });
    }

    private static void UpdateKeys(KeyboardConfig keyboardConfig, Keyboard keyboard, IEnumerable<LogicalElement> devices, IEnumerable<LogicalElement> zones)
    {
        keyboardConfig.Keys.ForEach(item =>
        {
            // Address0 keys are matched by address and type, and every other key only by type. For
            // those, the first key of that type is used and the entry's Id is ignored.
            var key = item.Type == EKeyType.Address0 ? keyboard.Keys.First(i => i.Address == item.Id && i.Type == EKeyType.Address0) : keyboard.Keys.First(i => i.Type == item.Type);
            key.Access = item.Access.GetAccessEnum();
            key.Action = EKeyActionConverter.GetActionEnum(item.Action);
            // A null or empty element list leaves the key with only its access level and action
            // set.
            if (item.Elements?.Any() != true)
            {
                return;
            }

            // "resetZone all" comes as the action "resetZone" with the element "all": the general
            // reset, so no element links are made.
            if (item.Elements?.First() == "all")
            {
                key.Action = EKeyAction.ResetZoneAll;
                return;
            }

            // The key's ESwitchElement decides whether links go to DeviceLogicalElements or
            // ZoneLogicalElements; no duplicate check is made.
            switch (key.ESwitchElement)
            {
                case ESwitchElement.Devices:
                    item.Elements?.ForEach(i =>
                        {
                            var logicalElement = devices.FirstOrDefault(it => i == it.AddressString);
                            if (logicalElement != null)
                            {
                                key.DeviceLogicalElements.Add(logicalElement);
                            }
                        });
                    break;
                case ESwitchElement.Zones:
                    item.Elements?.ForEach(i =>
                        {
                            var zone = zones.FirstOrDefault(it => i == it.AddressString);
                            if (zone != null)
                            {
                                key.ZoneLogicalElements.Add(zone);
                            }
                        });
                    break;
            }
        });
    }

    private static void UpdatePublicLeds(KeyboardConfig keyboardConfig, Keyboard keyboard, IEnumerable<LogicalElement> devices)
    {
        keyboardConfig.PublicLeds.ForEach(item =>
        {
            // First throws if the keyboard has no public LED of the entry's type.
            var publicLed = keyboard.PublicLeds.First(i => i.Type == item.Type);
            switch (publicLed.Type)
            {
                case ELedType.Attention:
                    // The keyboard-wide local flag wins over Use: LedBadIsLocal "1" gives Local
                    // whatever Use says, "0" with Use "1" gives Total, and both "0" give None.
                    // Attention and Fire set only FailType and leave Use as it was.
                    publicLed.FailType = keyboardConfig.LedBadIsLocal == "1" ? EFailType.Local : item.Use == "1" ? EFailType.Total : EFailType.None; break;
                case ELedType.Fire:
                    publicLed.FailType = keyboardConfig.LedFireIsLocal == "1" ? EFailType.Local : item.Use == "1" ? EFailType.Total : EFailType.None; break;

                default: publicLed.Use = item.Use == "1"; break;
            }

            publicLed.Sound = item.Sound == "1";

            if (!string.IsNullOrEmpty(item.Device))
            {
                // The Device value holds addresses separated by single spaces, so two such
                // addresses give two lookups.
                var addresses = item.Device.Split(" ").ToList();
                addresses.ForEach(i =>
                {
                    var logicalElement = devices.FirstOrDefault(it => i == it.AddressString);
                    if (logicalElement == null)
                    {
                        return;
                    }

                    // For the KeyboardConnect LED, the matched element's parent is stored instead,
                    // and only once. Other LEDs store the element itself and do not skip repeats.
                    if (publicLed.Type != ELedType.KeyboardConnect)
                    {
                        publicLed.Devices.Add(logicalElement);
                    }
                    else if (!publicLed.Devices.Contains(logicalElement.Parent))
                    {
                        publicLed.Devices.Add(logicalElement.Parent);
                    }
                });
            }
        });
    }

    private static void UpdateSection(KeyboardConfig keyboardConfig, Keyboard keyboard, IReadOnlyCollection<LogicalElement> zones, IReadOnlyCollection<LogicalElement> devices)
    {
        keyboardConfig.Sections.ForEach(item =>
        {
            // int.Parse throws on non-numeric ids, and First throws when no section has that
            // address.
            var section = keyboard.Sections.First(i => i.Address == int.Parse(item.Id));
            // Zone becomes the Group of the first matching element that has one, or null when none
            // matches, replacing any earlier value. The lists below are appended to, not replaced.
            section.Zone = zones?.FirstOrDefault(it => it.AddressString == item.Zone && it.Group != null)?.Group;
            // Only elements with a Ray contribute fire zones. The leakage, door and done-ok lists
            // likewise take only elements that have a Device.
            section.FireZones.AddRange(zones
                .Where(it => item.FireZone.Contains(it.AddressString) && it.Ray != null)
                .Select(it => it.Ray));
            section.LeakageDevices.AddRange(devices
                .Where(it => item.LeakageDevice.Contains(it.AddressString) && it.Device != null)
                .Select(it => it.Device));
            section.DoorDevices.AddRange(devices
                .Where(it => item.DoorDevice.Contains(it.AddressString) && it.Device != null)
                .Select(it => it.Device));

            section.DoneOkDevices.AddRange(devices
                .Where(it => item.DoneOkDevice.Contains(it.AddressString) && it.Device != null)
                .Select(it => it.Device));

            section.LeakageSound = item.LeakageSound == "0";
        });
    }

    private void UpdateButton(LineRootConfig keyboardConfig, Keyboard keyboard, IEnumerable<LogicalElement> devices, IEnumerable<LogicalElement> zones, bool IsCompare)
    {
        keyboardConfig.Buttons.ForEach(item =>
        {
            // The lookup checks the manager's stored keys first (skipped when comparing) and then
            // the keys this builder has queued. Two keyboards in one build with the same code
            // therefore share one AccessKey.
            AccessKey accessKey = null;
            if (!IsCompare)
            {
                accessKey = this.Manager.AllAccessKeys.FirstOrDefault(it => it.Code == item.Code);
            }

            if (accessKey == null)
            {
                accessKey = this.AccessKeys.FirstOrDefault(it => it.Code == item.Code);
            }

            // The action and element links are set only on a newly created key. A key found by
            // code keeps its existing action and links even if this button lists other ones.
            if (accessKey == null)
            {
                accessKey = new AccessKey { Code = item.Code, Action = EAccessKeyActionConverter.GetActionEnum(item.Action) };

                // "resetZone all" comes as the action "resetZone" with the element "all": the
                // general reset, so no device or zone links are added.
                if (item.Elements.Any() && item.Elements.First() == "all")
                {
                    accessKey.Action = EAccessKeyAction.ResetZoneAll;
                }
                else
                {
                    switch (accessKey.ESwitchElement)
                    {
                        case ESwitchElement.Devices:
                            item.Elements.ForEach(i =>
                            {
                                var logicalElement = devices.FirstOrDefault(it => i == it.AddressString);
                                if (logicalElement != null)
                                {
                                    accessKey.DeviceLogicalElements.Add(logicalElement);
                                }
                            });
                            break;
                        case ESwitchElement.Zones:
                            item.Elements.ForEach(i =>
                            {
                                var zone = zones.FirstOrDefault(it => i == it.AddressString);
                                if (zone != null)
                                {
                                    accessKey.ZoneLogicalElements.Add(zone);
                                }
                            });
                            break;
                    }
                }

                // In compare mode the new key is not queued, so a later button with the same code
                // in the same run creates a separate key.
                if (!IsCompare)
                {
                    this.AccessKeys.Add(accessKey);
                }
            }

            // Keys with no action (None, written without one: they unlock the keys they enable)
            // are not linked to this keyboard, though their enabled keys below are still collected.
            if (accessKey.Action != EAccessKeyAction.None)
            {
                accessKey.Keyboards.Add(keyboard);
            }

            // Each Enable string is tried against the patterns in order, and the first that leaves
            // a number wins: "key_4" becomes Address0 key 4, and "autoOn2" becomes AddresMinus2
            // key 2. Strings such as "key_start" fail every numeric parse and fall through to the
            // switch; unrecognised strings add nothing.
            item.Enable.ForEach(key =>
                {
                    if (FindAndAddKey(accessKey, keyboard, key, "key_", EKeyType.Address0))
                    {
                        return;
                    }

                    if (FindAndAddKey(accessKey, keyboard, key, "reset", EKeyType.AddressReset))
                    {
                        return;
                    }

                    if (FindAndAddKey(accessKey, keyboard, key, "start", EKeyType.Start))
                    {
                        return;
                    }

                    if (FindAndAddKey(accessKey, keyboard, key, "stop", EKeyType.Stop))
                    {
                        return;
                    }

                    if (FindAndAddKey(accessKey, keyboard, key, "autoOff", EKeyType.AddresMinus1))
                    {
                        return;
                    }

                    if (FindAndAddKey(accessKey, keyboard, key, "autoOn", EKeyType.AddresMinus2))
                    {
                        return;
                    }

                    switch (key)
                    {
                        case "key_reset":
                            accessKey.Keys.Add(keyboard.Keys.First(i => i.Type == EKeyType.Reset));
                            break;
                        case "key_test":
                            accessKey.Keys.Add(keyboard.Keys.First(i => i.Type == EKeyType.Test));
                            break;

                          case "key_start":
                              accessKey.Keys.Add(keyboard.Keys.First(i => i.Type == EKeyType.Start));
                              break;

                          case "key_stop":
                              accessKey.Keys.Add(keyboard.Keys.First(i => i.Type == EKeyType.Stop));
                              break;

                          case "key_auto_off":
                              accessKey.Keys.Add(keyboard.Keys.First(i => i.Type == EKeyType.AddresMinus1));
                              break;

                          case "key_auto_on":
                              accessKey.Keys.Add(keyboard.Keys.First(i => i.Type == EKeyType.AddresMinus2));
                              break;
                    }
                });
        });
    }

    /// <summary>
    /// Every occurrence of keyString is removed, not only a leading one, and the remainder must
    /// parse as an int. A failed parse returns false and leaves the key list untouched. A parsed
    /// address with no key of that type makes First throw.
    /// </summary>
    private static bool FindAndAddKey(AccessKey accessKey, Keyboard keyboard, string key, string keyString, EKeyType eKeyType)
    {
        if (!int.TryParse(key.Replace(keyString, string.Empty), out var address))
        {
            return false;
        }

        accessKey.Keys.Add(keyboard.Keys.First(i => i.Address == address && i.Type == eKeyType));
        return true;
    }
    #endregion
}
