/*
 * Provides the view model for a keyboard configuration screen. It exposes fixed slots: keys 1 to
 * 32, the reset and test keys, LEDs 1 to 64, sections 1 to 4 and public LEDs by type. Each slot is
 * looked up again from the current Keyboard on every read, and all of them are re-announced when
 * Keyboard is replaced. Click commands keep a single selection across the four element kinds, mark
 * it with IsSelected and set the Settings header text; the move, clear and cut/copy/paste commands
 * then act on that selection. Cut and copy keep a JSON snapshot in fields, and paste writes it
 * back with Json.NET PopulateObject. RefreshCollection separately rebuilds the pick lists of
 * devices, logical elements, groups, rays and access keys from the repository manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Extension;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;
using Newtonsoft.Json;
using ICommand = System.Windows.Input.ICommand;

namespace TallaRen.Vesta.Configurator.ViewModels.Base;

/// <summary>
/// Selection lives in four Selected properties; every click handler calls ClearSelected before
/// selecting, which keeps at most one of them set at a time.
/// </summary>
public sealed class KeyboardViewModel : ElementNavBarViewModel
{
    /// <summary>
    /// Repository source read only by the Update methods behind RefreshCollection.
    /// </summary>
    private readonly IRepositoryManager manager;
    /// <summary>
    /// The four click commands are created on the first read of their property and reused; every
    /// other command in this class is built anew on each read.
    /// </summary>
    private ICommand clickKeyCommand;
    private ICommand clickLedCommand;
    private ICommand clickPublicLedCommand;
    private ICommand clickSectionCommand;
    private Keyboard keyboard;
    private Key selectedKey;
    private Led selectedLed;
    private PublicLed selectedPublicLed;
    private Section selectedSection;
    /// <summary>
    /// Header text for the current selection, formatted by the click handlers from ResManager
    /// templates and the element's address or type.
    /// </summary>
    private string settings;
    /// <summary>
    /// Delegate assigned from outside; TouchMemoryCommand invokes it each time it executes.
    /// </summary>
    public Action TouchMemory;
    /// <summary>
    /// Backing fields for the slot properties below. Each getter overwrites its field with a fresh
    /// lookup in Keyboard, so a field holds the result of the last read.
    /// </summary>
    private Key keyReset;
    private Key keyTest;
    private Key key1;
    private Key key2;
    private Key key3;
    private Key key4;
    private Key key5;
    private Key key6;
    private Key key7;
    private Key key8;
    private Key key9;
    private Key key10;
    private Key key11;
    private Key key12;
    private Key key13;
    private Key key14;
    private Key key15;
    private Key key16;
    private Key key17;
    private Key key18;
    private Key key19;
    private Key key20;
    private Key key21;
    private Key key22;
    private Key key23;
    private Key key24;
    private Key key25;
    private Key key26;
    private Key key27;
    private Key key28;
    private Key key29;
    private Key key30;
    private Key key31;
    private Key key32;
    private Led led1;
    private Led led2;
    private Led led3;
    private Led led4;
    private Led led5;
    private Led led6;
    private Led led7;
    private Led led8;
    private Led led9;
    private Led led10;
    private Led led11;
    private Led led12;
    private Led led13;
    private Led led14;
    private Led led15;
    private Led led16;
    private Led led17;
    private Led led18;
    private Led led19;
    private Led led20;
    private Led led21;
    private Led led22;
    private Led led23;
    private Led led24;
    private Led led25;
    private Led led26;
    private Led led27;
    private Led led28;
    private Led led29;
    private Led led30;
    private Led led31;
    private Led led32;
    private Led led33;
    private Led led34;
    private Led led35;
    private Led led36;
    private Led led37;
    private Led led38;
    private Led led39;
    private Led led40;
    private Led led41;
    private Led led42;
    private Led led43;
    private Led led44;
    private Led led45;
    private Led led46;
    private Led led47;
    private Led led48;
    private Led led49;
    private Led led50;
    private Led led51;
    private Led led52;
    private Led led53;
    private Led led54;
    private Led led55;
    private Led led56;
    private Led led57;
    private Led led58;
    private Led led59;
    private Led led60;
    private Led led61;
    private Led led62;
    private Led led63;
    private Led led64;
    private Section section1;
    private Section section2;
    private Section section3;
    private Section section4;
    /// <summary>
    /// LED clipboard: ledSetting holds the JSON snapshot from cut or copy, and cutLed holds the cut
    /// source, whose settings the next paste clears.
    /// </summary>
    private string ledSetting;
    private Led cutLed;
    /// <summary>
    /// Key clipboard, parallel to the LED one; keys carries the source key's AccessKeysList, which
    /// paste assigns separately after applying the JSON.
    /// </summary>
    private string keySetting;
    private List<object> keys;
    private Key cutKey;

    /// <summary>
    /// Each collection is created once here; the Update methods clear and refill these same
    /// instances, so they stay empty until RefreshCollection runs.
    /// </summary>
    public KeyboardViewModel(IRepositoryManager manager)
    {
        this.manager = manager;

        AccessKeys = new ObservableCollection<AccessKey>();
        DeviceLogicalElements = new ObservableCollection<LogicalElement>();
        EntryDeviceLogicalElements = new ObservableCollection<LogicalElement>();
        ExitDeviceLogicalElements = new ObservableCollection<LogicalElement>();
        PowerDeviceLogicalElement = new ObservableCollection<LogicalElement>();
        ExitDeviceWithoutPSLogicalElements = new ObservableCollection<LogicalElement>();
        ExitDeviceWithoutAMPCGeneralLogicalElements = new ObservableCollection<LogicalElement>();
        ExitConnectionDeviceLogicalElements = new ObservableCollection<LogicalElement>();
        ExitDeviceAMKLogicalElements = new ObservableCollection<LogicalElement>();
        ExitDeviceWithoutAMKLogicalElements = new ObservableCollection<LogicalElement>();
        Groups = new ObservableCollection<Group>();
        GroupsElements = new ObservableCollection<LogicalElement>();
        Rays = new ObservableCollection<Ray>();
        RaysElements = new ObservableCollection<LogicalElement>();
        LeakageDevices = new ObservableCollection<Device>();
        DoorDevices = new ObservableCollection<Device>();
        DoneOkDevices = new ObservableCollection<Device>();
        PowerSupplyElements = new ObservableCollection<LogicalElement>();
        FailureElements = new ObservableCollection<LogicalElement>();
        // Initial header text. Assigning another Keyboard, or null, replaces it with an empty string.
        Settings = ResManager.Settings;
    }

    /// <summary>
    /// Font size choices from 6 to 11 in steps of 0.5, eleven values in all, built as a new
    /// collection on each read.
    /// </summary>
    public ObservableCollection<double> FontSizes => new() { 6, 6.5, 7, 7.5, 8, 8.5, 9, 9.5, 10, 10.5, 11 };

    /// <summary>
    /// The slot getters look up by address on each read, so replacing the keyboard changes what
    /// they return; the setter raises their notifications so bindings read them again.
    /// </summary>
    public Keyboard Keyboard
    {
        get => keyboard;

        set
        {
            // SetValue returns false when the value is unchanged; then no slot notifications are
            // raised.
            if (!SetValue(ref keyboard, value, nameof(Keyboard)))
                return;

            Settings = string.Empty;

            // Raises "Led1".."Led64" and "Key1".."Key32", every slot property, so slots beyond
            // the new keyboard's own count (or all of them, once it is cleared) drop the old one's.
            Enumerable.Range(1, 64).ForEach(item => RaisePropertiesChanged($"Led{item}"));
            Enumerable.Range(1, 32).ForEach(item => RaisePropertiesChanged($"Key{item}"));
            // Each number from 1 to the member count of ELedType is cast to the enum and appended
            // to "Led", giving names such as LedFire for the public LED properties; a number with
            // no matching member formats as digits and matches no property.
            Enumerable.Range(1, Enum.GetNames(typeof(ELedType)).Length).ForEach(item => RaisePropertiesChanged($"Led{(ELedType)item}"));
            Enumerable.Range(1, 4).ForEach(item => RaisePropertyChanged($"Section{item}"));
            // Reset and test keys are found by type rather than address, so they are announced
            // separately from Key1..Key32.
            RaisePropertiesChanged(nameof(KeyReset), nameof(KeyTest));
        }
    }

    public string Settings
    {
        get => settings;
        set => SetValue(ref settings, value, nameof(Settings));
    }

    public Led SelectedLed
    {
        get => selectedLed;
        set => SetValue(ref selectedLed, value, nameof(SelectedLed));
    }

    public Key SelectedKey
    {
        get => selectedKey;
        set => SetValue(ref selectedKey, value, nameof(SelectedKey));
    }

    public PublicLed SelectedPublicLed
    {
        get => selectedPublicLed;
        set => SetValue(ref selectedPublicLed, value, nameof(SelectedPublicLed));
    }

    public Section SelectedSection
    {
        get => selectedSection;
        set => SetValue(ref selectedSection, value, nameof(SelectedSection));
    }

    /// <summary>
    /// Returns one selection in the order section, key, LED, public LED. The casts give the ??
    /// chain the common Entity type.
    /// </summary>
    public override Entity GetSelected() => (Entity)SelectedSection ?? SelectedKey ?? (Entity)SelectedLed ?? SelectedPublicLed;

    #region PublicLeds

    /// <summary>
    /// Public LED slots are matched by type on each read; each is null when no Keyboard is set or
    /// it has no public LED of that type.
    /// </summary>
    [CanBeNull] public PublicLed LedFire => GetPublicLed(ELedType.Fire);

    [CanBeNull] public PublicLed LedFail => GetPublicLed(ELedType.Fail);

    [CanBeNull] public PublicLed LedStart => GetPublicLed(ELedType.Start);

    [CanBeNull] public PublicLed LedAutoOff => GetPublicLed(ELedType.AutoOff);

    [CanBeNull] public PublicLed LedBlock => GetPublicLed(ELedType.Block);

    [CanBeNull] public PublicLed LedLineFail1 => GetPublicLed(ELedType.LineFail1);

    [CanBeNull] public PublicLed LedLineFail2 => GetPublicLed(ELedType.LineFail2);

    [CanBeNull] public PublicLed LedPowerOwnFail => GetPublicLed(ELedType.PowerOwnFail);

    [CanBeNull] public PublicLed LedPowerAll => GetPublicLed(ELedType.PowerAll);

    #endregion

    #region Elements

    public ObservableCollection<LogicalElement> DeviceLogicalElements { get; set; }

    public ObservableCollection<LogicalElement> EntryDeviceLogicalElements { get; set; }

    public ObservableCollection<LogicalElement> ExitDeviceLogicalElements { get; set; }

    public ObservableCollection<LogicalElement> PowerDeviceLogicalElement { get; set; }

    public ObservableCollection<LogicalElement> ExitDeviceWithoutPSLogicalElements { get; set; }

    public ObservableCollection<LogicalElement> ExitDeviceWithoutAMPCGeneralLogicalElements { get; set; }

    public ObservableCollection<LogicalElement> ExitDeviceAMKLogicalElements { get; set; }

    public ObservableCollection<LogicalElement> ExitDeviceWithoutAMKLogicalElements { get; set; }

    public ObservableCollection<LogicalElement> ExitConnectionDeviceLogicalElements { get; set; }

    public ObservableCollection<LogicalElement> PowerSupplyElements { get; set; }

    public ObservableCollection<LogicalElement> FailureElements { get; set; }

    public ObservableCollection<Group> Groups { get; set; }

    public ObservableCollection<LogicalElement> GroupsElements { get; set; }

    public ObservableCollection<Ray> Rays { get; set; }

    public ObservableCollection<LogicalElement> RaysElements { get; set; }

    public ObservableCollection<Device> LeakageDevices { get; set; }

    public ObservableCollection<Device> DoorDevices { get; set; }

    public ObservableCollection<Device> DoneOkDevices { get; set; }

    public ObservableCollection<AccessKey> AccessKeys { get; set; }

    #endregion

    #region Commands
    [NotNull] public ICommand ClickLedCommand => clickLedCommand ??= new DelegateCommand<Led>(OnClickLed);

    [NotNull] public ICommand ClickKeyCommand => clickKeyCommand ??= new DelegateCommand<Key>(OnClickKey);

    [NotNull] public ICommand ClickPublicLedCommand => clickPublicLedCommand ??= new DelegateCommand<PublicLed>(OnClickPublicLed);

    [NotNull] public ICommand ClickSectionCommand => clickSectionCommand ??= new DelegateCommand<Section>(OnClickSection);

    /// <summary>
    /// Built on each read; executing it calls TouchMemory, which must be assigned by then or Invoke
    /// throws on null.
    /// </summary>
    public ICommand TouchMemoryCommand => new DelegateCommand(() => TouchMemory.Invoke());

    #endregion

    /// <summary>
    /// Rebuilds all pick lists from the repository manager. Each step clears and refills only its
    /// own collections, so the steps do not depend on each other.
    /// </summary>
    public override void RefreshCollection()
    {
        UpdateDevices();
        UpdateGroups();
        UpdateRays();
        UpdateAccessKeys();
    }

    #region Getters

    /// <summary>
    /// Only Default keys count, so reset and test keys never fill Key1..Key32. If two keys share an
    /// address, the first one wins; the result is null when Keyboard is null or no key has that
    /// address.
    /// </summary>
    [CanBeNull] private Key GetKey(int address) => Keyboard?.Keys.FirstOrDefault(item => item.Address == address && item.Type == EKeyType.Default);

    /// <summary>
    /// LEDs are matched by address alone, with no type filter; the result is null when Keyboard is
    /// null or the address is unused.
    /// </summary>
    [CanBeNull] private Led GetLed(int address) => Keyboard?.Leds.FirstOrDefault(item => item.Address == address);

    [CanBeNull] private PublicLed GetPublicLed(ELedType type) => Keyboard?.PublicLeds.FirstOrDefault(item => item.Type == type);

    /// <summary>
    /// Sections are matched by address; Section1..Section4 call this with 1 to 4.
    /// </summary>
    [CanBeNull] private Section GetSection(int address) => Keyboard?.Sections.FirstOrDefault(item => item.Address == address);

    #endregion

    #region Update
    /// <summary>
    /// Fills every device list from one read of manager.AllDevices. Each selected device
    /// contributes its first logical element, so every such device needs at least one, or First
    /// throws.
    /// </summary>
    private void UpdateDevices()
    {
        DeviceLogicalElements.Clear();
        PowerSupplyElements.Clear();
        FailureElements.Clear();
        LeakageDevices.Clear();
        DoorDevices.Clear();
        DoneOkDevices.Clear();
        EntryDeviceLogicalElements.Clear();
        ExitDeviceLogicalElements.Clear();
        ExitDeviceWithoutPSLogicalElements.Clear();
        ExitDeviceWithoutAMPCGeneralLogicalElements.Clear();
        ExitConnectionDeviceLogicalElements.Clear();
        ExitDeviceAMKLogicalElements.Clear();
        ExitDeviceWithoutAMKLogicalElements.Clear();
        PowerDeviceLogicalElement.Clear();

        var devices = manager.AllDevices;

        // Active devices other than ArmSecurity, ArmBlocking and ArmStove. This list also feeds
        // the subset a below, so inactive and Arm devices never reach the leakage, door and
        // done-ok lists.
        DeviceLogicalElements.AddRange(
            devices.Where(item =>
                item.Active && item.Type != EDeviceType.ArmSecurity && item.Type != EDeviceType.ArmBlocking && item.Type != EDeviceType.ArmStove)
                .Select(item => item.LogicalElements.First()));
        // Entry-exit (control and power) devices, plus power supplies or UPS units that have an ArmSecurity or
        // ArmBlocking child. Active is not checked here.
        PowerSupplyElements.AddRange(
            devices.Where(item => 
                item.DeviceType.Mode == EDeviceMode.EntryExit ||
                (item.Type is (EDeviceType.PowerSupply or EDeviceType.Ups) 
                && item.Children.Any(it => it.Type is EDeviceType.ArmSecurity or EDeviceType.ArmBlocking)))
                .Select(item => item.LogicalElements.First()));
        // Active devices flagged FailureKeyboardDevice. The as cast gives null for a device that
        // is not an EntryDevice, so such a device passes; an EntryDevice passes only with a null
        // or Tech signal. A Tech entry is kept and a Door entry is dropped.
        FailureElements.AddRange(
            devices.Where(item =>
                item.Active && item.DeviceType.FailureKeyboardDevice && (item as EntryDevice)?.TypeSignal is null or EEntryTypeSignal.Tech)
                .Select(item => item.LogicalElements.First()));

        // Devices behind DeviceLogicalElements, in the same order, so this line must run after
        // that list is filled.
        var a = DeviceLogicalElements.Select(item => item.Device).ToList();
        // A device qualifies if it is an entry-exit device, if it is itself an entry with a
        // Tech signal, or if it has such a child. Door and done-ok apply the same rule with the
        // Door and OnOff signals.
        LeakageDevices.AddRange(a.Where(item => item.DeviceType.Mode == EDeviceMode.EntryExit
            || (item.DeviceType.Mode == EDeviceMode.Entry && (item as EntryDevice)?.TypeSignal == EEntryTypeSignal.Tech)
            || item.Children.Any(it => it.DeviceType.Mode == EDeviceMode.Entry && (it as EntryDevice)?.TypeSignal == EEntryTypeSignal.Tech)));
        DoorDevices.AddRange(a.Where(item => item.DeviceType.Mode == EDeviceMode.EntryExit
            || (item.DeviceType.Mode == EDeviceMode.Entry && (item as EntryDevice)?.TypeSignal == EEntryTypeSignal.Door)
            || item.Children.Any(it => it.DeviceType.Mode == EDeviceMode.Entry && (it as EntryDevice)?.TypeSignal == EEntryTypeSignal.Door)));
        DoneOkDevices.AddRange(a.Where(item => item.DeviceType.Mode == EDeviceMode.EntryExit
            || (item.DeviceType.Mode == EDeviceMode.Entry && (item as EntryDevice)?.TypeSignal == EEntryTypeSignal.OnOff)
            || item.Children.Any(it => it.DeviceType.Mode == EDeviceMode.Entry && (it as EntryDevice)?.TypeSignal == EEntryTypeSignal.OnOff)));

        // These three lists follow DeviceType flags only and do not check Active.
        EntryDeviceLogicalElements.AddRange(
            devices.Where(item => item.DeviceType.EntryKeyboardDevice)
                .Select(item => item.LogicalElements.First()));
        ExitDeviceLogicalElements.AddRange(
            devices.Where(item => item.DeviceType.ExitKeyboardDevice)
                .Select(item => item.LogicalElements.First()));
        PowerDeviceLogicalElement.AddRange(
            devices.Where(item => item.DeviceType.PowerKeyboardDevice)
                .Select(item => item.LogicalElements.First()));

        // The remaining lists are filtered from ExitDeviceLogicalElements, so they must be filled
        // after it. For example, an AmpcGeneral element stays in this connection list, which drops
        // only Ampc, but the two lists below that exclude AmpcGeneral leave it out.
        ExitConnectionDeviceLogicalElements.AddRange(ExitDeviceLogicalElements.Where(item => item.Device.Type != EDeviceType.Ampc));
        ExitDeviceWithoutAMPCGeneralLogicalElements.AddRange(ExitDeviceLogicalElements.Where(item => item.Device.Type != EDeviceType.AmpcGeneral && item.Device.Type != EDeviceType.IpcGeneral));
        // Excludes AmpcGeneral, PowerSupply, Output and Ups. IpcGeneral, which the line above
        // drops, stays in this list.
        ExitDeviceWithoutPSLogicalElements.AddRange(ExitDeviceLogicalElements.Where(item => item.Device.Type != EDeviceType.AmpcGeneral && item.Device.Type != EDeviceType.PowerSupply && item.Device.Type != EDeviceType.Output && item.Device.Type != EDeviceType.Ups));
        ExitDeviceWithoutAMKLogicalElements.AddRange(ExitDeviceLogicalElements.Where(item => item.Device.Type != EDeviceType.Ampk && item.Device.Type != EDeviceType.AmpkGeneral));
        // Entry-exit devices are listed alongside Ampk and AmpkGeneral.
        ExitDeviceAMKLogicalElements.AddRange(ExitDeviceLogicalElements.Where(item => item.Device.Type is EDeviceType.Ampk or EDeviceType.AmpkGeneral || item.Device.DeviceType.Mode == EDeviceMode.EntryExit));
    }

    /// <summary>
    /// Rebuilds group choices from manager.AllLogicalElements. Groups is filled from GroupsElements
    /// in that list's order, so it must be built second.
    /// </summary>
    private void UpdateGroups()
    {
        Groups.Clear();
        GroupsElements.Clear();

        var allLogicalElements = manager.AllLogicalElements;
        // Entry-exit elements are included even without a group. The null check on the next
        // line keeps them out of Groups.
        GroupsElements.AddRange(allLogicalElements.Where(item => item.Group is { IsGeneralGroup: false } || item.Device?.DeviceType.Mode == EDeviceMode.EntryExit));
        GroupsElements.Where(item => item.Group != null).ForEach(item => Groups.Add(item.Group));
    }

    /// <summary>
    /// Rebuilds ray choices from elements that have any ray, plus entry-exit elements. Device?.
    /// lets elements without a device fall through to false.
    /// </summary>
    private void UpdateRays()
    {
        Rays.Clear();
        RaysElements.Clear();

        var allLogicalElements = manager.AllLogicalElements;
        RaysElements.AddRange(allLogicalElements.Where(item => item.Ray != null || item.Device?.DeviceType.Mode == EDeviceMode.EntryExit));
        // RaysElements keeps every element with a ray, but Rays gets only zones, again once per
        // element.
        RaysElements.Where(item => item.Ray?.ERayType == ERayType.Zone).ForEach(item => Rays.Add(item.Ray));
    }

    private void UpdateAccessKeys()
    {
        AccessKeys.Clear();
        // Only access keys that unlock the controls (None) are offered for binding.
        AccessKeys.AddRange(manager.AllAccessKeys.Where(item => item.Action == EAccessKeyAction.None));
    }
    #endregion

    /// <summary>
    /// IsSelected is reset before each property is nulled, because once a property is null this
    /// class no longer holds the element to unmark it.
    /// </summary>
    public void ClearSelected()
    {
        if (SelectedKey != null)
        {
            SelectedKey.IsSelected = false;
            SelectedKey = null;
        }

        if (SelectedLed != null)
        {
            SelectedLed.IsSelected = false;
            SelectedLed = null;
        }

        if (SelectedPublicLed != null)
        {
            SelectedPublicLed.IsSelected = false;
            SelectedPublicLed = null;
        }

        // The last case uses an inverted guard and returns when there is no section to clear.
        if (SelectedSection == null)
            return;

        SelectedSection.IsSelected = false;
        SelectedSection = null;
    }

    /// <summary>
    /// ClearSelected runs before the new LED is assigned, so the new LED ends up marked. Clicking
    /// the LED that is already selected unmarks it and then marks it again.
    /// </summary>
    private void OnClickLed([NotNull] Led led)
    {
        ClearSelected();
        SelectedLed = led;
        SelectedLed.IsSelected = true;
        Settings = string.Format(ResManager.SettingsLed, led.Address);
    }

    private void OnClickKey([NotNull] Key key)
    {
        ClearSelected();
        SelectedKey = key;
        SelectedKey.IsSelected = true;
        // A Default key shows its address; any other type shows the reset button text for Reset
        // and the test button text otherwise, both through the SettingsKey template.
        Settings = SelectedKey.Type == EKeyType.Default
            ? string.Format(ResManager.SettingsKey, key.Address)
            : string.Format(ResManager.SettingsKey, SelectedKey.Type == EKeyType.Reset ? ResManager.ResetButton : ResManager.TestButton);
    }

    private void OnClickPublicLed([NotNull] PublicLed publicLed)
    {
        ClearSelected();
        SelectedPublicLed = publicLed;
        SelectedPublicLed.IsSelected = true;
        // Public LEDs have no address here, so the header shows the display value of the LED's
        // type.
        Settings = string.Format(ResManager.SettingsPublicLed, EnumHelper.GetDisplayValue(publicLed.Type));
    }

    private void OnClickSection([NotNull] Section section)
    {
        ClearSelected();
        SelectedSection = section;
        SelectedSection.IsSelected = true;
        Settings = string.Format(ResManager.SettingsSection, section.Address);
    }

    #region Keys

    /// <summary>
    /// Found by type on each read among all keys of the keyboard; the first Reset key wins, and the
    /// result is null when there is none.
    /// </summary>
    [CanBeNull] public Key KeyReset { get => keyReset = Keyboard?.Keys.FirstOrDefault(item => item.Type == EKeyType.Reset); set => SetValue(ref keyReset, value); }

    [CanBeNull] public Key KeyTest { get => keyTest = Keyboard?.Keys.FirstOrDefault(item => item.Type == EKeyType.Test); set => SetValue(ref keyTest, value); }

    /// <summary>
    /// Each numbered slot calls GetKey with its fixed address, so Key5 shows the Default key with
    /// address 5 in the current keyboard. The setter only stores and notifies, and the next read
    /// replaces the field with a fresh lookup.
    /// </summary>
    [CanBeNull] public Key Key1 { get => key1 = GetKey(1); set => SetValue(ref key1, value); }

    [CanBeNull] public Key Key2 { get => key2 = GetKey(2); set => SetValue(ref key2, value); }

    [CanBeNull] public Key Key3 { get => key3 = GetKey(3); set => SetValue(ref key3, value); }

    [CanBeNull] public Key Key4 { get => key4 = GetKey(4); set => SetValue(ref key4, value); }

    [CanBeNull] public Key Key5 { get => key5 = GetKey(5); set => SetValue(ref key5, value); }

    [CanBeNull] public Key Key6 { get => key6 = GetKey(6); set => SetValue(ref key6, value); }

    [CanBeNull] public Key Key7 { get => key7 = GetKey(7); set => SetValue(ref key7, value); }

    [CanBeNull] public Key Key8 { get => key8 = GetKey(8); set => SetValue(ref key8, value); }

    [CanBeNull] public Key Key9 { get => key9 = GetKey(9); set => SetValue(ref key9, value); }

    [CanBeNull] public Key Key10 { get => key10 = GetKey(10); set => SetValue(ref key10, value); }

    [CanBeNull] public Key Key11 { get => key11 = GetKey(11); set => SetValue(ref key11, value); }

    [CanBeNull] public Key Key12 { get => key12 = GetKey(12); set => SetValue(ref key12, value); }

    [CanBeNull] public Key Key13 { get => key13 = GetKey(13); set => SetValue(ref key13, value); }

    [CanBeNull] public Key Key14 { get => key14 = GetKey(14); set => SetValue(ref key14, value); }

    [CanBeNull] public Key Key15 { get => key15 = GetKey(15); set => SetValue(ref key15, value); }

    [CanBeNull] public Key Key16 { get => key16 = GetKey(16); set => SetValue(ref key16, value); }

    [CanBeNull] public Key Key17 { get => key17 = GetKey(17); set => SetValue(ref key17, value); }

    [CanBeNull] public Key Key18 { get => key18 = GetKey(18); set => SetValue(ref key18, value); }

    [CanBeNull] public Key Key19 { get => key19 = GetKey(19); set => SetValue(ref key19, value); }

    [CanBeNull] public Key Key20 { get => key20 = GetKey(20); set => SetValue(ref key20, value); }

    [CanBeNull] public Key Key21 { get => key21 = GetKey(21); set => SetValue(ref key21, value); }

    [CanBeNull] public Key Key22 { get => key22 = GetKey(22); set => SetValue(ref key22, value); }

    [CanBeNull] public Key Key23 { get => key23 = GetKey(23); set => SetValue(ref key23, value); }

    [CanBeNull] public Key Key24 { get => key24 = GetKey(24); set => SetValue(ref key24, value); }

    [CanBeNull] public Key Key25 { get => key25 = GetKey(25); set => SetValue(ref key25, value); }

    [CanBeNull] public Key Key26 { get => key26 = GetKey(26); set => SetValue(ref key26, value); }

    [CanBeNull] public Key Key27 { get => key27 = GetKey(27); set => SetValue(ref key27, value); }

    [CanBeNull] public Key Key28 { get => key28 = GetKey(28); set => SetValue(ref key28, value); }

    [CanBeNull] public Key Key29 { get => key29 = GetKey(29); set => SetValue(ref key29, value); }

    [CanBeNull] public Key Key30 { get => key30 = GetKey(30); set => SetValue(ref key30, value); }

    [CanBeNull] public Key Key31 { get => key31 = GetKey(31); set => SetValue(ref key31, value); }

    [CanBeNull] public Key Key32 { get => key32 = GetKey(32); set => SetValue(ref key32, value); }

    #endregion

    #region Leds

    /// <summary>
    /// LED slots work like the key slots: addresses 1 to 64, looked up again on each read, null for
    /// an unused address.
    /// </summary>
    [CanBeNull] public Led Led1 { get => led1 = GetLed(1); set => SetValue(ref led1, value); }

    [CanBeNull] public Led Led2 { get => led2 = GetLed(2); set => SetValue(ref led2, value); }

    [CanBeNull] public Led Led3 { get => led3 = GetLed(3); set => SetValue(ref led3, value); }

    [CanBeNull] public Led Led4 { get => led4 = GetLed(4); set => SetValue(ref led4, value); }

    [CanBeNull] public Led Led5 { get => led5 = GetLed(5); set => SetValue(ref led5, value); }

    [CanBeNull] public Led Led6 { get => led6 = GetLed(6); set => SetValue(ref led6, value); }

    [CanBeNull] public Led Led7 { get => led7 = GetLed(7); set => SetValue(ref led7, value); }

    [CanBeNull] public Led Led8 { get => led8 = GetLed(8); set => SetValue(ref led8, value); }

    [CanBeNull] public Led Led9 { get => led9 = GetLed(9); set => SetValue(ref led9, value); }

    [CanBeNull] public Led Led10 { get => led10 = GetLed(10); set => SetValue(ref led10, value); }

    [CanBeNull] public Led Led11 { get => led11 = GetLed(11); set => SetValue(ref led11, value); }

    [CanBeNull] public Led Led12 { get => led12 = GetLed(12); set => SetValue(ref led12, value); }

    [CanBeNull] public Led Led13 { get => led13 = GetLed(13); set => SetValue(ref led13, value); }

    [CanBeNull] public Led Led14 { get => led14 = GetLed(14); set => SetValue(ref led14, value); }

    [CanBeNull] public Led Led15 { get => led15 = GetLed(15); set => SetValue(ref led15, value); }

    [CanBeNull] public Led Led16 { get => led16 = GetLed(16); set => SetValue(ref led16, value); }

    [CanBeNull] public Led Led17 { get => led17 = GetLed(17); set => SetValue(ref led17, value); }

    [CanBeNull] public Led Led18 { get => led18 = GetLed(18); set => SetValue(ref led18, value); }

    [CanBeNull] public Led Led19 { get => led19 = GetLed(19); set => SetValue(ref led19, value); }

    [CanBeNull] public Led Led20 { get => led20 = GetLed(20); set => SetValue(ref led20, value); }

    [CanBeNull] public Led Led21 { get => led21 = GetLed(21); set => SetValue(ref led21, value); }

    [CanBeNull] public Led Led22 { get => led22 = GetLed(22); set => SetValue(ref led22, value); }

    [CanBeNull] public Led Led23 { get => led23 = GetLed(23); set => SetValue(ref led23, value); }

    [CanBeNull] public Led Led24 { get => led24 = GetLed(24); set => SetValue(ref led24, value); }

    [CanBeNull] public Led Led25 { get => led25 = GetLed(25); set => SetValue(ref led25, value); }

    [CanBeNull] public Led Led26 { get => led26 = GetLed(26); set => SetValue(ref led26, value); }

    [CanBeNull] public Led Led27 { get => led27 = GetLed(27); set => SetValue(ref led27, value); }

    [CanBeNull] public Led Led28 { get => led28 = GetLed(28); set => SetValue(ref led28, value); }

    [CanBeNull] public Led Led29 { get => led29 = GetLed(29); set => SetValue(ref led29, value); }

    [CanBeNull] public Led Led30 { get => led30 = GetLed(30); set => SetValue(ref led30, value); }

    [CanBeNull] public Led Led31 { get => led31 = GetLed(31); set => SetValue(ref led31, value); }

    [CanBeNull] public Led Led32 { get => led32 = GetLed(32); set => SetValue(ref led32, value); }

    [CanBeNull] public Led Led33 { get => led33 = GetLed(33); set => SetValue(ref led33, value); }

    [CanBeNull] public Led Led34 { get => led34 = GetLed(34); set => SetValue(ref led34, value); }

    [CanBeNull] public Led Led35 { get => led35 = GetLed(35); set => SetValue(ref led35, value); }

    [CanBeNull] public Led Led36 { get => led36 = GetLed(36); set => SetValue(ref led36, value); }

    [CanBeNull] public Led Led37 { get => led37 = GetLed(37); set => SetValue(ref led37, value); }

    [CanBeNull] public Led Led38 { get => led38 = GetLed(38); set => SetValue(ref led38, value); }

    [CanBeNull] public Led Led39 { get => led39 = GetLed(39); set => SetValue(ref led39, value); }

    [CanBeNull] public Led Led40 { get => led40 = GetLed(40); set => SetValue(ref led40, value); }

    [CanBeNull] public Led Led41 { get => led41 = GetLed(41); set => SetValue(ref led41, value); }

    [CanBeNull] public Led Led42 { get => led42 = GetLed(42); set => SetValue(ref led42, value); }

    [CanBeNull] public Led Led43 { get => led43 = GetLed(43); set => SetValue(ref led43, value); }

    [CanBeNull] public Led Led44 { get => led44 = GetLed(44); set => SetValue(ref led44, value); }

    [CanBeNull] public Led Led45 { get => led45 = GetLed(45); set => SetValue(ref led45, value); }

    [CanBeNull] public Led Led46 { get => led46 = GetLed(46); set => SetValue(ref led46, value); }

    [CanBeNull] public Led Led47 { get => led47 = GetLed(47); set => SetValue(ref led47, value); }

    [CanBeNull] public Led Led48 { get => led48 = GetLed(48); set => SetValue(ref led48, value); }

    [CanBeNull] public Led Led49 { get => led49 = GetLed(49); set => SetValue(ref led49, value); }

    [CanBeNull] public Led Led50 { get => led50 = GetLed(50); set => SetValue(ref led50, value); }

    [CanBeNull] public Led Led51 { get => led51 = GetLed(51); set => SetValue(ref led51, value); }

    [CanBeNull] public Led Led52 { get => led52 = GetLed(52); set => SetValue(ref led52, value); }

    [CanBeNull] public Led Led53 { get => led53 = GetLed(53); set => SetValue(ref led53, value); }

    [CanBeNull] public Led Led54 { get => led54 = GetLed(54); set => SetValue(ref led54, value); }

    [CanBeNull] public Led Led55 { get => led55 = GetLed(55); set => SetValue(ref led55, value); }

    [CanBeNull] public Led Led56 { get => led56 = GetLed(56); set => SetValue(ref led56, value); }

    [CanBeNull] public Led Led57 { get => led57 = GetLed(57); set => SetValue(ref led57, value); }

    [CanBeNull] public Led Led58 { get => led58 = GetLed(58); set => SetValue(ref led58, value); }

    [CanBeNull] public Led Led59 { get => led59 = GetLed(59); set => SetValue(ref led59, value); }

    [CanBeNull] public Led Led60 { get => led60 = GetLed(60); set => SetValue(ref led60, value); }

    [CanBeNull] public Led Led61 { get => led61 = GetLed(61); set => SetValue(ref led61, value); }

    [CanBeNull] public Led Led62 { get => led62 = GetLed(62); set => SetValue(ref led62, value); }

    [CanBeNull] public Led Led63 { get => led63 = GetLed(63); set => SetValue(ref led63, value); }

    [CanBeNull] public Led Led64 { get => led64 = GetLed(64); set => SetValue(ref led64, value); }

    #endregion

    #region Sections

    /// <summary>
    /// Four section slots with addresses 1 to 4, looked up the same way.
    /// </summary>
    [CanBeNull] public Section Section1 { get => section1 = GetSection(1); set => SetValue(ref section1, value); }

    [CanBeNull] public Section Section2 { get => section2 = GetSection(2); set => SetValue(ref section2, value); }

    [CanBeNull] public Section Section3 { get => section3 = GetSection(3); set => SetValue(ref section3, value); }

    [CanBeNull] public Section Section4 { get => section4 = GetSection(4); set => SetValue(ref section4, value); }
    #endregion

    /// <summary>
    /// New DelegateCommand objects are built on each read; their can-execute methods gate them on
    /// the current selection and clipboard.
    /// </summary>
    public ICommand CutLedSettingsCommand => new DelegateCommand(OnCutLed, CanCutLed);

    public ICommand CopyLedSettingsCommand => new DelegateCommand(OnCopyLed, CanCopyLed);

    public ICommand PasteLedSettingsCommand => new DelegateCommand(OnPasteLed, CanPasteLed);

    public ICommand PasteAllLedSettingsCommand => new DelegateCommand(OnPasteAllLed, CanPasteLed);

    /// <summary>
    /// Stores the snapshot and remembers the source. The source is cleared only when a paste runs,
    /// so a cut without a paste leaves it unchanged.
    /// </summary>
    private void OnCutLed()
    {
        cutLed = SelectedLed;
        ledSetting = JsonConvert.SerializeObject(SelectedLed);
    }

    private bool CanCutLed() => SelectedLed != null;

    /// <summary>
    /// Resets cutLed, so a later paste leaves the source intact even after an earlier cut.
    /// </summary>
    private void OnCopyLed()
    {
        cutLed = null;
        ledSetting = JsonConvert.SerializeObject(SelectedLed);
    }

    private bool CanCopyLed() => SelectedLed != null;

    /// <summary>
    /// PopulateObject writes the snapshot's properties onto the selected LED in place. After a cut,
    /// the source is cleared and cutLed reset, so a second paste still applies the snapshot but
    /// clears nothing.
    /// </summary>
    private void OnPasteLed()
    {
        JsonConvert.PopulateObject(ledSetting, SelectedLed);
        cutLed?.ClearSetting();
        cutLed = null;
    }

    /// <summary>
    /// Applies the snapshot to every LED of the keyboard, then clears the cut source in the same
    /// way as a single paste.
    /// </summary>
    private void OnPasteAllLed()
    {
        Keyboard.Leds.ForEach(item => JsonConvert.PopulateObject(ledSetting, item));
        cutLed?.ClearSetting();
        cutLed = null;
    }

    /// <summary>
    /// Paste needs both a snapshot and a selected LED. Paste-all shares this check, so it is also
    /// disabled while no LED is selected.
    /// </summary>
    private bool CanPasteLed() => !string.IsNullOrEmpty(ledSetting) && SelectedLed != null;

    /// <summary>
    /// Built on each read. FindResource throws if a glyph key is missing from the application
    /// resources. Paste and paste-all share the PasteButtonImage glyph.
    /// </summary>
    public List<MenuItem> MenuLedItems =>
    [
        new MenuItem
        {
            Command = CutLedSettingsCommand,
            Visible = true,
            HeaderName = ResManager.CutLedSettings,
            Glyph = (string)Application.Current.FindResource("CutButtonImage")
        },
        new MenuItem
        {
            Command = CopyLedSettingsCommand,
            Visible = true,
            HeaderName = ResManager.CopyLedSettings,
            Glyph = (string)Application.Current.FindResource("CopyButtonImage")
        },
        new MenuItem
        {
            Command = PasteLedSettingsCommand,
            Visible = true,
            HeaderName = ResManager.PasteLedSettings,
            Glyph = (string)Application.Current.FindResource("PasteButtonImage")
        },
        new MenuItem
        {
            Command = PasteAllLedSettingsCommand,
            Visible = true,
            HeaderName = ResManager.PasteAllLedSettings,
            Glyph = (string)Application.Current.FindResource("PasteButtonImage")
        }
    ];

    public ICommand CutKeySettingsCommand => new DelegateCommand(OnCutKey, CanCutKey);

    public ICommand CopyKeySettingsCommand => new DelegateCommand(OnCopyKey, CanCopyKey);

    public ICommand PasteKeySettingsCommand => new DelegateCommand(OnPasteKey, CanPasteKey);

    public ICommand PasteAllKeySettingsCommand => new DelegateCommand(OnPasteAllKey, CanPasteKey);

    /// <summary>
    /// As with LEDs, the source key is remembered so the next paste clears it; its AccessKeysList
    /// is held beside the JSON snapshot.
    /// </summary>
    private void OnCutKey()
    {
        cutKey = SelectedKey;
        keySetting = JsonConvert.SerializeObject(SelectedKey);
        keys = SelectedKey.AccessKeysList;
    }

    private bool CanCutKey() => SelectedKey != null;

    private void OnCopyKey()
    {
        keySetting = JsonConvert.SerializeObject(SelectedKey);
        keys = SelectedKey.AccessKeysList;
        cutKey = null;
    }

    private bool CanCopyKey() => SelectedKey != null;

    /// <summary>
    /// AccessKeysList is assigned after PopulateObject, so the stored list replaces whatever the
    /// JSON set for that property.
    /// </summary>
    private void OnPasteKey()
    {
        JsonConvert.PopulateObject(keySetting, SelectedKey);
        SelectedKey.AccessKeysList = keys;
        cutKey?.ClearSetting();
        cutKey = null;
    }

    /// <summary>
    /// Reset and test keys are skipped. Every Default key gets the snapshot and the stored access
    /// key list, then the cut source is cleared.
    /// </summary>
    private void OnPasteAllKey()
    {
        Keyboard.Keys.ForEach(item =>
        {
            if (item.Type != EKeyType.Default) return;
            JsonConvert.PopulateObject(keySetting, item);
            item.AccessKeysList = keys;
        });
        cutKey?.ClearSetting();
        cutKey = null;
    }

    /// <summary>
    /// Same rule as LED paste: it needs a snapshot and a selected key.
    /// </summary>
    private bool CanPasteKey() => !string.IsNullOrEmpty(keySetting) && SelectedKey != null;

    /// <summary>
    /// Key menu, built on each read with the same glyph resources as the LED menu.
    /// </summary>
    public List<MenuItem> MenuKeyItems =>
    [
        new MenuItem
        {
            Command = CutKeySettingsCommand,
            Visible = true,
            HeaderName = ResManager.CutKeySettings,
            Glyph = (string)Application.Current.FindResource("CutButtonImage")
        },
        new MenuItem
        {
            Command = CopyKeySettingsCommand,
            Visible = true,
            HeaderName = ResManager.CopyKeySettings,
            Glyph = (string)Application.Current.FindResource("CopyButtonImage")
        },
        new MenuItem
        {
            Command = PasteKeySettingsCommand,
            Visible = true,
            HeaderName = ResManager.PasteKeySettings,
            Glyph = (string)Application.Current.FindResource("PasteButtonImage")
        },
        new MenuItem
        {
            Command = PasteAllKeySettingsCommand,
            Visible = true,
            HeaderName = ResManager.PasteAllKeySettings,
            Glyph = (string)Application.Current.FindResource("PasteButtonImage")
        }
    ];

    #region LeakageOrDoor

    /// <summary>
    /// Move and formatting commands, built on each read, each calling one of the handlers below.
    /// </summary>
    public ICommand LeftMoveCommand => new DelegateCommand(OnLeftMove);

    public ICommand RightMoveCommand => new DelegateCommand(OnRightMove);

    public ICommand UpMoveCommand => new DelegateCommand(OnUpMove);

    public ICommand DownMoveCommand => new DelegateCommand(OnDownMove);

    public ICommand ClearCommand => new DelegateCommand(OnClear);

    public ICommand SetCenteredCommand => new DelegateCommand(OnSetCenteredExecuted);

    public ICommand SetLeftAlignedCommand => new DelegateCommand(OnSetLeftAlignedExecuted);

    public ICommand LettersScaleCommand => new DelegateCommand(OnLettersScaleExecuted);

    public ICommand IncreaseFontSizeCommand => new DelegateCommand(OnIncreaseFontSizeExecuted);

    public ICommand DecreaseFontSizeCommand => new DelegateCommand(OnDecreaseFontSizeExecuted);

    /// <summary>
    /// Checks the selection in the order Default key, LED, section, public LED and acts on the
    /// first match. Keyboard.LeftMove returns an element of the same kind, which the click handler
    /// then selects while updating the header. A selected reset or test key matches nothing, since
    /// ClearSelected left the other three null, so the command does nothing.
    /// </summary>
    private void OnLeftMove()
    {
        if (SelectedKey is { Type: EKeyType.Default })
        {
            OnClickKey(Keyboard.LeftMove(SelectedKey));
            return;
        }

        if (SelectedLed != null)
        {
            OnClickLed(Keyboard.LeftMove(SelectedLed));
            return;
        }

        if (SelectedSection != null)
        {
            OnClickSection(Keyboard.LeftMove(SelectedSection));
            return;
        }

        if (SelectedPublicLed != null)
        {
            OnClickPublicLed(Keyboard.LeftMove(SelectedPublicLed));
        }
    }

    /// <summary>
    /// Same order and reset/test fall-through as OnLeftMove, using RightMove.
    /// </summary>
    private void OnRightMove()
    {
        if (SelectedKey is { Type: EKeyType.Default })
        {
            OnClickKey(Keyboard.RightMove(SelectedKey));
            return;
        }

        if (SelectedLed != null)
        {
            OnClickLed(Keyboard.RightMove(SelectedLed));
            return;
        }

        if (SelectedSection != null)
        {
            OnClickSection(Keyboard.RightMove(SelectedSection));
            return;
        }

        if (SelectedPublicLed != null)
        {
            OnClickPublicLed(Keyboard.RightMove(SelectedPublicLed));
        }
    }

    /// <summary>
    /// Same order and fall-through as OnLeftMove, using UpMove.
    /// </summary>
    private void OnUpMove()
    {
        if (SelectedKey is { Type: EKeyType.Default })
        {
            OnClickKey(Keyboard.UpMove(SelectedKey));
            return;
        }

        if (SelectedLed != null)
        {
            OnClickLed(Keyboard.UpMove(SelectedLed));
            return;
        }

        if (SelectedSection != null)
        {
            OnClickSection(Keyboard.UpMove(SelectedSection));
            return;
        }

        if (SelectedPublicLed != null)
        {
            OnClickPublicLed(Keyboard.UpMove(SelectedPublicLed));
        }
    }

    /// <summary>
    /// Same order and fall-through as OnLeftMove, using DownMove.
    /// </summary>
    private void OnDownMove()
    {
        if (SelectedKey is { Type: EKeyType.Default })
        {
            OnClickKey(Keyboard.DownMove(SelectedKey));
            return;
        }

        if (SelectedLed != null)
        {
            OnClickLed(Keyboard.DownMove(SelectedLed));
            return;
        }

        if (SelectedSection != null)
        {
            OnClickSection(Keyboard.DownMove(SelectedSection));
            return;
        }

        if (SelectedPublicLed != null)
        {
            OnClickPublicLed(Keyboard.DownMove(SelectedPublicLed));
        }
    }

    /// <summary>
    /// Clears the first selection found, in the same order as the moves; a selected reset or test
    /// key is skipped. Keys and LEDs use ClearSetting, while sections and public LEDs use
    /// ClearSettings.
    /// </summary>
    private void OnClear()
    {
        if (SelectedKey is { Type: EKeyType.Default })
        {
            SelectedKey.ClearSetting();
            return;
        }

        if (SelectedLed != null)
        {
            SelectedLed.ClearSetting();
            return;
        }

        if (SelectedSection != null)
        {
            SelectedSection.ClearSettings();
            return;
        }

        SelectedPublicLed?.ClearSettings();
    }

    /// <summary>
    /// Sets Centered orientation on every key, LED and section that has a description, not only on
    /// the selected element.
    /// </summary>
    private void OnSetCenteredExecuted()
    {
        var elementsWithDescription = GetElementsWithDescription();

        if (!elementsWithDescription.Any())
            return;

        foreach (var item in elementsWithDescription)
        {
            item.Orientation = EOrientation.Centered;
        }
    }

    private void OnSetLeftAlignedExecuted()
    {
        var elementsWithDescription = GetElementsWithDescription();

        if (!elementsWithDescription.Any())
            return;

        foreach (var item in elementsWithDescription)
        {
            item.Orientation = EOrientation.LeftAligned;
        }
    }

    /// <summary>
    /// Collects keys of every type, LEDs and sections with a non-empty description, in that order;
    /// public LEDs are not included. It reads the keyboard field directly, so a keyboard must be
    /// set.
    /// </summary>
    private List<IDescribed> GetElementsWithDescription()
    {
        var list = new List<IDescribed>();
        list.AddRange(keyboard.Keys.Where(item => !string.IsNullOrEmpty(item.Description)));
        list.AddRange(keyboard.Leds.Where(item => !string.IsNullOrEmpty(item.Description)));
        list.AddRange(keyboard.Sections.Where(item => !string.IsNullOrEmpty(item.Description)));
        return list;
    }

    /// <summary>
    /// The first element's description sets the direction for all of them: fewer upper-case than
    /// lower-case letters turns every description upper-case, otherwise all become lower-case. For
    /// example, "Door 1" has 1 upper and 3 lower, so all go upper; "DOOR" has 4 upper and 0 lower,
    /// so all go lower; "Ab" is a tie and goes lower.
    /// </summary>
    private void OnLettersScaleExecuted()
    {
        var elementsWithDescription = GetElementsWithDescription();

        if (!elementsWithDescription.Any())
            return;

        var anyElement = elementsWithDescription.First();

        if (anyElement.Description.Count(char.IsUpper) < anyElement.Description.Count(char.IsLower))
        {
            foreach (var item in elementsWithDescription)
            {
                // ToUpper and ToLower follow the current culture's casing rules.
                item.Description = item.Description.ToUpper();
            }

            return;
        }

        foreach (var item in elementsWithDescription)
        {
            item.Description = item.Description.ToLower();
        }
    }

    /// <summary>
    /// Raises FontSize by one on every described key, LED and section.
    /// </summary>
    private void OnIncreaseFontSizeExecuted()
    {
        var elementsWithDescription = GetElementsWithDescription();

        if (!elementsWithDescription.Any())
            return;

        foreach (var item in elementsWithDescription)
        {
            item.FontSize++;
        }
    }

    /// <summary>
    /// Lowers FontSize by one on each of the same elements.
    /// </summary>
    private void OnDecreaseFontSizeExecuted()
    {
        var elementsWithDescription = GetElementsWithDescription();

        if (!elementsWithDescription.Any())
            return;

        foreach (var item in elementsWithDescription)
        {
            item.FontSize--;
        }
    }

    #endregion
}
