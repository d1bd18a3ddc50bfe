/*
 * Models one panel-type device for the monitoring view. It holds a flag set of panel states plus
 * alarm, defect and blocked counters, and from them derives a display name, an icon key, a state
 * text and a status colour. Serial drives both Name and SvgSourse through the same numeric bands:
 * below 10200000, below 10300000, or higher. Status combines the counter-based level with
 * GetPriority's ranking of the flags before picking a colour. The device commands hand an
 * IPanelSdk the matching call, keyed by this element's Address or Serial.
 */
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Monitoring.Model.Base;
using TallaRen.Vesta.Monitoring.Service.Interfaces;
using TallaRen.Vesta.VestaSdk;
using TallaRen.Vesta.VestaSdk.Elements.State;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using TallaRen.Vesta.Common.Enums.Extension;

namespace TallaRen.Vesta.Monitoring.Model
{
    /// <summary>
    /// Модель Панели
    /// </summary>
    internal sealed class PanelElement : VestaElement, IDisableNotification, ISetTime, IGetVersion, IUpdateName, IGetDeviceType
    {
        #region override Properties

        private string serial;

        public EPanelState State
        {
            get => state;
            set => SetProperty(ref state, value);
        }

        public override string Serial
        {
            get => serial;
            set
            {
                // Name is computed from Serial unless TextForLoaded is set, so bindings to Name
                // are told to refresh whenever SetProperty reports a change here.
                if (SetProperty(ref serial, value))
                {
                    RaisePropertyChanged(@"Name");
                }
            }
        }

        public override EPollerDeviceType? DeviceType { get; set; }



        public override EElementState ElementState
        {
            get
            {
                // Besides answering, the getter writes StateCount, and only on the defect path.
                // For example, ShortCircuitLine1 | LostMainPower yields StateCount 2 and Defect.
                if (!state.HasAnyFlag(DefectStates))
                {
                    return EElementState.None;
                }

                StateCount = state.GetFlags().Count(it => DefectStates.Contains(it));
                return EElementState.Defect;
            }
        }

        public override int StateCount { get; set; }

        public int AlarmCount { get; set; }

        public int DefectCount { get; set; }

        public int BlockedCount { get; set; }

        public bool PowerOn { get; set; }

        /// <summary>
        /// The same list decides ElementState and maps any of these flags to level 4 in
        /// GetPriority, so adding a defect flag here affects both.
        /// </summary>
        private static readonly List<EPanelState> DefectStates = new List<EPanelState>
        {
            EPanelState.ShortCircuitLine1,
            EPanelState.ShortCircuitLine2,
            EPanelState.BreakLine,
            EPanelState.LeakeLine,
            EPanelState.NotConnectRS1,
            EPanelState.NotConnectRS2,
            EPanelState.LostMainPower,
            EPanelState.LostReservPower,
            EPanelState.BreakRS
        };

        private string id;

        /// <summary>
        /// Built on first read and cached, so a later change of Address does not alter the Id.
        /// </summary>
        public override string Id => id ?? (id = $"Panel{Address}");

        public override string ParentId => string.Empty;

        private string addressString;

        public override string AddressString => addressString ?? (addressString = Address.ToString());

        private string svgSourse;

        public override string SvgSourse
        {
            // Cached until UpdateIco clears it. Convert.ToInt32 throws FormatException on a
            // non-numeric serial. For example, "10250000" passes the first test, fails it at
            // 10300000 and gets KeyboardSvg.
            get => svgSourse ?? (svgSourse =
                                         (Convert.ToInt32(Serial) >= 10300000) ? @"PanelSvg" :
                                         Convert.ToInt32(Serial) >= 10200000 ? @"KeyboardSvg" :
                                         @"ICSvg"
                        );
            set => svgSourse = value;
        }

        public override Color Status
        {
            get
            {
                // The counter checks run in rising order so the last true one wins: alarm 7 beats
                // defect 4, which beats blocked 3.
                var intStatus = 0;

                if (BlockedCount > 0)
                {
                    intStatus = 3;
                }

                if (DefectCount > 0)
                {
                    intStatus = 4;
                }

                if (AlarmCount > 0)
                {
                    intStatus = 7;
                }

                // GetPriority only raises this level from the state flags, except that Start or
                // Stop forces 8.
                intStatus = GetPriority(State, intStatus);

                // Levels above 4 keep their own colour, while PowerOn lifts anything at or below 4
                // to entry 4. For example, no counters and State None give 2, but with PowerOn the
                // result is StatusPriority[4].
                return intStatus > 4
                    ? StatusPriority[intStatus]
                    : PowerOn
                        ? StatusPriority[4]
                        : StatusPriority[intStatus];
            }
        }

        private EPanelState state;

        #endregion override Properties

        #region GetStateString

        protected override string GetStateString()
        {
            // Each non-None flag set in State adds its text in enum order. A flag missing from the
            // static switch would make this throw.
            var states = Enum.GetValues(typeof(EPanelState))
                .Cast<EPanelState>()
                .Where(item => item != EPanelState.None)
                .Where(en => State.HasFlag(en))
                .Select(en => GetStateString(en))
                .ToList();

            if (AlarmCount > 0)
            {
                states.Add(string.Format(ResManager.AlarmCountState, AlarmCount));
            }

            if (DefectCount > 0)
            {
                states.Add(string.Format(ResManager.DefectCountState, DefectCount));
            }

            if (BlockedCount > 0)
            {
                states.Add(string.Format(ResManager.BlockedCountState, BlockedCount));
            }

            // The OK text is added before the PowerOn check, so a powered panel with nothing else
            // reads as OK followed by the power-on text, joined by "; ".
            if (!states.Any())
            {
                states.Add(ResManager.OkState);
            }

            if (PowerOn)
            {
                states.Add(ResManager.PowerOnState);
            }

            return string.Join("; ", states);
        }


        /// <summary>
        /// Maps a single flag to its resource text. Any value without a case throws
        /// ArgumentOutOfRangeException, so a new EPanelState member needs a case here before
        /// GetStateString() can list it.
        /// </summary>
        public static string GetStateString(EPanelState state)
        {
            switch (state)
            {
                case EPanelState.None:
                    return ResManager.OkState;
                case EPanelState.Fire:
                    return ResManager.FireState;
                case EPanelState.Start:
                    return ResManager.StartState;
                case EPanelState.Stop:
                    return ResManager.StopState;
                case EPanelState.AutoOffPanel:
                    return ResManager.AutoOffPanelState;
                case EPanelState.Atten:
                    return ResManager.AttenState;
                case EPanelState.ShortCircuitLine1:
                    return ResManager.ShortCircuitLine1State;
                case EPanelState.ShortCircuitLine2:
                    return ResManager.ShortCircuitLine2State;
                case EPanelState.BreakLine:
                    return ResManager.BreakLineState;
                case EPanelState.LeakeLine:
                    return ResManager.LeakeLineState;
                case EPanelState.NotConnectRS1:
                    return ResManager.NotConnectRS1State;
                case EPanelState.NotConnectRS2:
                    return ResManager.NotConnectRS2State;
                case EPanelState.NotConnect:
                    return ResManager.NotConnectState;
                case EPanelState.LostMainPower:
                    return ResManager.IsLossMainPowerState;
                case EPanelState.LostReservPower:
                    return ResManager.IsLossReservePowerState;
                case EPanelState.BreakRS:
                    return ResManager.RS485LoopBreak;
                case EPanelState.Init:
                    return ResManager.InitState;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        #endregion GetStateString

        /// <summary>
        /// The checks run from the highest level down and the first match decides. Apart from
        /// Start/Stop, which return 8 outright, each branch returns the larger of its level and the
        /// given priority. For example, Atten with priority 7 stays 7, and NotConnect combined with
        /// a defect flag gives 4. Flags not listed fall through to 4.
        /// </summary>
        public static int GetPriority(EPanelState state, int priority = 0)
        {
            if (state.HasFlag(EPanelState.Start) || state.HasFlag(EPanelState.Stop))
            {
                return 8;
            }

            if (state.HasFlag(EPanelState.Fire))
            {
                return priority <= 7 ? 7 : priority;
            }

            if (state.HasFlag(EPanelState.Atten))
            {
                return priority <= 6 ? 6 : priority;
            }

            if (state.HasAnyFlag(DefectStates))
            {
                return priority <= 4 ? 4 : priority;
            }

            if (state.HasFlag(EPanelState.AutoOffPanel))
            {
                return priority <= 3 ? 3 : priority;
            }

            // This is an equality test, unlike the flag tests around it: it only matches a state
            // with no flags at all.
            if (state == EPanelState.None)
            {
                return priority <= 2 ? 2 : priority;
            }

            if (state.HasFlag(EPanelState.NotConnect))
            {
                return priority <= 1 ? 1 : priority;
            }

            if (state.HasFlag(EPanelState.Init))
            {
                return priority <= 0 ? 0 : priority;
            }

            return priority <= 4 ? 4 : priority;
        }

        #region Panel Methods

        public void DisableNotification(IPanelSdk sdk)
        {
            sdk.DisableNotification();
        }

        public void SetTime(IPanelSdk sdk)
        {
            // Sends the local clock time, not UTC.
            sdk.SetTime(DateTime.Now);
        }

        public void GetVersion(IPanelSdk sdk, DevExpress.Mvvm.ISplashScreenService splashScreenService)
        {
            // Blocks the calling thread on .Result until the SDK replies. The request carries just
            // this panel's serial. First() throws if the reply is empty, and Item2 is shown as the
            // version text.
            var res = System.Threading.Tasks.Task.Run(() => sdk.GetVersions(new List<uint>
            {
                (uint)Convert.ToInt32(Serial)
            })).Result;

            // The splash screen is hidden before the modal message box opens so it does not stay
            // over the dialog.
            splashScreenService.HideSplashScreen();
            DevExpress.Xpf.Core.DXMessageBox.Show(string.Format(ResManager.DeviceVersion, Name, Serial, res.First().Item2));
         
        }

        public override string Name
        {
            get
            {
                // Loaded text takes precedence, so the serial bands below apply only when none was
                // set.
                if (!string.IsNullOrEmpty(TextForLoaded))
                {
                    return TextForLoaded;
                }
                return Convert.ToInt32(Serial) < 10300000
                    ? Convert.ToInt32(Serial) < 10200000
                        ? ResManager.ICMBName
                        : ResManager.Keyboard
                    : ResManager.Panel;
            }
        }

        public void UpdateName(IPanelSdk sdk)
        {
            sdk.UpdateNamePanel(Address);
        }

        public void UpdateIco()
        {
            // Dropping the cached key makes the next SvgSourse read recompute it from the current
            // Serial.
            svgSourse = null;
            RaisePropertyChanged(@"SvgSourse");
        }

        public void GetDeviceType(IPanelSdk sdk)
        {
            sdk.StartCollectDeviceType(Address);
        }

        #endregion Panel Methods


        public override string GetDeviceTypeText => ResManager.GetDevicesTypeSystem;

        /// <summary>
        /// FindResource throws when the key is missing, so the null check only covers a resource
        /// whose value is null.
        /// </summary>
        public override string GetDeviceTypeGlyph =>
            Application.Current.FindResource("GetDevicesTypeSystemSvg")?.ToString();
    }
}
