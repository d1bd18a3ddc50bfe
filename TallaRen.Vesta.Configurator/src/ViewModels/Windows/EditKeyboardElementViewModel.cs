/*
 * Edits a range of keys and lamps on one keyboard at once. The constructor reads the keyboard and
 * the repository's devices and logical elements to build the candidate lists the view offers. The
 * view then sets a lamp mode or a key action and access, two address ranges for each, and the
 * chosen elements. Changing the mode or action empties those chosen lists. ApplyCommand is enabled
 * once a lamp mode, key action or key access is set, and writes the settings to each key or lamp
 * whose address lies in a range, spreading the chosen elements over the found addresses in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using ICommand = System.Windows.Input.ICommand;

namespace TallaRen.Vesta.Configurator.ViewModels.Windows
{
    public sealed class EditKeyboardElementViewModel : ViewModelBase
    {
        private ELedMode? ledMode;
        /// <summary>
        /// Every range bound starts at 1, so until the view sets them each range is the single
        /// address 1 and its length, Max - Min + 1, is 1.
        /// </summary>
        private int minLedNum = 1;
        private int maxLedNum = 1;
        private int minLedNum2 = 1;
        private int maxLedNum2 = 1;

        private int minKeyNum = 1;
        private int maxKeyNum = 1;
        private int minKeyNum2 = 1;
        private int maxKeyNum2 = 1;
        /// <summary>
        /// Nothing counts as no access chosen. While this is Nothing and keyAction and ledMode are
        /// null, CanApply keeps ApplyCommand disabled.
        /// </summary>
        private EKeyAccess keyAccess = EKeyAccess.Nothing;
        private EKeyAction? keyAction;

        public EditKeyboardElementViewModel(Keyboard keyboard, IRepositoryManager manager)
        {
            Keyboard    = keyboard;
            // The upper bound offered for lamp addresses is the number of lamps on the keyboard.
            // Keys count only entries of type Key, matching the filter OnApply uses to find them.
            MaxLed      = Keyboard.Leds.Count;
            MaxKey      = Keyboard.Keys.Count(item => item.Type == EKeyType.Key);
            // Only active devices of types other than the three listed control panels are kept,
            // and each contributes its first logical element. A device with no logical elements
            // makes First throw InvalidOperationException here.
            List<LogicalElement> foundLogicalElements = new(
            manager.AllDevices
                .Where(item => item.Active && item.Type is not EDeviceType.KeyboardControlPanel && item.Type is not EDeviceType.KeyboardControlPanelM && item.Type is not EDeviceType.KeyboardControlPanelM2)
                .Select(item => item.LogicalElements.First()));
            EntriesLed          = foundLogicalElements.Where(item => item.Device.DeviceType.EntryKeyboardDevice).ToList();
            // Unlike the other lists, this draws on all devices, inactive ones included, with no
            // panel type excluded; only the device type's PowerKeyboardDevice flag decides.
            PowerEntryLed       = manager.AllDevices.Where(item => item.DeviceType.PowerKeyboardDevice).Select(item => item.LogicalElements.First()).ToList();
            ExitsLed            = foundLogicalElements.Where(item => item.Device.DeviceType.ExitKeyboardDevice).ToList();
            // Every exit subset below is cut from ExitsLed, so it holds only active, non-panel
            // devices whose type is flagged as an exit keyboard device.
            ExitDeviceWithoutAMPCGeneral = ExitsLed.Where(item => item.Device.Type is not EDeviceType.KeyboardControlPanelMP and not EDeviceType.KeyboardControlPanelM1).ToList();
            ExitDeviceWithoutAMK    = ExitsLed.Where(item => item.Device.Type is not EDeviceType.KeyboardAMK and not EDeviceType.KeyboardPBXL).ToList();
            // A light-mode device passes even when it is neither of the two named types.
            ExitDeviceAMK           = ExitsLed.Where(item => item.Device.Type is EDeviceType.KeyboardAMK or EDeviceType.KeyboardPBXL || item.Device.DeviceType.Mode == EDeviceMode.Light).ToList();
            ExitsWithoutPSLed       = ExitsLed.Where(item => item.Device.Type is not EDeviceType.KeyboardControlPanelMP and not EDeviceType.KeyboardAFM and not EDeviceType.KeyboardAFM2 && item.Device.Type is not EDeviceType.KeyboardPS).ToList();
            // An element counts as a ray when it has one, or when its device is in light mode; an
            // element with no device and no ray is left out.
            Rays                = manager.AllLogicalElements.Where(item => item.Ray != null || item.Device?.DeviceType.Mode == EDeviceMode.Light).ToList();
            // The pattern binds before ||: an element passes when it has a group that is not the
            // general group, or when its device is in light mode.
            Groups              = manager.AllLogicalElements.Where(item => item.Group is not null and not { IsGeneralGroup: true } || item.Device?.DeviceType.Mode == EDeviceMode.Light).ToList();
        }

        public Keyboard Keyboard { get; }
        public List<LogicalElement> Rays { get; set; }
        public List<LogicalElement> Groups { get; set; }
        public List<LogicalElement> EntriesLed { get; set; }
        public List<LogicalElement> ExitsLed { get; set; }
        
        /// <summary>
        /// The getter is static and builds a fresh command on each read; sorting is handed to
        /// CustomSortDeviceGrid.CustomSort.
        /// </summary>
        public static ICommand CustomSortCommand => new DelegateCommand<NodeSortArgs>(CustomSortDeviceGrid.CustomSort);

        #region Lamp

        public int MaxLed { get; }

        public int MinLedNum
        {
            get => this.minLedNum;
            set
            {
                // SetProperty returns false when the value is unchanged, and that early return
                // ends the chain of updates between the paired setters.
                if (!this.SetProperty(ref this.minLedNum, value, () => this.MinLedNum))
                {
                    return;
                }

                // Raising the minimum above the maximum pulls the maximum up with it, so the range
                // is never empty from that side. Lowering the maximum is clamped in its own setter.
                if (this.MinLedNum > this.MaxLedNum)
                {
                    this.MaxLedNum = this.MinLedNum;
                }
            }
        }

        public int MaxLedNum
        {
            get => this.maxLedNum;
            set
            {
                if (!this.SetProperty(ref this.maxLedNum, value, () => this.MaxLedNum))
                {
                    return;
                }

                // For example, with min 5, setting max to 2 stores 2 and then sets min to 2. Min's
                // setter sees 2 > 2 as false and stops, leaving the range as 2..2.
                if (this.MaxLedNum < this.MinLedNum)
                {
                    this.MinLedNum = this.MaxLedNum;
                }
            }
        }

        public int MinLedNum2
        {
            get => this.minLedNum2;
            set
            {
                if (!this.SetProperty(ref this.minLedNum2, value, () => this.MinLedNum2))
                {
                    return;
                }

                if (this.MinLedNum2 > this.MaxLedNum2)
                {
                    this.MaxLedNum2 = this.MinLedNum2;
                }
            }
        }

        public int MaxLedNum2
        {
            get => this.maxLedNum2;
            set
            {
                if (!this.SetProperty(ref this.maxLedNum2, value, () => this.MaxLedNum2))
                {
                    return;
                }

                if (this.MaxLedNum2 < this.MinLedNum2)
                {
                    this.MinLedNum2 = this.MaxLedNum2;
                }
            }
        }

        public ELedMode? LedMode
        {
            get => this.ledMode;
            set
            {
                if (!this.SetProperty(ref this.ledMode, value, () => this.LedMode))
                {
                    return;
                }

                // The previously chosen elements may not fit the new mode's element kind, so they
                // are cleared in place. The null-conditional calls allow lists the view has not
                // yet supplied.
                this.EntriesLedElement?.Clear();
                this.ExitLedElement?.Clear();
                this.RayLedElement?.Clear();
                this.GroupLedElement?.Clear();

                // ESwitchElementLed is derived from LedMode, so it is announced along with the
                // cleared lists to make bound views re-read all of them.
                this.RaisePropertiesChanged(nameof(this.ESwitchElementLed), nameof(this.EntriesLedElement), nameof(this.ExitLedElement), nameof(this.RayLedElement), nameof(this.GroupLedElement));
            }
        }

        /// <summary>
        /// The kind of elements the lamp mode takes, as the lamp itself keeps it.
        /// </summary>
        public ESwitchElement ESwitchElementLed => Led.SwitchElementOf(this.LedMode);

        public List<LogicalElement> PowerEntryLed { get; set; }

        /// <summary>
        /// These selection lists are set from outside and can be null. OnApply treats a null list
        /// the same as an empty one.
        /// </summary>
        public List<object> EntriesLedElement { get; set; }
        public List<LogicalElement> ExitsWithoutPSLed { get; set; }
        public List<LogicalElement> ExitDeviceWithoutAMPCGeneral { get; set; }
        public List<LogicalElement> ExitDeviceAMK { get; set; }
        public List<LogicalElement> ExitDeviceWithoutAMK { get; set; }
        public List<object> ExitLedElement { get; set; }
        public List<object> GroupLedElement { get; set; }
        public List<object> RayLedElement { get; set; }

        #endregion

        #region Key

        public int MaxKey { get; }

        public int MinKeyNum
        {
            get => this.minKeyNum;
            set
            {
                if (!this.SetProperty(ref this.minKeyNum, value, () => this.MinKeyNum))
                {
                    return;
                }

                if (this.MinKeyNum > this.MaxKeyNum)
                {
                    this.MaxKeyNum = this.MinKeyNum;
                }
            }
        }

        public int MaxKeyNum
        {
            get => this.maxKeyNum;
            set
            {
                if (!this.SetProperty(ref this.maxKeyNum, value, () => this.MaxKeyNum))
                {
                    return;
                }

                if (this.MaxKeyNum < this.MinKeyNum)
                {
                    this.MinKeyNum = this.MaxKeyNum;
                }
            }
        }

        public int MinKeyNum2
        {
            get => this.minKeyNum2;
            set
            {
                if (!this.SetProperty(ref this.minKeyNum2, value, () => this.MinKeyNum2))
                {
                    return;
                }

                if (this.MinKeyNum2 > this.MaxKeyNum2)
                {
                    this.MaxKeyNum2 = this.MinKeyNum2;
                }
            }
        }

        public int MaxKeyNum2
        {
            get => this.maxKeyNum2;
            set
            {
                if (!this.SetProperty(ref this.maxKeyNum2, value, () => this.MaxKeyNum2))
                {
                    return;
                }

                if (this.MaxKeyNum2 < this.MinKeyNum2)
                {
                    this.MinKeyNum2 = this.MaxKeyNum2;
                }
            }
        }

        public EKeyAccess KeyAccess
        {
            get => this.keyAccess;
            // Unlike KeyAction, changing the access level clears nothing.
            set => this.SetProperty(ref this.keyAccess, value, () => this.KeyAccess);
        }

        public EKeyAction? KeyAction
        {
            get => this.keyAction;
            set
            {
                if (!this.SetProperty(ref this.keyAction, value, () => this.KeyAction))
                {
                    return;
                }

                this.EntriesKeyElement?.Clear();
                this.ExitKeyElement?.Clear();
                this.RayKeyElement?.Clear();
                this.GroupKeyElement?.Clear();

                this.RaisePropertiesChanged(nameof(this.ESwitchElementKey), nameof(this.EntriesKeyElement), nameof(this.ExitKeyElement), nameof(this.RayKeyElement), nameof(this.GroupKeyElement));
            }
        }

        /// <summary>
        /// The kind of elements the key action takes, as the key itself keeps it.
        /// </summary>
        public ESwitchElement ESwitchElementKey => Key.SwitchElementOf(this.KeyAction);
        
        public List<object> EntriesKeyElement { get; set; }
        public List<object> ExitKeyElement { get; set; }
        public List<object> GroupKeyElement { get; set; }
        public List<object> RayKeyElement { get; set; }

        #endregion

        /// <summary>
        /// Each read creates a new command whose can-execute check is CanApply.
        /// </summary>
        public ICommand ApplyCommand => new DelegateCommand(this.OnApply, this.CanApply);

        private void OnApply()
        {
            // The key block runs when either an action or an access level is chosen. With only an
            // access level, KeyAction is null, ESwitchElementKey is None, and only the first key
            // range is written.
            if (this.KeyAction != null || this.KeyAccess != EKeyAccess.Nothing)
            {
                List<List<object>> entries;
                // The first argument passed to Partition is the element count divided by the range
                // length, rounded up. For example, 5 entries over keys 3..5 give a range length of
                // 3 and ceil(5 / 3) = 2. A null list yields no chunks at all, so every key in the
                // range gets empty entries.
                entries = this.EntriesKeyElement?.Partition((int)Math.Ceiling((double)this.EntriesKeyElement.Count / (this.MaxKeyNum - this.MinKeyNum + 1)), this.MaxKeyNum - this.MinKeyNum + 1).ToList() ?? new List<List<object>>();

                List<List<object>> rays;
                rays = this.RayKeyElement?.Partition((int)Math.Ceiling((double)this.RayKeyElement.Count / (this.MaxKeyNum - this.MinKeyNum + 1)), this.MaxKeyNum - this.MinKeyNum + 1).ToList() ?? new List<List<object>>();

                int ind = 0;
                // The first range (MinKeyNum..MaxKeyNum) carries entries and zones and takes the
                // action whatever it binds; the second one is written as well for actions that
                // take devices or zones.
                {
                    // Because the setters keep min at or below max, the range length is at least
                    // 1, which also keeps the divisions above from dividing by zero.
                    Enumerable.Range(this.MinKeyNum, this.MaxKeyNum - this.MinKeyNum + 1).ForEach(item =>
                                                                                                   {
                                                                                                       // Range numbers are matched against key addresses,
                                                                                                       // not list positions. An address with no key of type
                                                                                                       // Key is skipped.
                                                                                                       Key? key = this.Keyboard.Keys.FirstOrDefault(i => i.Type == EKeyType.Key && i.Address == item);
                                                                                                       if (key == null)
                                                                                                       {
                                                                                                           return;
                                                                                                       }
                                                                                                       key.Access                       = this.KeyAccess;
                                                                                                       key.Action                       = this.KeyAction;
                                                                                                       // Chunks are handed out in order to the keys that
                                                                                                       // were found. A key beyond the last chunk gets a new
                                                                                                       // empty list, so its earlier entries are replaced,
                                                                                                       // not kept.
                                                                                                       key.EntriesLogicalElementsList   = entries.Count >= ind + 1 ? entries[ind].ToList() : new List<object>();
                                                                                                       key.RaysLogicalElementsList      = rays.Count >= ind + 1 ? rays[ind].ToList() : new List<object>();
                                                                                                       // ind advances only for a found key, so a skipped
                                                                                                       // address does not use up a chunk; the next found
                                                                                                       // key receives it.
                                                                                                       ind++;
                                                                                                   });
                }

                List<List<object>> exits;
                // Exits and groups are spread over the second range, using its own length in place
                // of the first range's.
                exits = this.ExitKeyElement?.Partition((int)Math.Ceiling((double)this.ExitKeyElement.Count / (this.MaxKeyNum2 - this.MinKeyNum2 + 1)), this.MaxKeyNum2 - this.MinKeyNum2 + 1).ToList() ?? new List<List<object>>();

                List<List<object>> groups;
                groups = this.GroupKeyElement?.Partition((int)Math.Ceiling((double)this.GroupKeyElement.Count / (this.MaxKeyNum2 - this.MinKeyNum2 + 1)), this.MaxKeyNum2 - this.MinKeyNum2 + 1).ToList() ?? new List<List<object>>();

                ind = 0;
                // When the action takes no element kind, the second range is left untouched, and
                // its keys keep their earlier access, action, exits and groups.
                if (this.ESwitchElementKey != ESwitchElement.None)
                {
                    Enumerable.Range(this.MinKeyNum2, this.MaxKeyNum2 - this.MinKeyNum2 + 1).ForEach(item =>
                                                                                                      {
                                                                                                          Key? key = this.Keyboard.Keys.FirstOrDefault(i => i.Type == EKeyType.Key && i.Address == item);
                                                                                                          if (key == null)
                                                                                                          {
                                                                                                              return;
                                                                                                          }

                                                                                                          // A key that lies in both ranges is written twice
                                                                                                          // with the same access and action. It ends with
                                                                                                          // entries and rays from the first pass and exits and
                                                                                                          // groups from the second.
                                                                                                          key.Access                     = this.KeyAccess;
                                                                                                          key.Action                     = this.KeyAction;
                                                                                                          key.ExitsLogicalElementsList   = exits.Count >= ind + 1 ? exits[ind].ToList() : new List<object>();
                                                                                                          key.GroupsLogicalElementsList  = groups.Count >= ind + 1 ? groups[ind].ToList() : new List<object>();
                                                                                                          ind++;
                                                                                                      });

                }
            }

            // The lamp block is independent of the key block, so one apply can update keys, lamps
            // or both.
            if (this.LedMode != null)
            {
                List<List<object>> entries;
                // Chunking works as in the key block, here driven by the first lamp range,
                // MinLedNum..MaxLedNum.
                entries = this.EntriesLedElement?.Partition((int)Math.Ceiling((double)this.EntriesLedElement.Count / (this.MaxLedNum - this.MinLedNum + 1)), this.MaxLedNum - this.MinLedNum + 1).ToList() ?? new List<List<object>>();

                List<List<object>> rays;
                rays = this.RayLedElement?.Partition((int)Math.Ceiling((double)this.RayLedElement.Count / (this.MaxLedNum - this.MinLedNum + 1)), this.MaxLedNum - this.MinLedNum + 1).ToList() ?? new List<List<object>>();

                int ind = 0;
                // The same split as for keys decides which lamp range is written: entries and
                // zones here for every mode, exits and groups in the second range.
                {
                    Enumerable.Range(this.MinLedNum, this.MaxLedNum - this.MinLedNum + 1).ForEach(item =>
                                                                                                   {
                                                                                                       // Lamps are looked up by address alone, with no type
                                                                                                       // filter, unlike keys.
                                                                                                       Led? led = this.Keyboard.Leds.FirstOrDefault(i => i.Address == item);
                                                                                                       if (led == null)
                                                                                                       {
                                                                                                           return;
                                                                                                       }
                                                                                                       // Every found lamp in the first range takes the
                                                                                                       // mode, and its entries and rays are replaced with
                                                                                                       // its chunk or with an empty list.
                                                                                                       led.Mode                        = this.LedMode;
                                                                                                       led.EntriesLogicalElementsList  = entries.Count >= ind + 1 ? entries[ind].ToList() : new List<object>();
                                                                                                       led.RaysLogicalElementsList     = rays.Count >= ind + 1 ? rays[ind].ToList() : new List<object>();
                                                                                                       ind++;
                                                                                                   });
                }


                List<List<object>> exits;
                exits = this.ExitLedElement?.Partition((int)Math.Ceiling((double)this.ExitLedElement.Count / (this.MaxLedNum2 - this.MinLedNum2 + 1)), this.MaxLedNum2 - this.MinLedNum2 + 1).ToList() ?? new List<List<object>>();

                List<List<object>> groups;
                groups = this.GroupLedElement?.Partition((int)Math.Ceiling((double)this.GroupLedElement.Count / (this.MaxLedNum2 - this.MinLedNum2 + 1)), this.MaxLedNum2 - this.MinLedNum2 + 1).ToList() ?? new List<List<object>>();

                ind = 0;
                // The guard mirrors the key block: with an element kind of None, the second lamp
                // range is not written.
                if (this.ESwitchElementLed != ESwitchElement.None)
                {
                    Enumerable.Range(this.MinLedNum2, this.MaxLedNum2 - this.MinLedNum2 + 1).ForEach(item =>
                                                                                                      {
                                                                                                          Led? led = this.Keyboard.Leds.FirstOrDefault(i => i.Address == item);
                                                                                                          if (led == null)
                                                                                                          {
                                                                                                              return;
                                                                                                          }
                                                                                                          // The mode is set again here so that lamps found
                                                                                                          // only in the second range receive it too.
                                                                                                          led.Mode                      = this.LedMode;
                                                                                                          led.ExitsLogicalElementsList  = exits.Count >= ind + 1 ? exits[ind].ToList() : new List<object>();
                                                                                                          led.GroupsLogicalElementsList = groups.Count >= ind + 1 ? groups[ind].ToList() : new List<object>();
                                                                                                          ind++;
                                                                                                      });
                }
            }
        }

        /// <summary>
        /// Any one of a lamp mode, a key action or an access level other than Nothing is enough to
        /// apply. The address ranges and chosen elements are not checked.
        /// </summary>
        private bool CanApply() => this.LedMode != null || this.KeyAccess != EKeyAccess.Nothing || this.KeyAction != null;
    }
}
