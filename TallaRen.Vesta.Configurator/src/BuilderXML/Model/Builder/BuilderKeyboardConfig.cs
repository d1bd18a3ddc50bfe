/*
 * Builds the keyboard section of the connection configuration, mapping a stored Keyboard entity
 * and its related records into a KeyboardConfig of XML model objects. BuildKeyboardConfig fills
 * the header fields, the two password slots and one panel per root device, then runs the private
 * extension helpers in a fixed order to append public LEDs, LEDs, keys, sections and buttons. The
 * helpers share only the KeyboardConfig being filled. Buttons are written by two helpers: AddKeys
 * first merges them by code, then AddIButtons appends the keyboard's own access keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Configurator.Annotations;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Base;
using TallaRen.Vesta.Configurator.BuilderXML.Model.FileModels.ConfigConnectionFile;
using TallaRen.Vesta.Configurator.BuilderXML.Model.FileModels.ConfigConnectionFile.Keyboard;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;

namespace TallaRen.Vesta.Configurator.BuilderXML.Model.Builder;

/// <summary>
/// Stateless mapper whose only entry point is BuildKeyboardConfig; the private helpers append to
/// lists on the config passed to them.
/// </summary>
internal static class BuilderKeyboardConfig
{
    /// <summary>
    /// Flags are written as "1"/"0" strings and numbers via ToString. The keyboard must have
    /// exactly one Power, one Fault and one Fire public LED, otherwise Single throws. The manager
    /// is only used to resolve children of devices bound to the Power LED.
    /// </summary>
    internal static KeyboardConfig BuildKeyboardConfig(Keyboard keyboard, uint format, List<Device> rootDevices, IRepositoryManager manager)
    {
        // The indexer is used directly, so a device type missing from DeviceInfos stops the build
        // with an exception.
        var deviceInfo          = EntitiesHelper.DeviceTypeHelper.DeviceInfos[keyboard.Device.Type];
        // Two password slots that stay 0 when the configured password is null or empty.
        var pass                = new [] { 0, 0 };

        // Замена не числоваых символов в пароле
        if (!string.IsNullOrEmpty(keyboard.Device.Setting.PasswordConfig))
        {
            // Each character and its position fill the matching slot.
            keyboard.Device.Setting.PasswordConfig.ForEach((c, i) =>
            {
                if (!int.TryParse(c.ToString(), out var num))
                {
                    // A non-digit becomes 0x55 plus its position, so for the password "7x" slot 0
                    // gets 7 and slot 1 gets 0x56.
                    pass[i] = 0x55 + i;
                }
                else
                {
                    pass[i] = num;
                }
            });
        }

        var keyboardConfig = new KeyboardConfig
                             {
                                 Format             = format.ToString(),
                                 Serial             = keyboard.Device.SerialNumber,
                                 Type               = deviceInfo.TypeString ?? string.Empty,
                                 PanelId            = keyboard.Device.Address.ToString(),
                                 CheckConnectRs1    = keyboard.CheckConnectRs1 ? "1" : "0",
                                 CheckConnectRs2    = keyboard.CheckConnectRs2 ? "1" : "0",
                                 CheckLoopRs        = keyboard.CheckLoopRs ? "1" : "0",
                                 DeviceType         = keyboard.Device.Type,
                             };
        // The two password values are stored as bytes at positions 62 and 63 of AuxDate.
        keyboardConfig.AuxDate[62] = (byte)pass[0];
        keyboardConfig.AuxDate[63] = (byte)pass[1];
        // The Power LED is kept because its device list decides ShowMsg for each panel below.
        var powerLed = keyboard.PublicLeds.Single(item => item.Type == ELedType.Power);
        var buff = keyboard.PublicLeds.Single(item => item.Type == ELedType.Fault);
        var fire = keyboard.PublicLeds.Single(item => item.Type == ELedType.Fire);
        // The Fault LED's local flag comes from its FailType, not from its Use flag.
        keyboardConfig.LedBadIsLocal = buff.FailType == EFailType.Local ? "1" : "0";
        keyboardConfig.LedFireIsLocal = fire.FailType == EFailType.Local ? "1" : "0";
        // Each root device becomes a panel. ShowMsg is "1" when the Power LED lists a device whose
        // Address string equals the panel address as text, so root device 3 matches an entry with
        // Address "3".
        rootDevices.ForEach(item =>
        {
            keyboardConfig.Panels.Add(new XmlPanel(
                                          item.Address,
                                          item.SerialNumber,
                                          item.DeviceType.Mode,
                                          item.TextForLoading
                                      )
                                      {
                                          ShowMsg = powerLed.Devices.Any(i => item.Address.ToString() == i.Address) ? "1" : "0"
                                      });
        });
        
        // The order matters for Buttons: AddKeys creates and merges buttons by code before
        // AddIButtons appends the keyboard's own access keys.
        keyboardConfig.AddPublicLeds(keyboard, manager);
        keyboardConfig.AddLeds(keyboard);
        keyboardConfig.AddKeys(keyboard);
        keyboardConfig.AddSections(keyboard);
        keyboardConfig.AddIButtons(keyboard);
        
        return keyboardConfig;
    }
    
    /// <summary>
    /// Adds one XmlPublicLed per public LED, with its bound devices as a space-separated address
    /// list that is empty when no devices are bound.
    /// </summary>
    private static void AddPublicLeds(this KeyboardConfig keyboardConfig, [NotNull] Keyboard keyboard, IRepositoryManager manager)
    {
        keyboard.PublicLeds.ForEach(item =>
        {
            var devices = string.Empty;

            if (item.Devices.Any())
            {
                // For the Power LED, root devices are skipped here because they already drive
                // ShowMsg on the panels. The remaining devices are expanded into their own
                // children.
                if (item.Type == ELedType.Power)
                {
                    devices = string.Join(" ",
                                          item.Devices.Where(i => !i.Device.DeviceType.IsRootDevice)
                                              .SelectMany(dev =>
                                              {
                                                  // The device is found again in the repository by
                                                  // address string. If there is no match it adds
                                                  // nothing rather than failing.
                                                  var innerDevice = manager.AllDevices.FirstOrDefault(it => it.AddressString == dev.AddressString);
                                                  if (innerDevice == null)
                                                  {
                                                      return Enumerable.Empty<string>();
                                                  }

                                                  // Only active children of type EXD or UEM are
                                                  // listed. A device with active EXD child "1.2" and
                                                  // inactive UEM child "1.3" yields "1.2".
                                                  return innerDevice.Children
                                                                    .Where(it => it.State && it.Type is EDeviceType.EXD 
                                                                                                     or EDeviceType.UEM)
                                                                    .Select(it => it.AddressString);
                                              }));
                }
                else
                {
                    // Every other LED type lists the addresses of all its bound devices, without
                    // any State filter.
                    devices = string.Join(" ", item.Devices.Select(dev => dev.AddressString));
                }
            }

            // For the Fault LED, Use is "1" whenever its FailType is anything other than None, and
            // its own Use flag is ignored.
            keyboardConfig.PublicLeds.Add(
                                          item.Type != ELedType.Fault
                                              ? new XmlPublicLed
                                                {
                                                    Type   = item.Type,
                                                    Sound  = item.Sound ? "1" : "0",
                                                    Use    = item.Use ? "1" : "0",
                                                    Device = devices,
                                                }
                                              : new XmlPublicLed
                                                {
                                                    Type   = item.Type,
                                                    Sound  = item.Sound ? "1" : "0",
                                                    Use    = item.FailType != EFailType.None ? "1" : "0",
                                                    Device = devices,
                                                }
                                         );
        });
    }

    /// <summary>
    /// Adds one XmlLed per keyboard LED. The element list depends on what the LED is switched to:
    /// active devices only, all zones, or nothing.
    /// </summary>
    private static void AddLeds(this KeyboardConfig keyboardConfig, Keyboard keyboard)
    {
        keyboard.Leds.ForEach(item =>
        {
            keyboardConfig.Leds.Add(new XmlLed
                                    {
                                        Id    = item.Address,
                                        Mode  = ELedModConverter.GetModeString(item.Mode),
                                        Sound = item.Sound ? "1" : "0",
                                        Elements = item.ESwitchElement switch
                                                   {
                                                       ESwitchElement.Device =>
                                                           item.DeviceLogicalElements.Where(i => i.Device.State).Select(i => i.AddressString).ToArray(),
                                                       ESwitchElement.Zone => item.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                                                       _                   => new List<string>().ToArray()
                                                   }
                                    });
        });
    }

    /// <summary>
    /// Adds one XmlKey per key and collects the key's access keys into Buttons, sharing a single
    /// button per code across all keys.
    /// </summary>
    private static void AddKeys(this KeyboardConfig keyboardConfig, Keyboard keyboard)
    {
        keyboard.Keys.ForEach(item =>
        {
            keyboardConfig.Keys.Add(new XmlKey
                                    {
                                        Id = item.Address,
                                        Type = item.Type,
                                        Access = EKeyAccessConverter.GetActionString(item.Access),
                                        Action = EKeyActionConverter.GetActionString(item.Action),
                                        Elements = item.ESwitchElement switch
                                                   {
                                                       ESwitchElement.Device =>
                                                           item.DeviceLogicalElements.Where(i => i.Device.State).Select(i => i.AddressString).ToArray(),
                                                       ESwitchElement.Zone => item.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                                                       _                   => new List<string>().ToArray()
                                                   }
                                    });
            
            // Buttons are looked up by code, so an access key code shared by several keys yields
            // one button.
            item.AccessKeys.ForEach(it =>
            {
                var btn = keyboardConfig.Buttons.FirstOrDefault(i => i.Code == it.Code);
                if (btn == null)
                {
                    // The first key that uses a code sets the button's action and elements and
                    // starts its Enable list with this key's type string.
                    keyboardConfig.Buttons.Add(new XmlButton
                                               {
                                                   Code     = it.Code,
                                                   Action   = EAccessKeyActionConverter.GetActionString(it.Action),
                                                   Elements = it.ESwitchElement switch
                                                              {
                                                                  ESwitchElement.Device =>
                                                                      it.DeviceLogicalElements.Where(i => i.Device.State).Select(i => i.AddressString).ToArray(),
                                                                  ESwitchElement.Zone => it.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                                                                  _                   => new List<string>().ToArray()
                                                              },
                                                   Enable = new List<string> { EKeyTypeConverter.GetTypeString(item.Type, item.Address, keyboard.Device.Type) }
                                               });
                }
                else
                {
                    // Later keys with the same code only add their type string to Enable. Their
                    // action and elements are not used, so keys 1 and 2 sharing code "A1" give one
                    // button with two Enable entries and key 1's elements.
                    btn.Enable.Add(EKeyTypeConverter.GetTypeString(item.Type, item.Address, keyboard.Device.Type));
                }
            });
        });
    }

    /// <summary>
    /// Adds one XmlSection per section. A missing zone becomes an empty string. Leakage, door and
    /// done-ok device lists keep only devices whose State is true, while fire zones are listed
    /// unfiltered.
    /// </summary>
    private static void AddSections(this KeyboardConfig keyboardConfig, Keyboard keyboard)
    {
        keyboard.Sections.ForEach(item =>
        {
            keyboardConfig.Sections.Add(new XmlSection
                                        {
                                            Id              = item.Address.ToString(),
                                            Zone            = item.Zone?.AddressString ?? string.Empty,
                                            FireZone        = item.FireZones.Select(i => i.AddressString).ToList(),
                                            LeakageDevice   = item.LeakageDevices.Where(i => i.State).Select(i => i.AddressString).ToList(),
                                            DoorDevice      = item.DoorDevices.Where(i => i.State).Select(i => i.AddressString).ToList(),
                                            DoneOkDevice    = item.DoneOkDevices.Where(i => i.State).Select(i => i.AddressString).ToList(),
                                            LeakageSound    = item.LeakageSound ? "1" : "0"
                                        });
        });
    }

    /// <summary>
    /// Written against LineRootConfig, so it works on the KeyboardConfig passed in. It appends one
    /// button per access key of the keyboard itself, with no lookup by code and no Enable entries.
    /// </summary>
    private static void AddIButtons(this LineRootConfig keyboardConfig, Keyboard keyboard)
    {
        keyboard.AccessKeys.ForEach(item =>
        {
            keyboardConfig.Buttons.Add(new XmlButton
                                       {
                                           Code = item.Code,
                                           Action = EAccessKeyActionConverter.GetActionString(item.Action),
                                           Elements = item.ESwitchElement switch
                                                      {
                                                          ESwitchElement.Device => item.DeviceLogicalElements.Select(i => i.AddressString).ToArray(),
                                                          ESwitchElement.Zone   => item.ZoneLogicalElements.Select(i => i.AddressString).ToArray(),
                                                          _                     => new List<string>().ToArray()
                                                      }
                                       });
        });
    }
}
