/*
 * Represents one addressed device on a panel in the monitoring view. It turns the device's state
 * and flag into display text, a status colour and an element category, and it formats analog
 * readings. Commands such as block, reset, test, rename and type query are forwarded to the panel
 * SDK using the panel address and device address. GetPriority and GetStatusString are the shared
 * mappings from state and flag that Status, IsManyStatus and GetStateString read, so State and
 * Flag should be set before those are read. Changing DeviceType rebuilds the test button's glyph
 * and text, and the same type lists decide whether TurnOn asks for confirmation and whether the
 * turn commands are enabled.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Core;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Extensions;
using TallaRen.Vesta.Common.Helpers;
using TallaRen.Vesta.Monitoring.Model.Base;
using TallaRen.Vesta.Monitoring.Model.Interface;
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using TallaRen.Vesta.Monitoring.Templates;
using TallaRen.Vesta.Monitoring.ViewModel;
using TallaRen.Vesta.VestaSdk;
using DevExpress.Mvvm;
using System;
using System.Linq;
using System.Threading.Tasks;
using TallaRen.Vesta.VestaSdk.Elements.State;

namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Every command method receives the SDK as an argument instead of storing it, so the element
    /// holds only state and addresses, and the caller chooses which panel connection is used.
    /// </summary>
    internal sealed class DeviceElement
        : VestaElement,
            IReset,
            IBlockToggle,
            IManyStatus,
            IGetAnalogSignal,
            IUpdateName,
            IGetDeviceType,
            ITurnToggle,
            IGetVersion
    {
        /// <summary>
        /// The field initializers call the overloads without a type, so until a DeviceType is
        /// assigned the button shows the exit-test resource and text; the DeviceType setter
        /// replaces both once a type is known.
        /// </summary>
        private string turnOnGlyph = GetTurnOnGlyph();
        private string turnOnText = GetTurnOnText();
        private string id;
        private string parentId;
        private string addressString;
        private EPollerDeviceType? deviceType;

        public int PanelAddress { get; set; }
        public EDeviceState? State { get; set; }
        public EDeviceFlag? Flag { get; set; }
        
        /// <summary>
        /// Keys are analog kinds and values are raw bytes; GetAnalogInfo formats only TEMPERATURE,
        /// SMOKELEVEL, DUSTINESSLEVEL and IPDL entries and ignores the rest. Starting from an empty
        /// dictionary lets GetAnalogInfo call Any() directly.
        /// </summary>
        public Dictionary<EAnalogType, byte> AnalogSignals { get; set; } = new Dictionary<EAnalogType, byte>();

        public override string SvgSourse { get; set; } = "ModuleSvg";
        public override int StateCount { get; set; } = 1;

        /// <summary>
        /// Each of these three strings is built on first read and cached with ??=, so PanelAddress
        /// and Address must be set before any of them is read; later changes to either address do
        /// not reach the cached text. For panel 2, address 15 they give "Device2.15", "Panel2" and
        /// "2.15".
        /// </summary>
        public override string Id => id ??= $"Device{PanelAddress}.{Address}";
        public override string ParentId => parentId ??= $"Panel{PanelAddress}";
        public override string AddressString => addressString ??= $"{PanelAddress}.{Address}";
        public override System.Windows.Media.Color Status
        {
            get
            {
                // A null Flag is treated as no flags at all, so a device in Ok state without a
                // flag maps to the single index 2.
                var statuses = GetPriority(State, Flag ?? 0);
                // GetPriority returns one index for most states and two for ExitActive with a
                // flag, e.g. [8, 7]. Taking MainWindowViewModel.Index modulo the count makes the
                // colour alternate between the two as Index advances, and stay fixed when there is
                // only one; every index returned must exist as a key in StatusPriority.
                return StatusPriority[statuses[MainWindowViewModel.Index % statuses.Count]];
            }
        }

        public override EPollerDeviceType? DeviceType
        {
            get => deviceType;
            set
            {
                // When SetProperty reports that the value did not change, the glyph and text are
                // left as they are and nothing is recomputed.
                if (!SetProperty(ref deviceType, value))
                    return;

                // Both are assigned through their properties rather than their fields, so their
                // own SetProperty setters run for the new values.
                TurnOnGlyph = GetTurnOnGlyph(value);
                TurnOnText = GetTurnOnText(value);
            }
        }

        public override EElementState ElementState
        {
            get
            {
                // Starting from None lets every state that is not listed, and a null State, fall
                // through unchanged.
                EElementState currentState = EElementState.None;

                // Only the listed fault states count as Defect and only Block counts as Disable;
                // everything else, including null, is None. This list matches the states that
                // GetPriority maps to 4.
                switch (State)
                {
                    case EDeviceState.Dust:
                    case EDeviceState.BadNet:
                    case EDeviceState.BadNetCs:
                    case EDeviceState.BadNetBrake:
                    case EDeviceState.PreDust:
                    case EDeviceState.Bad:
                    case EDeviceState.UnknownType:
                    case EDeviceState.NoPower:
                    case EDeviceState.FailAddress:
                    case EDeviceState.UnknownProtocol:
                    case EDeviceState.DoesntWork:
                        currentState = EElementState.Defect;
                        break;

                    case EDeviceState.Block:
                        currentState = EElementState.Disable;
                        break;
                }

                return currentState;
            }
        }


        protected override string GetStateString()
        {
            // The state text always comes first, and analog information is only ever appended
            // after it.
            string stateString = GetStatusString(State, Flag ?? 0);
            string analogInfo = GetAnalogInfo();

            if (!string.IsNullOrEmpty(analogInfo))
                return stateString + "                         " + analogInfo;
            return stateString;
        }

        public static string GetStatusString(EDeviceState? state, EDeviceFlag deviceFlag)
        {
            List<string> flags = new List<string>();

            // With ExitActive the flag texts come first, followed by the state text added
            // below, so the result reads like "alarm, exit active". For OK only the single
            // strongest flag is shown instead.
            if (state == EDeviceState.ExitActive)
            {
                if (deviceFlag.HasFlag(EDeviceFlag.Alarm))
                    flags.Add(ResManager.AlarmState);

                if (deviceFlag.HasFlag(EDeviceFlag.Atten))
                    flags.Add(ResManager.AttenState);

                if (deviceFlag.HasFlag(EDeviceFlag.Defect))
                    flags.Add(ResManager.DefectState);
            }


            // For Ok, only the first matching flag is shown, checked in the order Alarm, Atten,
            // Defect, so Ok with Alarm and Defect set yields just the alarm text. A null state
            // gives an empty string, and any value not listed throws.
            string status = state switch
            {
                EDeviceState.Ok => deviceFlag switch
                {
                    _ when deviceFlag.HasFlag(EDeviceFlag.Alarm) => ResManager.AlarmState,
                    _ when deviceFlag.HasFlag(EDeviceFlag.Atten) => ResManager.AttenState,
                    _ when deviceFlag.HasFlag(EDeviceFlag.Defect) => ResManager.DefectState,
                    _ => ResManager.OkState
                },
                EDeviceState.NotConnect => ResManager.NotConnectState,
                EDeviceState.Dust => ResManager.DustState,
                EDeviceState.BadNet => ResManager.BadNetState,
                EDeviceState.BadNetCs => ResManager.BadNetCsState,
                EDeviceState.BadNetBrake => ResManager.BadNetBrakeState,
                EDeviceState.Test => ResManager.TestState,
                EDeviceState.PreDust => ResManager.PreDustState,
                EDeviceState.ReRequest => ResManager.ReRequestState,
                EDeviceState.ExitActive => ResManager.ExitActiveState,
                EDeviceState.ExitOff => ResManager.ExitOffState,
                EDeviceState.Bad => ResManager.BadState,
                EDeviceState.Block => ResManager.BlockState,
                EDeviceState.UnknownType => ResManager.UnknownTypeState,
                EDeviceState.Init => ResManager.InitState,
                EDeviceState.FireIp => ResManager.FireIpState,
                EDeviceState.Alarm => ResManager.AlarmState,
                EDeviceState.NoPower => ResManager.NoPowerState,
                EDeviceState.FailAddress => ResManager.FailAddressState,
                EDeviceState.UnknownProtocol => ResManager.UnknownProtocolState,
                EDeviceState.DoesntWork => ResManager.DoesntWork,
                EDeviceState.Undefined => ResManager.UndefinedState,
                EDeviceState.CodeState => ResManager.CodeStateState,
                EDeviceState.NotPolled => ResManager.NotPolledState,
                EDeviceState.UnknownState => ResManager.UnknownState,
                null => string.Empty,
                _ => throw new ArgumentOutOfRangeException(nameof(state), state, null)
            };

            // The state text is always added last. For example, ExitActive with Alarm and Defect
            // set joins to the alarm text, the defect text and the exit-active text, separated by
            // ", ".
            flags.Add(status);


            return string.Join(", ", flags);
        }

        public string GetAnalogInfo()
        {
            // An empty dictionary yields an empty string, which GetStateString uses to skip the
            // separator entirely.
            if (!AnalogSignals.Any())
                return string.Empty;

            List<string> messages = new List<string>();

            AnalogSignals.ForEachM(item =>
            {
                switch (item.Key)
                {
                    case EAnalogType.TEMPERATURE:
                        // Raw temperature values below 70 produce no line; otherwise 70 is
                        // subtracted, so a raw 95 shows as "T = 25 °C".
                        if(item.Value >= 70)
                            messages.Add($"T = {item.Value - 70} °C");
                        break;
                    case EAnalogType.SMOKELEVEL:
                        // The raw smoke byte is divided by 100 and rounded to two decimal places,
                        // so a raw 37 shows as "m = 0.37".
                        messages.Add($"m = {Math.Round((double)item.Value / 100, 2)} дБ/м");
                        break;
                    case EAnalogType.DUSTINESSLEVEL:
                        messages.Add($"z = {item.Value} %");
                        break;
                    case EAnalogType.IPDL:
                        // The IPDL byte holds two 4-bit fields: the low nibble becomes the c line
                        // and the high nibble the z line, each passed through GetIPDLValue. A raw
                        // 0x52 passes 2 for c and 5 for z.
                        messages.Add($"c = {AnalogValueHelper.GetIPDLValue(item.Value & 0x0F)} %");
                        messages.Add($"z = {AnalogValueHelper.GetIPDLValue((item.Value >> 4) & 0x0F)} %");
                        break;
                }
            });

            // Lines appear in the dictionary's enumeration order and are joined with "; ".
            return string.Join("; ", messages);
        }

        /// <summary>
        /// Returns indices into StatusPriority. ALARM outranks ATTEN, which outranks DEFECT, so
        /// only the first matching flag counts. ExitActive puts 8 first and adds the flag's
        /// index second, so the colour alternates between them.
        /// </summary>
        public static List<int> GetPriority(EDeviceState? state, EDeviceFlag deviceFlag) =>
            state switch
            {
                EDeviceState.Ok => deviceFlag switch
                {
                    _ when deviceFlag.HasFlag(EDeviceFlag.Alarm) => [7],
                    _ when deviceFlag.HasFlag(EDeviceFlag.Atten) => [6],
                    _ when deviceFlag.HasFlag(EDeviceFlag.Defect) => [5],

                    _ => [2]
                }, //Если ОК, то проверяется флаг

                EDeviceState.NotConnect => [1],
                EDeviceState.ExitOff => [2],
                EDeviceState.Block => [3],
                EDeviceState.ReRequest => [0],

                EDeviceState.ExitActive => deviceFlag switch
                {
                    _ when deviceFlag.HasFlag(EDeviceFlag.Alarm) => [8, 7],
                    _ when deviceFlag.HasFlag(EDeviceFlag.Atten) => [8, 6],
                    _ when deviceFlag.HasFlag(EDeviceFlag.Defect) => [8, 5],
                    _ => [8]
                },

                EDeviceState.FireIp or
                EDeviceState.Alarm => [7],

                EDeviceState.Dust or
                EDeviceState.BadNet or
                EDeviceState.BadNetCs or
                EDeviceState.BadNetBrake or
                EDeviceState.PreDust or
                EDeviceState.Bad or
                EDeviceState.UnknownType or
                EDeviceState.NoPower or
                EDeviceState.FailAddress or
                EDeviceState.UnknownProtocol or
                EDeviceState.DoesntWork => [4],

                EDeviceState.Test or
                EDeviceState.Init or
                EDeviceState.Undefined or
                EDeviceState.CodeState or
                EDeviceState.NotPolled or
                EDeviceState.UnknownState or
                null => [0],

                _ => throw new ArgumentOutOfRangeException()
            };

        /// <summary>
        /// Falls back to the generic device resource text when TextForLoaded is null or empty.
        /// </summary>
        public override string Name => string.IsNullOrEmpty(TextForLoaded) ? ResManager.Device : TextForLoaded;

        /// <summary>
        /// Every SDK command identifies the device by the pair PanelAddress and Address, the same
        /// pair that AddressString shows.
        /// </summary>
        public void Unblock(IPanelSdk sdk)
        {
            sdk.UnblockDevice(PanelAddress, Address);
        }

        /// <summary>
        /// Unblocking is offered only while the device is in Block state, and blocking only while
        /// it is not, so exactly one of the two is available at any time.
        /// </summary>
        public bool CanUnblock() => State is EDeviceState.Block;

        /// <summary>
        /// Blocked means exactly that State is Block, because this reuses the CanUnblock test.
        /// </summary>
        public bool IsBlocked() => CanUnblock();

        public void Block(IPanelSdk sdk)
        {
            sdk.BlockDevice(PanelAddress, Address);
        }

        /// <summary>
        /// The block command is shown for every device; whether it can be used is decided
        /// separately by CanBlock and CanUnblock.
        /// </summary>
        public bool VisibleBlock()
        {
            return true;
        }

        /// <summary>
        /// A null State counts as not blocked, so blocking is available before any state has been
        /// received.
        /// </summary>
        public bool CanBlock() => State is not EDeviceState.Block;

        public void Reset(IPanelSdk sdk)
        {
            sdk.ResetDevice(PanelAddress, Address);
        }

        public bool IsManyStatus()
        {
            // More than one priority index happens only for ExitActive combined with a flag.
            return GetPriority(State, Flag ?? 0).Count > 1;
        }
        public void GetAnalogSignal(IPanelSdk sdk, ISplashScreenService splashScreenService)
        {
            // The analog read runs through Task.Run and the caller waits on Result, so the splash
            // screen is hidden and the message built only after the SDK has returned its values.
            var analog = Task.Run(() => sdk.GetAnalogValue(PanelAddress, Address)).Result;

            splashScreenService.HideSplashScreen();

            List<string> messages = new List<string>();
            // Uses the same conversions as GetAnalogInfo, but with localized format strings, and
            // adds AMK_STATE, which GetAnalogInfo does not handle.
            analog.ForEachM(item =>
            {
                switch (item.Key)
                {
                    case EAnalogType.TEMPERATURE:
                        if(item.Value >= 70)
                            messages.Add(string.Format(ResManager.TemperatureLevel, item.Value - 70));
                        break;
                    case EAnalogType.SMOKELEVEL:
                        messages.Add(string.Format(ResManager.SmokeLevel, Math.Round((double)item.Value / 100, 2)));
                        break;
                    case EAnalogType.DUSTINESSLEVEL:
                        messages.Add(string.Format(ResManager.DustinessLevel, item.Value));
                        break;
                    case EAnalogType.AMK_STATE:
                        // Each of the eight bits of AMK_STATE adds its own defect line, starting
                        // with bit 0. For example, a raw 0x05 adds AMKDefect1 and AMKDefect3.
                        if ((item.Value & 0x1) == 0x1)
                            messages.Add(ResManager.AMKDefect1);
                        if ((item.Value & 0x2) >> 1 == 0x01)
                            messages.Add(ResManager.AMKDefect2);
                        if ((item.Value & 0x4) >> 2 == 0x01)
                            messages.Add(ResManager.AMKDefect3);
                        if ((item.Value & 0x8) >> 3 == 0x01)
                            messages.Add(ResManager.AMKDefect4);
                        if ((item.Value & 0x10) >> 4 == 0x01)
                            messages.Add(ResManager.AMKDefect5);
                        if ((item.Value & 0x20) >> 5 == 0x01)
                            messages.Add(ResManager.AMKDefect6);
                        if ((item.Value & 0x40) >> 6 == 0x01)
                            messages.Add(ResManager.AMKDefect7);
                        if ((item.Value & 0x80) >> 7 == 0x01)
                            messages.Add(ResManager.AMKDefect8);
                        break;
                    case EAnalogType.IPDL:
                        messages.Add(string.Format(ResManager.SignalWeakening, AnalogValueHelper.GetIPDLValue(item.Value & 0x0F)));
                        messages.Add(string.Format(ResManager.CompensationDustLevel, AnalogValueHelper.GetIPDLValue((item.Value >> 4) & 0x0F)));
                        break;
                }
            });

            // When no line was produced, the box shows NoAnalogSignal instead. This also happens
            // when a temperature below 70 was the only reading.
            DXMessageBox.Show(messages.Any() ? string.Join(Environment.NewLine, messages) : ResManager.NoAnalogSignal);
        }

        public void GetVersion(IPanelSdk sdk, ISplashScreenService splashScreenService)
        {
            // Only Item1 of the returned tuple is used. Unlike the analog read, this SDK call is
            // made directly on the calling thread.
            var version = sdk.GetFirmwareBoardVersionValue(PanelAddress, Address);

            splashScreenService.HideSplashScreen();

            List<string> messages = new List<string>();

            // A zero firmware value is treated as absent, which leaves the list empty and shows
            // NoFirmware.
            if (version.Item1 != 0)
                messages.Add($"{ResManager.Firmware} {version.Item1}");

            DXMessageBox.Show(messages.Any() ? string.Join(Environment.NewLine, messages) : ResManager.NoFirmware);
        }

        /// <summary>
        /// Both checks return false for this element, so the analog-signal command is neither shown
        /// nor enabled through them.
        /// </summary>
        public bool VisibleGetAnalogSignal() => false;

        public bool CanGetAnalogSignal() => false;

        public void UpdateName(IPanelSdk sdk)
        {
            sdk.UpdateNameDevice(PanelAddress, Address);
        }

        public void GetDeviceType(IPanelSdk sdk)
        {
            sdk.GetDeviceType(PanelAddress, Address);
        }

        /// <summary>
        /// The glyph is looked up in the application resources on every read rather than cached.
        /// </summary>
        public override string GetDeviceTypeGlyph => Application.Current.FindResource("GetDevicesTypeSvg")?.ToString();
        public override string GetDeviceTypeText => ResManager.GetDeviceType;


        public void TurnOn(IPanelSdk sdk, ISplashScreenService screenService)
        {
            // Only the TEST_ types, KNOCKSENSOR and the two AVATAR types ask for confirmation,
            // using the current TurnOnText; declining returns before any SDK call. The NZSM types
            // and all other types go straight to the command.
            switch (DeviceType)
            {
                case
                    EPollerDeviceType.TEST_HEAT
                    or EPollerDeviceType.TEST_RBS
                    or EPollerDeviceType.TEST_SPR
                    or EPollerDeviceType.TEST_DYMFIRE
                    or EPollerDeviceType.TEST_REI
                    or EPollerDeviceType.KNOCKSENSOR
                    or EPollerDeviceType.AVATARSTB
                    or EPollerDeviceType.AVATARSTK:

                    if (!Ask.RealyAskAreYouSure(TurnOnText))
                        return;
                    break;
            }

            // The splash screen covers only the SDK call, after any confirmation has been
            // answered.
            screenService.ShowSplashScreen();
            sdk.TurnOnDevice(PanelAddress, Address);
            screenService.HideSplashScreen();
        }

        /// <summary>
        /// Both turn commands are enabled for the same set of types: those that TurnOn confirms,
        /// plus the five NZSM types.
        /// </summary>
        public bool CanTurnOn() => IsActiveCommand();
        public bool CanTurnOff() => IsActiveCommand();

        public override string TurnOnGlyph
        {
            get => turnOnGlyph;
            set => SetProperty(ref turnOnGlyph, value);
        }

        public override string TurnOnText
        {
            get => turnOnText;
            set => SetProperty(ref turnOnText, value);
        }

        
        /// <summary>
        /// The five NZSM types get the entry-test glyph; every other type, including null, gets the
        /// exit-test glyph. GetTurnOnText uses the same split, so the glyph and text always agree.
        /// </summary>
        public static string GetTurnOnGlyph(EPollerDeviceType? type = null) =>
            type switch
            {
                EPollerDeviceType.HEAT_NZSM or EPollerDeviceType.RBS_NZSM
                    or EPollerDeviceType.SPR_NZSM or EPollerDeviceType.DF_NZSM
                    or EPollerDeviceType.REI_NZSM =>
                    Application.Current.FindResource("StartTestEntrySvg")?.ToString(),
                _ => Application.Current.FindResource("StartTestExitSvg")?.ToString()
            };

        public static string GetTurnOnText(EPollerDeviceType? type = null) =>
            type switch
            {
                EPollerDeviceType.HEAT_NZSM or EPollerDeviceType.RBS_NZSM
                    or EPollerDeviceType.SPR_NZSM or EPollerDeviceType.DF_NZSM
                    or EPollerDeviceType.REI_NZSM =>
                    ResManager.StartTestEntry,
                _ => ResManager.StartTestExit
            };

        /// <summary>
        /// Unlike TurnOn, this sends the command without confirmation and without a splash screen.
        /// </summary>
        public void TurnOff(IPanelSdk sdk)
        {
            sdk.TurnOffDevice(PanelAddress, Address);
        }

        private bool IsActiveCommand()
        {
            // A null DeviceType falls into the default arm, so both turn commands stay disabled
            // until a matching type is set.
            return DeviceType switch
            {
                EPollerDeviceType.TEST_HEAT or EPollerDeviceType.TEST_RBS or
                    EPollerDeviceType.TEST_SPR or EPollerDeviceType.TEST_DYMFIRE or
                    EPollerDeviceType.TEST_REI or EPollerDeviceType.KNOCKSENSOR or
                    EPollerDeviceType.AVATARSTB or EPollerDeviceType.AVATARSTK or
                    EPollerDeviceType.HEAT_NZSM or EPollerDeviceType.RBS_NZSM or
                    EPollerDeviceType.SPR_NZSM or EPollerDeviceType.DF_NZSM or
                    EPollerDeviceType.REI_NZSM => true,
                _ => false
            };
        }
    }
}
